// Stand-in for the Spine runtime (Spine, Spine.Unity) and its sample model SpineboyBeginnerModel: they keep
// the animation, loop, skin and queued animations, and the model keeps facing, moving, jumping and shots.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public string skin;
        public void SetSkin(string skinName) { skin = skinName; }
    }

    public class TrackEntry
    {
        public string animation;
        public bool loop;
        public float delay;
    }

    public class AnimationState
    {
        public readonly List<TrackEntry> queue = new List<TrackEntry>();
        public TrackEntry current => queue.Count > 0 ? queue[0] : null;
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // The trackIndex argument is ignored, so every track shares this one queue, unlike the
            // Spine runtime, which keeps separate entries for each track.
            queue.Clear();
            return AddAnimation(trackIndex, animationName, loop, 0f);
        }
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry { animation = animationName, loop = loop, delay = delay };
            queue.Add(entry);
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;
        public string AnimationName
        {
            get { return AnimationState.current?.animation; }
            set { AnimationState.SetAnimation(0, value, loop); }
        }
        public Skeleton Skeleton { get; } = new Skeleton();
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
    }
}

namespace Spine.Unity.Examples
{
    public class SpineboyBeginnerModel : MonoBehaviour
    {
        public bool facingLeft;
        public float move;
        public int jumps, shots;

        public void TryMove(float speed)
        {
            move = speed;
            if (speed != 0f) facingLeft = speed < 0f;
        }
        public void TryJump() { jumps++; }
        public void TryShoot() { shots++; }
    }
}
