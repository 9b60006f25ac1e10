/*
 * Hides this road segment once it scrolls left past x -20.
 */
using UnityEngine;

public class RoadControl : MonoBehaviour
{
    public Transform[] positionOnRoad;

    private void Update()
    {
        if (transform.position.x < -20)
        {
            gameObject.SetActive(false);
        }
    }
}
