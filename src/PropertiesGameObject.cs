/*
 * Hides its object instead of destroying it, either now or after a delay in scaled time. The
 * delayed form runs as a coroutine on this object.
 */
using System.Collections;
using UnityEngine;

public class PropertiesGameObject : MonoBehaviour
{
    public void DestroyObject(float delay)
    {
        StartCoroutine(WaitDestroy(delay));
    }

    public void DestroyObject()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator WaitDestroy(float delay)
    {
        yield return new WaitForSeconds(delay);
        DestroyObject();
    }
}
