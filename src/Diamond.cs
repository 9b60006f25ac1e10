/*
 * Destroys the diamond once it passes x = -20 or drops below y = -10.
 */
using UnityEngine;

public class Diamond : MonoBehaviour {
	void Update () {
		if(transform.position.x < -20 || transform.position.y < -10) {
            Destroy(gameObject);
        }
	}
}
