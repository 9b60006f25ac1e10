/*
 * Base damage dealer for skills: on a trigger or solid contact with a Charactor on another layer,
 * it runs the OnCollisionEnemy hook and then applies damage.
 */
using UnityEngine;

public class Skill : MonoBehaviour {
    public float coolDown;
    public float damage = 1;
    public bool active = true;
    private void OnTriggerEnter2D(Collider2D col)
    {
        // The layer check keeps a skill from hitting objects on its own layer, and active gates
        // both paths.
        if (active && gameObject.layer != col.gameObject.layer && col.gameObject.GetComponent<Charactor>() != null)
        {
            OnCollisionEnemy(col.gameObject);
            col.gameObject.GetComponent<Charactor>().Hit(damage);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(active && gameObject.layer != col.gameObject.layer && col.collider.GetComponent<Charactor>() != null)
        {
            OnCollisionEnemy(col.gameObject);
            col.collider.GetComponent<Charactor>().Hit(damage);
        }
    }
    public virtual void OnCollisionEnemy(GameObject enemy)
    {
    }

}
