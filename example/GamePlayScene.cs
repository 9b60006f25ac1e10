using UnityEngine;
using static Build;

public static partial class Scenes
{
    static void GamePlay()
    {
        Persistent();
        Camera("Main Camera", 0f, 0f);
    }
}
