using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game fresh through the host and plays it with the host's typed commands.</summary>
public abstract class HostTest
{
    protected static void Start(string scene) => Host.Start(scene);

    /// <summary>Starts the scene again over what was saved, as after the app is closed and opened.</summary>
    protected static void Restart(string scene)
    {
        PlayerPrefs.Save();
        Host.Start(scene, false);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    /// <summary>
    /// Plays a map from the menu (maps up to it unlocked, as wins would have done; 0 plays endless) with a pet if
    /// given, and shortens the first boss's time so the bar calls it within a second.
    /// </summary>
    protected static void Play(int map, int pet = -1, float bossTime = 1f, System.Action saved = null)
    {
        Start("Menu");
        saved?.Invoke();
        if (pet >= 0) SaveData.BuyPET(pet);
        if (map == 0)
        {
            Do("click ButtonPlayEndLess");
        }
        else
        {
            if (SaveData.GetMapIndex() < map) SaveData.SetMapIndex(map);
            Do("click ButtonPlay", "wait 1", "click Land#" + map);
        }
        for (int i = 0; i < 50 && Engine.scene != "GamePlay"; i++) Do("wait 0.1");
        Do("wait 0.1");
        Game.boss.GetComponent<Enemy>().timeLife = bossTime;
    }

    protected static GameObject Obj(string name) => Host.Find(name);

    protected static string Text(string name) => Host.Find(name).GetComponent<TextMesh>().text;

    protected static bool Active(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);

    protected static bool Enabled(string button) => Obj(button).GetComponent<Collider2D>().enabled;

    protected static GameManager Game => GameManager.instance;

    protected static Player Knight => Game.player.GetComponent<Player>();

    protected static bool Logged(string part) => Engine.log.Any(l => l.Contains(part));
}
