/*
 * A component that only holds a map index.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public int mapIndex;
}
