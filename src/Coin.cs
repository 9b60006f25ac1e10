/*
 * Runs a collectible coin: on-road coins become triggers without a physics body, while other coins
 * get a random size. After MoveToTartget, Update flies the coin toward the target at 50 units per
 * second. On arrival, MoveToBoard plays a collect effect, adds one coin, restarts the coin glow
 * and disposes of the coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour {
    [SerializeField] GameObject collectEffect;
    Coroutine moveToTarget;
    GameObject targetMove;
    [SerializeField] bool onRoad = true;

    /// <summary>
    /// Static, so one list is shared by every Coin and passed with the collectEffect prefab to
    /// MyLib.PullingObject.
    /// </summary>
    public static List<GameObject> listCollectEffect = new List<GameObject>();

    void Start () {
		if(!onRoad)
        {
            // The integer Random.Range excludes its upper bound, so x is 6 to 10 and the scale
            // factor is 0.6 to 1.0; for example, x = 8 gives 80% size.
            int x = Random.Range(6, 11);
            transform.localScale *= x/10f;
        }
        else
        {
            // add collider trigger and destroy rigidbody
            GetComponent<Collider2D>().isTrigger = true;
            if (GetComponent<Rigidbody2D>() != null)
                Destroy(GetComponent<Rigidbody2D>());
        }
	}
	
	void Update () {
        if (transform.position.x < -20 || transform.position.y < -20) {
            gameObject.SetActive(false);
        }

        if(targetMove != null) {
            transform.position = Vector3.MoveTowards(transform.position, targetMove.transform.position, Time.deltaTime * 50);
            // MoveTowards lands exactly on the target once the step covers the remaining gap, and
            // clearing targetMove stops MoveToBoard from running again.
            if(transform.position == targetMove.transform.position) {
                MoveToBoard();
                targetMove = null;
            }
        }
    }

    public void MoveToBoard()
    {
        if(moveToTarget != null)
            StopCoroutine(moveToTarget);

        // MyLib.CheckDevice picks a pooled effect at the coin's position, released after one
        // second, or else the player's EatEffect.
        if (MyLib.CheckDevice())
        {
            GameObject effect = MyLib.PullingObject(listCollectEffect, collectEffect);
            effect.transform.position = transform.position;
            effect.transform.SetParent(GameManager.instance.parentRoad.transform);
            effect.GetComponent<PropertiesGameObject>().DestroyObject(1f);
        }
        else
        {
            GameManager.instance.player.GetComponent<Player>().EatEffect();
        }
        // get coin
        transform.SetParent(null);
        BonusCoin(1);

        // Switching the glow off and back on re-enables it, even if it was already active.
        GameManager.instance.glowCoin.SetActive(false);
        GameManager.instance.glowCoin.SetActive(true);

        MyLib.DestroyGameObject(gameObject);
    }

    public void MoveToTartget(GameObject target)
    {
        targetMove = target;
    }

    IEnumerator MoveTo(GameObject target)
    {
        while (Vector3.Distance(transform.position, target.transform.position) > 0.2f) {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 50 * Time.deltaTime);
            yield return null;
        }
        MoveToBoard();
    }

    /// <summary>
    /// Static, so coins can be granted without a Coin instance.
    /// </summary>
    public static void BonusCoin(int coinBonus)
    {
        GameManager.instance.CountCoin(coinBonus);
        AudioManager.PlayStatic("CollectGcoin");
    }

    
}
