/*
 * Boss laser: Fire sets its heading, then it moves along its local left axis at 30 units per
 * second. Outside a 40-unit square it is disabled rather than destroyed.
 */
using UnityEngine;

public class SkillLazerBoss2 : SkillEnemy
{
    public void Fire(float angle)
    {
        transform.eulerAngles = new Vector3(0, 0, angle);
    }
    private void Update()
    {
        transform.Translate(Vector2.left * Time.deltaTime *30);
        if (transform.position.x < -20 || transform.position.x > 20 || transform.position.y < -20 || transform.position.y > 20)
        {
            gameObject.SetActive(false);
        }
    }
}
