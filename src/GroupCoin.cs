using UnityEngine;

public class GroupCoin : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(transform.position.x < -20) {
            Destroy(gameObject);
        }
	}
}
