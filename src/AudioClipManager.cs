/*
 * Holds one public volume value, editable in the Unity inspector.
 */
using UnityEngine;

public class AudioClipManager : MonoBehaviour
{
    public float volume;
}
