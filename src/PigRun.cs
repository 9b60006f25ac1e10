/*
 * Moves the object left at speedRun units per second until its Enemy dies.
 */
using UnityEngine;

public class PigRun : MonoBehaviour
{
    [SerializeField]
    private float speedRun = 1;

    void Update()
    {
        if (!GetComponent<Enemy>().die)
        {
            transform.Translate(Vector2.left * speedRun * Time.deltaTime);
        }
    }
}
