/*
 * Static helpers for gameplay code: an object pool that reuses inactive objects, a call that
 * disables instead of destroying, float rounding, a memory check, and 2D helpers that turn an
 * object toward a target or stretch it between two points.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MyLib
{
    public static GameObject PullingObject(List<GameObject> pool, GameObject prefab)
    {
        // Objects destroyed elsewhere compare equal to null in Unity. They are dropped here so the
        // loop below never touches one.
        pool.RemoveAll(obj => obj == null);
        for (int i = 0; i < pool.Count; i++)
        {
            // The first inactive object is reused; the pool grows only when every entry is active.
            if (!pool[i].activeSelf)
            {
                pool[i].SetActive(true);
                return pool[i];
            }
        }
        GameObject newObject = Object.Instantiate(prefab);
        newObject.SetActive(true);
        pool.Add(newObject);
        return newObject;
    }

    public static void DestroyGameObject(GameObject obj)
    {
        // The object is only deactivated, so it stays in its pool and PullingObject can hand it
        // out again.
        obj.SetActive(false);
    }

    public static float Round(float value, int digits)
    {
        // Math.Round rounds halves to even by default, so Round(0.125f, 2) gives 0.12.
        return (float)System.Math.Round(value, digits);
    }

    public static bool CheckDevice()
    {
        // systemMemorySize is in megabytes, so this is true only above 1024 MB.
        return SystemInfo.systemMemorySize > 1024;
    }

    public static void LookAt(GameObject obj, GameObject target, float offsetAngle = 0)
    {
        Vector3 direction = target.transform.position - obj.transform.position;
        // Atan2 gives −180 to 180 degrees measured from +x. A target straight above gives 90,
        // before offsetAngle is added.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        obj.transform.eulerAngles = new Vector3(0, 0, angle + offsetAngle);
    }

    public static void ConnectGameObject(GameObject beam, Vector3 from, Vector3 to)
    {
        Vector3 direction = to - from;
        beam.transform.position = (from + to) / 2;
        beam.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        Vector3 scale = beam.transform.localScale;
        // The beam's x scale becomes the distance. From (0,0) to (4,0) the beam sits at (2,0) with
        // angle 0 and x scale 4, so a one-unit-wide sprite spans the gap.
        scale.x = Vector3.Distance(from, to);
        beam.transform.localScale = scale;
    }
}
