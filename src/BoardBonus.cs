/*
 * Shows a bonus board through a static call and then runs the caller's bonus action. The board
 * hides itself in Awake and hides again after timeShow seconds of real time, so a paused game does
 * not hold it on screen.
 */
using System.Collections;
using UnityEngine;

public class BoardBonus : MonoBehaviour
{
    private static BoardBonus instance = null;

    [SerializeField]
    private float timeShow = 2f;

    void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }

    public static void CallBoardBonus(System.Action onBonus)
    {
        if (instance != null)
        {
            // The object is made active before the coroutine starts, because Unity will not start
            // a coroutine on an inactive object.
            instance.gameObject.SetActive(true);
            instance.StartCoroutine(instance.Hide());
        }
        // The bonus action runs whether or not a board registered itself.
        onBonus();
    }

    private IEnumerator Hide()
    {
        yield return new WaitForSecondsRealtime(timeShow);
        gameObject.SetActive(false);
    }
}
