/*
 * Drifts an item along its local right at 2 units per second while bobbing it vertically, and
 * removes it past x = -20.
 */
using UnityEngine;

public class ControlItem : MonoBehaviour {
    float t = 0;
    float y;
    void Start () {
        y = transform.localPosition.y;
	}
	
	void Update () {
		if(transform.position.x < -20) {
            if(GetComponent<PropertiesGameObject>() != null)
                GetComponent<PropertiesGameObject>().DestroyObject();
            else
                Destroy(gameObject);
        }
        transform.Translate(Vector2.right * Time.deltaTime * 2);

        var localPos = transform.localPosition;
        // The bob swings one unit above and below the starting height y.
        localPos.y = y + Mathf.Sin(t * 2);
        transform.localPosition = localPos;
        t += Time.deltaTime;
    }
}
