/*
 * Dragon projectile that moves along its local right axis and hits a Player-tagged Charactor once.
 */
using UnityEngine;

public class SkillDragon : MonoBehaviour
{
    [HideInInspector]
    public float damage;

    private void Update()
    {
        transform.Translate(Vector2.right * Time.deltaTime * 7);
        if (transform.position.x < -10)
        {
            MyLib.DestroyGameObject(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if(col.gameObject.GetComponent<Charactor>() != null)
            {
                // It is disabled before Hit so that no later trigger can deal the damage again.
                gameObject.SetActive(false);
                col.gameObject.GetComponent<Charactor>().Hit(damage);
            }          
        }
    }
}
