/*
 * Freezes game time on start. When PlayPaticle1 runs, it shows three particle systems and advances
 * the first one by unscaled time every frame, so it still animates while time scale is 0.
 */
using UnityEngine;

public class PlayPaticle : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem particle1;
    [SerializeField]
    private ParticleSystem particle2;
    [SerializeField]
    private ParticleSystem particle3;

    private bool isPlay;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 0;
        particle1.Stop();

    }
    private void Update()
    {
        if (isPlay)
        {
            // Normal particle updates stop at time scale 0, so the first system is stepped by hand
            // with real frame time and is not restarted.
            particle1.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    private void PlayPaticle1()     // goi tu man hinh button 
    {
        particle1.gameObject.SetActive(true);
        particle2.gameObject.SetActive(true);
        particle3.gameObject.SetActive(true);

        isPlay = true;
        print("Play particle: " + isPlay);
        particle1.Simulate(Time.unscaledDeltaTime, true, false);

        particle1.Stop();
        particle1.Play();

    }
}
