/*
 * Lets a shop tab blink as a warning and reset to visible, keeping one blink coroutine at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TagShop : MonoBehaviour
{
    public ShopManager.TagItem tagItem;

    Coroutine warning = null;

    public void ReturnDefault()
    {
        if(warning != null)
        {
            StopCoroutine(warning);
        }
        GetComponent<SpriteRenderer>().enabled = true;
    }

    public void Warning()
    {
        if (warning != null)
        {
            StopCoroutine(warning);
        }

        warning = StartCoroutine(Blink());
    }

    IEnumerator Blink()
    {
        int countBlink = 0;
        while(countBlink < 7)
        {
            // Seven steps of 0.1 seconds alternate on and off, starting on, so the blink ends with
            // the sprite visible.
            bool enable = (countBlink % 2 == 0); 
            GetComponent<SpriteRenderer>().enabled = enable;

            countBlink++;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
