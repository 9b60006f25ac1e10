/*
 * Draws editor gizmos linking this object's children in sibling order: a red wire sphere at each
 * child and a translucent green line from each child to the next.
 */
using UnityEngine;


public class DrawLine : MonoBehaviour
{  
    void OnDrawGizmos()
    {
        // The loop stops before the last child, so it gets a line ending at it but no sphere.
        for (int i = 0; i < transform.childCount - 1; i++)
        {
            Transform current = transform.GetChild(i);
            Transform next = transform.GetChild(i + 1);

            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(current.position, 0.2f);
            if (next != null)
            {
                Color colorChange = Color.green;
                colorChange.a = 0.5f;
                Gizmos.color = colorChange;
                Gizmos.DrawLine(current.position, next.position);
            }
        }
    }
}
