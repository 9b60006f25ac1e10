/*
 * Run plays the "Run" sound through AudioManager.PlayStatic.
 */
using UnityEngine;

public class AnimatorPlayer : MonoBehaviour
{

    void Run()
    {
        AudioManager.PlayStatic("Run");
    }
}
