/*
 * Each time it is enabled, shows one shop character entry's lock and in-use state from saved data.
 * With buyEnable set, the lock is visible only while the character is not bought. If this
 * character is the one saved as in use, ShopManager's shared used marker is moved under this
 * entry's usedCharactor.
 */
using UnityEngine;

public class CharactorShop : MonoBehaviour
{
    public string nameCharactor;
    public bool buyEnable;
    public int indexCharactor;
    public int cost;
    [SerializeField] private GameObject lockCharactor;
    [SerializeField] private GameObject usedCharactor;

    private void OnEnable()
    {
        SetState();
    }

    public void SetState()
    {
        if (buyEnable)
        {
            bool isUse = SaveData.GetIndexCharactorUse() == indexCharactor;
            bool activeLock = SaveData.IsBought(indexCharactor);
            // IsBought returns true when owned, so the lock is shown for characters not yet
            // bought.
            lockCharactor.SetActive(!activeLock);

            if (isUse && ShopManager.shopManager != null)
            {
                GameObject used = ShopManager.shopManager.used;
                if (used != null)
                {
                    used.SetActive(true);
                    used.transform.position = usedCharactor.transform.position;
                    // SetParent keeps world scale by default, which changes localScale, so the
                    // scale is reset to one after reparenting.
                    used.transform.SetParent(usedCharactor.transform);
                    used.transform.localScale = Vector3.one;
                }
            }
        }
    }
}
