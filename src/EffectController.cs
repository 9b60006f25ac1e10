/*
 * Shows or hides the object after a delay, and eases it toward a followed object plus an offset
 * while keeping its own z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectController : MonoBehaviour {
    public GameObject objectFollow;
    public Vector3 offsetFollow = new Vector3();
    Coroutine setActive;

    public void SetActive(bool active, float timeDelay)
    {
        // Cancelling the pending coroutine means only the latest request takes effect.
        if (setActive != null)
            StopCoroutine(setActive);
        setActive = StartCoroutine(SetActiveControl(active, timeDelay));
    }
    IEnumerator SetActiveControl(bool active, float timeDelay) 
    {
        yield return new WaitForSeconds(timeDelay);
        gameObject.SetActive(active);
    }

    // Update is called once per frame
    void Update () {
		if(objectFollow != null) 
        {
            Vector3 target = offsetFollow + objectFollow.transform.position;
            target.z = transform.position.z;
            // Each frame closes roughly deltaTime*2 of the remaining gap, so the effect trails its
            // target smoothly.
            transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * 2);
        }
	}
}
