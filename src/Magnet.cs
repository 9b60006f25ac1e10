/*
 * Holds a magnet's active time and radius, defaulting to 3 and 5.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
    public float timeActive = 3;
    public float radius = 5;
}
