/*
 * Shows the health bar. ChangeScale flashes a glow for 0.2 s, eases the bar's x scale toward
 * healthy/max, and writes "healthy/max" as text. Awake exposes the component as Blood.instance.
 */
using UnityEngine;
using System.Collections;

public class Blood : MonoBehaviour
{
    [SerializeField]
    private GameObject bloodGlow;
    [SerializeField]
    private TextMesh textBlood;

    Coroutine scaleTo = null;

    public static Blood instance = null;

    private void Awake()
    {
        instance = this;
    }

    public void ChangeScale(float helthy, float maxBlood)
    {
        bloodGlow.SetActive(true);
        CancelInvoke("DisActiveGlow");
        Invoke("DisActiveGlow", 0.2f);
        if (scaleTo != null)
            StopCoroutine(scaleTo);
        // Stopping the previous coroutine keeps only one lerp running; 3 of 5 gives a target x of
        // 0.6. Unscaled time lets the bar animate while Time.timeScale is 0.
        scaleTo = StartCoroutine(ScaleTo(gameObject, new Vector3(helthy / maxBlood, 1, 1)));
        textBlood.text = string.Empty + helthy + "/" + maxBlood;
    }

    IEnumerator ScaleTo(GameObject target, Vector3 scale)
    {
        while (Vector3.Distance(target.transform.localScale, scale) > Mathf.Epsilon)
        {
            target.transform.localScale = Vector3.Lerp(target.transform.localScale, scale, Time.unscaledDeltaTime * 10);
            yield return null;
        }
    }

    void DisActiveGlow()
    {
        bloodGlow.SetActive(false);
    }
}
