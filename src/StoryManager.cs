/*
 * Plays the intro story scene, then moves on to Menu. Start loads Menu in the background with
 * activation held back. Action1 to Action5 show the story lines, and Action1 also switches the
 * background music. TurnOnButtonSkip shows the skip button and schedules an automatic move on
 * after 10 seconds. A skip press or that timer runs ChangeScene, which fades a black sprite in and
 * then allows Menu to activate; the changeScene flag stops a second fade from starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoryManager : MonoBehaviour
{    
    [SerializeField] private TextMesh textStory;
    [SerializeField] private GameObject black;
    [SerializeField] private GameObject buttonSkip;

    private AsyncOperation asyncOption;
    /// <summary>
    /// Set by the first fade to start; checked by the skip handler and by the delayed ChangeScene.
    /// </summary>
    private bool changeScene;

    private void Start()
    {
        asyncOption = SceneManager.LoadSceneAsync("Menu", LoadSceneMode.Single);
        asyncOption.allowSceneActivation = false;

        OnButton onButton = OnButton.CreateButtonControl();
        onButton.onUpOver += delegate (GameObject button)
        {    
            if(button.name == "ButtonSkip")
            {                
                if(!changeScene)
                {
                    changeScene = true;
                    StartCoroutine(ChangeScene(0f));
                }
            }
        };
    }

    private IEnumerator ChangeScene(float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);
        // A skip during the wait has already started its own fade.
        if (timeDelay > 0f && changeScene)
            yield break;
        changeScene = true;
        float a = 0f;
        // Alpha starts at 0 and rises by 0.04 per frame, so the fade takes about 25 frames.
        while (a < 1)
        {
            black.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, a);
            a += 0.04f;
            yield return null;
        }

        // Menu loads in Single mode, so allowing activation replaces this scene.
        asyncOption.allowSceneActivation = true;
    }

    private void ChangeTextStory(string text)
    {
        textStory.text = text;
    }

    private void Action1()
    {
        AudioManager.ChangeAudioBackgroundStatic("AudioStory");
        ChangeTextStory("Crazy Knight..\n..was born in period of prosperity, happiness.");
    }

    private void Action2()
    {        
        ChangeTextStory("One day, a scourge occurred...");
    }

    void Action3()
    {       
        ChangeTextStory("..monsters appeared...");
    }

    void Action4()
    {       
        ChangeTextStory("..destroyed everything...");
    }

    void Action5()
    {        
        ChangeTextStory("...And...");
    }

    private void SoundSword()
    {
        AudioManager.PlayStatic("SoundSword");
    }

    private void TurnOnButtonSkip()
    {
        buttonSkip.SetActive(true);
        // After 10 seconds the scene moves on by itself, unless a skip has already started the
        // fade.
        StartCoroutine(ChangeScene(10f));
    }
}
