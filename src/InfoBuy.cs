/*
 * Fills in a shop entry's labels once at start. The price goes to the first child's text unless
 * the entry is free, and the count always goes to textNumber.
 */
using UnityEngine;
using TMPro;

public class InfoBuy : MonoBehaviour
{
    public bool isBuyGems;
    public bool free;
    public int cost;
    public int number;
    [SerializeField] private TextMeshPro textNumber;

    private void Start()
    {
        if (!free)
        {
            if (!isBuyGems)
            {
                // Non-gem prices show the raw cost, e.g. 50 shows "50".
                transform.GetChild(0).GetComponent<TextMeshPro>().text = cost.ToString();
            }
            else
            {
                // Gem prices are stored in cents, e.g. 199 shows "$1.99". Free entries show no
                // price.
                transform.GetChild(0).GetComponent<TextMeshPro>().text = "$" + (cost / 100f).ToString();
            }
        }

        textNumber.text = number.ToString();
    }
}
