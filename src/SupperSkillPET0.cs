/*
 * Pet super shot that travels along its local right axis at 5 units per second and damages every
 * Enemy it passes through. It is hidden once it is outside x ±10 or y ±20.
 */
using UnityEngine;

public class SupperSkillPET0 : MonoBehaviour
{
    private void Update()
    {
        transform.Translate(Vector2.right * Time.deltaTime * 5);
        if (transform.position.x < -10 || transform.position.x > 10 || transform.position.y < -20 || transform.position.y > 20)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<Enemy>() != null)
        {
            col.gameObject.GetComponent<Enemy>().Hit(1f);
        }
    }
}
