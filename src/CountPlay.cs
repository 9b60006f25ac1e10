/*
 * Counts down on a text mesh while player control is off, then resumes time, enters the play state
 * and hides itself.
 */
using UnityEngine;

public class CountPlay : MonoBehaviour {
    [SerializeField] TextMesh textCountPlay;
    int countPlay = 2;

    private void OnEnable()
    {
        countPlay = 2;
        GameManager.instance.player.GetComponent<Player>().isControlPlayer = false;
        textCountPlay.text = "3";
    }
    void Pop()
    {
        // Each call shows countPlay and then decrements it, so the display goes 3, 2, 1, 0, and
        // the call showing 0 resumes play.
        textCountPlay.text = "" + countPlay;
        AudioManager.PlayStatic("Count");
        if (countPlay == 0) {
            // open time
            Time.timeScale = 1;
            GameManager.gameState = GameManager.GameState.play;
            GameManager.instance.player.GetComponent<Player>().isControlPlayer = true;
            gameObject.SetActive(false);
        }
        countPlay--;
    }
}
