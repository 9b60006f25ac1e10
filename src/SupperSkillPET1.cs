/*
 * Its Start and Update methods are empty, so it does nothing.
 */
using UnityEngine;

public class SupperSkillPET1 : MonoBehaviour
{

	void Start ()
    {
		
	}
	void Update ()
    {
		
	}
}
