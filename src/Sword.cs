/*
 * Sword hit handler: on striking a living enemy it heals the player when the enemy is an
 * EnemyNomal, plays a sound and shows a pooled hit effect at the sword.
 */
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(Rigidbody2D))]
public class Sword : Skill
{
    [SerializeField]
    private GameObject effectSword;
    private List<GameObject> listEffect = new List<GameObject>();
    public override void OnCollisionEnemy(GameObject enemy)
    {
        if (enemy.GetComponent<Enemy>().die)
        {
            // Returning here skips only the heal and the effect, because Skill still calls Hit
            // afterwards.
            return;
        }
        else
        {
            base.OnCollisionEnemy(enemy);
            if (enemy.GetComponent<EnemyNomal>() != null)
            {
                GameManager.instance.player.GetComponent<Player>().Heal(enemy.GetComponent<Enemy>().heal);
            }

            AudioManager.PlayStatic("SwordOnEnemy");
            GameObject effect = null;
            // The first inactive effect is reused, and a new one is instantiated and pooled only
            // when all of them are in use.
            for (int i = 0; i < listEffect.Count; i++)
            {
                var eff = listEffect[i];
                if (!eff.activeSelf)
                {
                    effect = eff;
                    effect.SetActive(true);
                    break;
                }
            }
            if (effect == null)
            {
                effect = Instantiate(effectSword);
                listEffect.Add(effect);
            }

            effect.transform.position = transform.position;
            effect.transform.SetParent(GameManager.instance.parentRoad.transform);
            effect.GetComponent<EffectController>().SetActive(false, 1f);
        }
    }
}
