/*
 * A coin-collecting pet. Its Attack looks for objects named "Coin" within radius 10 and flies to
 * them, and touching a coin sends it to the board. Its super attack turns on GameManager.x4Coin
 * for 10 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PetColectCoin : Pet
{
    GameObject coin = null;

    public override void Attack()
    {
        AbsorbCoin();
    }

    void AbsorbCoin()
    {
        // The timer resets even when no coin is found, so scans happen once per cooldown.
        time = 0;

        if (coin == null)
        {
            Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 10);

            for (int i = 0; i < cols.Length; i++)
            {
                // Matching by name works because coins are given their prefab name when spawned.
                if (cols[i].gameObject.name == "Coin")
                {
                    coin = cols[i].gameObject;
                    moveFollowCharactor = false;
                    StartCoroutine(MoveTo(coin));
                }
            }
        }
    }

    IEnumerator MoveTo(GameObject target)
    {
        // Moves at 1 unit per second and stops when the coin is gone, inactive or reached, or
        // leaves the box of x from -3 to 3 and y above -3; it then resumes following.
        while (target != null && target.activeSelf && transform.position != target.transform.position && target.transform.position.x > -3 && target.transform.position.x < 3 && target.transform.position.y > -3)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, Time.deltaTime);
            yield return null;
        }

        moveFollowCharactor = true;
        coin = null;
    }

    public override void SupperAttack()
    {
        skillPET.SetActive(true);
        AudioManager.PlayStatic("SupperPET4");
        base.SupperAttack();

        GameManager.instance.x4Coin = true;
        Invoke("TurnOffSupper", 10);
    }

    void TurnOffSupper()
    {
        skillPET.SetActive(false);
        GameManager.instance.x4Coin = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name == "Coin")
        {
            col.gameObject.GetComponent<Coin>().MoveToBoard();
        }
    }
}
