// Stand-ins for the sign-in/leaderboard service (MTServices.GoogleServices: keeps the best score reported and
// prints the board) and the native share plugin (GeneralSharing: writes the screen to a PNG and calls back).
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace MTServices
{
    public static class GoogleServices
    {
        static GoogleServices() { Engine.ServiceResets += () => best = 0; }
        public static int best { get; private set; }

        public static void ReportHighScoresStatic(int score)
        {
            if (score > best) best = score;
        }

        public static void ShowLeaderboardStatic() => Debug.Log("Leaderboard: best score " + best);
    }
}

public class GeneralSharing : MonoBehaviour
{
    public void OnShareTextWithImage(Action onShared)
    {
        StartCoroutine(Share(onShared));
    }

    IEnumerator Share(Action onShared)
    {
        yield return new WaitForEndOfFrame();
        Texture2D screen = new Texture2D(Screen.width, Screen.height);
        screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        string path = Path.Combine(Application.persistentDataPath, "share.png");
        File.WriteAllBytes(path, screen.EncodeToPNG());
        Debug.Log("Shared " + path);
        onShared?.Invoke();
    }
}
