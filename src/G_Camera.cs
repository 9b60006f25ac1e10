/*
 * Shakes the camera by moving its local position to random offsets within ±magnitude for the given
 * unscaled time, then puts it back at the saved rest position. Only one shake runs at a time.
 */
using System.Collections;
using UnityEngine;

public class G_Camera : MonoBehaviour
{
    public static G_Camera instance = null;

    private Vector3 rootPosition;
    private Coroutine vibrate = null;

    void Awake()
    {
        instance = this;
    }

    public void Vibrate(float time, float magnitude)
    {
        if (vibrate != null)
        {
            StopCoroutine(vibrate);
            // The camera is put back before the new shake starts; otherwise Shake would save the
            // shaken offset as the new rest position.
            transform.localPosition = rootPosition;
        }
        vibrate = StartCoroutine(Shake(time, magnitude));
    }

    private IEnumerator Shake(float time, float magnitude)
    {
        rootPosition = transform.localPosition;
        while (time > 0)
        {
            transform.localPosition = rootPosition + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0);
            time -= Time.unscaledDeltaTime;
            yield return null;
        }
        transform.localPosition = rootPosition;
        vibrate = null;
    }
}
