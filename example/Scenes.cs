/*
 * Registers the three scene builders with the engine and holds what they share: the sound names,
 * the persistent objects made once per session and a camera helper. Persistent adds the
 * AudioManager with one AudioSource child per sound, plus the rewarded-video object, and a flag
 * that Register clears guards it.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The scene builders, one for each scene name the scripts load, with only the objects the scripts look up.
/// Objects the scripts keep across scenes are made in the first scene built.
/// </summary>
public static partial class Scenes
{
    static bool persistentMade;

    /// <summary>
    /// Each name becomes a child of AudioManager, which looks sounds up by child name, so these are
    /// the names PlayStatic and ChangeAudioBackgroundStatic accept.
    /// </summary>
    public static readonly string[] Sounds =
    {
        "AudioStory", "AudioMenu", "AudioPlay", "AudioVsBoss", "AudioPlayEnd", "SoundSword", "ChooseMap", "Swipe", "TakeScreenShot",
        "CollectGcoin", "CollectBlood", "CollectDiamond", "CollectMagnet", "Colect", "Count", "Run", "Jump", "OnLand", "Hit",
        "AttackUp", "AttackDown", "Armor", "Skill", "Boom", "SwordOnEnemy", "PlayerDie", "PlayerDie2", "Kill0", "Kill1", "Kill2",
        "EnemyAttack", "EnemyDie", "LaserPET1", "SupperPET0", "SupperPET1", "SupperPET4"
    };

    public static void Register()
    {
        // Host.Reset calls Register on every fresh engine, so clearing the flag lets the next
        // first scene build the persistent objects again.
        persistentMade = false;
        Engine.RegisterScene("Story", Story);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("GamePlay", GamePlay);
    }

    /// <summary>The sound player with its sounds, and the rewarded-video service.</summary>
    static void Persistent()
    {
        if (persistentMade) return;
        persistentMade = true;
        GameObject audio = Obj("AudioManager");
        audio.Add<AudioManager>();
        foreach (string sound in Sounds)
        {
            GameObject s = Obj(sound, audio);
            s.Add<AudioSource>();
            // Names starting with Audio get 0.6 and the others get 1. AudioManager multiplies this
            // by the saved volume, so AudioMenu at VolumeAudio 0.5 plays at 0.3.
            s.Add<AudioClipManager>(("volume", sound.StartsWith("Audio") ? 0.6f : 1f));
        }
        Obj("RewarVideoUnity").Add<RewarVideoUnity>(("idVideoAndroid", "1486550"), ("idVideoIOS", "1486551"));
    }

    static GameObject Camera(string name, float x, float y, float size = 5f)
    {
        GameObject cam = Obj(name, null, x, y, -10f);
        cam.Add<Camera>(("orthographicSize", size));
        if (name == "Main Camera") cam.tag = "MainCamera";
        return cam;
    }

    static void Story()
    {
        Persistent();
        Camera("Main Camera", 0f, 0f);
        GameObject story = Obj("Story");
        story.Add<StoryManager>(
            ("textStory", Text("TextStory", story, 0f, 1f)),
            ("black", Obj("Black", story, 0f, 0f, -1f).Add<SpriteRenderer>(("color", new Color(0f, 0f, 0f, 0f)))),
            ("buttonSkip", Button("ButtonSkip", story, 7f, -4f, 2f, 1f, false)));
        story.Add<Clip>(
            ("methods", new[] { "Action1", "TurnOnButtonSkip", "SoundSword", "Action2", "Action3", "Action4", "Action5" }),
            ("at", new[] { 0.2f, 0.5f, 1.5f, 3f, 5.5f, 8f, 10.5f }));
    }
}
