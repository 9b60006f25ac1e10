/*
 * Moves an object along a computed projectile path in a coroutine that runs until Stop is called
 * or AddForce is called again. The launch speed comes from the force vector's squared length and
 * the mass, and the launch angle from the vector's direction. Each frame sets x0+v0·t·cos and
 * y0+v0·t·sin−9.8·gravityScale·t²/2, then advances t by timeScale·deltaTime.
 */
using System.Collections;
using UnityEngine;
[AddComponentMenu("Physics 2D/PhysicProperties")]
public class PhysicProperties : MonoBehaviour {

	public Vector2 velocity;//Van toc
	public float timeScale;
	public float mass;
	public float gravityScale;
	private Coroutine addForce;

	public void AddForce(Vector3 forceDirection){
		// Any running path is stopped first, so two coroutines never move the object at once.
		Stop ();
		addForce = StartCoroutine (AddForceObject (forceDirection));
	}

	public void Stop(){
		if (addForce != null) {
			StopCoroutine (addForce);
		}
	}

	IEnumerator AddForceObject(Vector3 forceDirection)
	{
		float x0 = transform.position.x;
		float y0 = transform.position.y;
		float t = 0;
		// This is the squared length: a force of (3,4) gives 25.
		float force = Vector3.SqrMagnitude (forceDirection);
		float angle = Vector3.Angle (forceDirection, Vector3.right);
		// Vector3.Angle is unsigned (0–180), so a downward vector is made negative. (0,−1) gives
		// 90, which becomes −90.
		if(forceDirection.y<0)
			angle*=-1f;
		angle = angle*Mathf.PI/180f;
		float v0 = Mathf.Sqrt (2*force/mass);
		float cosAngle = Mathf.Cos (angle);
		float sinAngle = Mathf.Sin(angle);
		float xOld = x0;
		float yOld = y0;
		while (true)
		{
			float x = x0+v0*t*cosAngle;
			float y = y0+v0*t*sinAngle - 9.8f*gravityScale*t*t/2;
			transform.position = new Vector3 (x, y, transform.position.z);
			if (t > 0) {
				velocity.x = (x - xOld) / t;
				velocity.y = (y - yOld) / t;
			}
			xOld = x;
			yOld = y;
			t += timeScale*Time.deltaTime;
			yield return null;
		}
	}
}
