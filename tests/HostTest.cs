using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game fresh through the host and plays it with the host's typed commands.</summary>
public abstract class HostTest
{
    protected static void Start(string scene) => Host.Start(scene);

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    protected static GameObject Obj(string name) => Host.Find(name);

    protected static string Text(string name) => Host.Find(name).GetComponent<TextMesh>().text;

    protected static bool Active(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);

    protected static bool Enabled(string button) => Obj(button).GetComponent<Collider2D>().enabled;

    protected static GameManager Game => GameManager.instance;

    protected static Player Knight => Game.player.GetComponent<Player>();

    protected static bool Logged(string part) => Engine.log.Any(l => l.Contains(part));
}
