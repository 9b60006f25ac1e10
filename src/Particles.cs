/*
 * Puts the particle renderer on the Force sorting layer at order 20 when it starts.
 */
using UnityEngine;

public class Particles : MonoBehaviour {
	void Start () {
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Force";
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 20;
    }
}
