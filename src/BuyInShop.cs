/*
 * Handles presses on shop buttons tagged "ButtonInappPurchase" through an OnButton control created
 * with "ControlButtonBuy", and grants gems or coins. A press sets choose and moves the push marker
 * onto the button, a move clears choose, and a release over the button with choose still set reads
 * the button's InfoBuy. Free offers show a rewarded video, then BoardBonus, then add
 * InfoBuy.number to the saved total. Paid coins are charged through ShopManager.CanBought. Paid
 * gems go through Purchaser with a product ID built from the amount, and OnBuySuccess reads the
 * amount back out of the returned ID.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BuyInShop : MonoBehaviour
{
    /// <summary>
    /// Marker that follows the pressed buy button; it is pushed 100 units along negative z when the
    /// press moves or ends in a purchase.
    /// </summary>
    [SerializeField] private GameObject push;

    /// <summary>
    /// Set by OnDown and cleared by OnMove; OnUpOver needs it set, so a press that moves buys
    /// nothing.
    /// </summary>
    private bool choose;

	void Start ()
    {
        // Every handler checks the button tag, so other objects that send events to this control
        // are ignored.
        OnButton buttonControl = OnButton.CreateButtonControl("ControlButtonBuy");
        buttonControl.onUpOver += delegate (GameObject button)
        {
            OnUpOver(button);
        };

        buttonControl.onMove += delegate (GameObject button)
        {
            OnMove(button);
        };

        buttonControl.onDown += delegate (GameObject button)
        {
            OnDown(button);
        };       
    }
    
    private void OnDown(GameObject button)
    {
        if (button.tag == "ButtonInappPurchase")
        {
            choose = true;
            push.transform.SetParent(button.transform);
            // SetParent runs first so the marker then moves with the button; it sits 0.5 units
            // toward negative z from the button.
            push.transform.position = button.transform.position + new Vector3(0f, 0f, -0.5f);
        }
    }

    private void OnMove(GameObject button)
    {
        if (button.tag == "ButtonInappPurchase")
        {
            // A drag cancels the pending purchase as well as moving the marker away.
            push.transform.position += new Vector3(0f, 0f, -100f);
            choose = false;
        }
    }

    private void OnUpOver(GameObject button)
    {
        if (choose && button.tag == "ButtonInappPurchase")
        {
            push.transform.position += new Vector3(0f, 0f, -100f);
            InfoBuy infoBuy = button.GetComponent<InfoBuy>();

            // isBuyGems picks the currency; free versus paid is decided inside each branch.
            if (infoBuy.isBuyGems)
            {
                BuyGems(infoBuy);
            }
            else
            {
                BuyCoin(infoBuy);
            }
        }
    }    

    private void BuyGems(InfoBuy infoBuy)
    {
        if(infoBuy.free)
        {
            // Free gems need a loaded rewarded video; without one the press does nothing.
            if(RewarVideoUnity.IsLoadVideoUnityStatic())
            {
               RewarVideoUnity.ShowVideoRewarUnityStatic(delegate()
                {
                    BoardBonus.CallBoardBonus(() => 
                    {
                        // The saved total is read, added to and written back, e.g. 120 saved plus
                        // number 50 passes 170 to SetGems; the free-gem warning is then hidden and
                        // its mask shown.
                        int gem = SaveData.GetGems();
                        gem += infoBuy.number;
                        ShopManager.shopManager.SetGems(gem);
                        MenuManager.instance.warningFreeGem.SetActive(false);
                        MenuManager.instance.maskFreeGem.SetActive(true);
                    });
                });
            }
        }
        else
        {
            BuyPurchase(infoBuy);
        }
    }

    private void BuyCoin(InfoBuy infoBuy)
    {
        if (infoBuy.free)
        {
            RewarVideoUnity.ShowVideoRewarUnityStatic(delegate ()
            {
                BoardBonus.CallBoardBonus(() =>
                {
                    int coin = SaveData.GetCoin();
                    coin += infoBuy.number;
                    ShopManager.shopManager.SetGcoin(coin);
                });
            });
        }
        else
        {
            // The coins are added only when CanBought accepts infoBuy.cost.
            if (ShopManager.shopManager.CanBought(infoBuy.cost, false))
            {
                int coin = SaveData.GetCoin();
                coin += infoBuy.number;
                ShopManager.shopManager.SetGcoin(coin);
            }
        }
    }

    private void BuyPurchase(InfoBuy buyInfo)
    {
        // The ID is the prefix plus the amount, e.g. number 100 gives "crazyknigh.gems100";
        // OnBuySuccess depends on this format.
        string ID = "crazyknigh.gems" + buyInfo.number;
        Purchaser.instance.BuyProductID(ID, OnBuySuccess);
    }

    private void OnBuySuccess(string productID)
    {
        if(productID != null)
        {
            int i = 0;
            // Removing 15 characters strips the 15-character prefix used in BuyPurchase, so
            // "crazyknigh.gems100" becomes "100" and int.Parse gives 100.
            productID = productID.Remove(0, 15);
            i = int.Parse(productID);
            int gem = SaveData.GetGems();
            gem += i;
            ShopManager.shopManager.SetGems(gem);
        }
        else
        {
            // A null ID is treated as a failed purchase; turning the warning off first makes
            // SetActive(true) enable it again even if it is already showing.
            MenuManager.instance.warning.SetActive(false);
            MenuManager.instance.warning.SetActive(true);
        }
    }
}
