/*
 * Each frame after updates, moves this object toward target plus offset, clamping the goal per
 * axis into the min–max box and easing toward it at a rate set by smoothing.
 */
using UnityEngine;


namespace Spine.Unity.Examples
{
    public class ConstrainedCamera : MonoBehaviour
    {

        public Transform target;
        public Vector3 offset;
        public Vector3 min;
        public Vector3 max;
        public float smoothing = 5f;

        void LateUpdate()
        {
            Vector3 pos = target.position + offset;
            pos.x = Mathf.Clamp(pos.x, min.x, max.x);
            pos.y = Mathf.Clamp(pos.y, min.y, max.y);
            pos.z = Mathf.Clamp(pos.z, min.z, max.z);
            // With smoothing 5 at 60 fps, about 8% of the remaining gap closes per frame.
            transform.position = Vector3.Lerp(transform.position, pos, smoothing * Time.deltaTime);
        }
    }
}
