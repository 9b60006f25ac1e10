using UnityEngine;

/// <summary>
/// Delivers an animation clip's events, since clips are not shipped: while the object's Animator plays
/// <c>state</c> (from OnEnable when empty), each method is sent <c>at</c> its time after the state began;
/// with <c>loop</c> above 0 they repeat every <c>loop</c> seconds.
/// </summary>
public class Clip : MonoBehaviour
{
    public string state = "";
    public string[] methods;
    public float[] at;
    public float loop;
    public bool unscaled;

    float t;
    int next;
    int plays = -1;

    void OnEnable()
    {
        t = 0f;
        next = 0;
        plays = -1;
    }

    void Update()
    {
        if (state != "")
        {
            Animator animator = GetComponent<Animator>();
            if (animator.state != state)
            {
                plays = -1;
                return;
            }
            if (animator.plays != plays)
            {
                plays = animator.plays;
                t = 0f;
                next = 0;
            }
        }
        t += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        while (next < at.Length && t >= at[next])
        {
            gameObject.SendMessage(methods[next++], SendMessageOptions.DontRequireReceiver);
        }
        if (loop > 0f && t >= loop)
        {
            t -= loop;
            next = 0;
        }
    }
}
