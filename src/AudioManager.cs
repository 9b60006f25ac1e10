/*
 * Plays music and sound effects from AudioSource children found by object name, at the volumes
 * saved in PlayerPrefs. The first instance to wake becomes the shared control and survives scene
 * loads; later copies destroy their game object, and the static wrappers do nothing while control
 * is null. One child at a time is the looping background track, scaled by VolumeAudio, and the
 * other children are scaled by VolumeSoundFx, each times its own AudioClipManager volume.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Host.ResetStatics puts this back to its launch value on each reset, so the AudioManager of a
    /// new session can take over.
    /// </summary>
    public static AudioManager control = null;

    private AudioSource background = null;

    public static float VOLUMEAUDIO
    {
        get
        {
            return PlayerPrefs.GetFloat("VolumeAudio", 1f);
        }
    }

    public static float VOLUMESOUNDFX
    {
        get
        {
            return PlayerPrefs.GetFloat("VolumeSoundFx", 1f);
        }
    }

    public float volumeAudio
    {
        get
        {
            return VOLUMEAUDIO;
        }
        set
        {
            PlayerPrefs.SetFloat("VolumeAudio", value);
            if (background != null)
            {
                SetVolume(background, value);
            }
        }
    }

    public float volumeSoundFx
    {
        get
        {
            return VOLUMESOUNDFX;
        }
        set
        {
            // The setter writes the pref and rescales every child except the background; each
            // child needs an AudioClipManager for SetVolume.
            PlayerPrefs.SetFloat("VolumeSoundFx", value);
            for (int i = 0; i < transform.childCount; i++)
            {
                AudioSource sound = transform.GetChild(i).GetComponent<AudioSource>();
                if (sound != background)
                {
                    SetVolume(sound, value);
                }
            }
        }
    }

    void Awake()
    {
        if (control != null)
        {
            Destroy(gameObject);
            return;
        }
        control = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void PlayStatic(string nameSound)
    {
        if (control != null)
        {
            control.Play(nameSound);
        }
    }

    public static void ChangeAudioBackgroundStatic(string nameAudio)
    {
        if (control != null)
        {
            control.ChangeAudioBackground(nameAudio);
        }
    }

    public static void PauseStatic()
    {
        if (control != null && control.background != null)
        {
            control.background.Pause();
        }
    }

    public static void ResumeStatic()
    {
        if (control != null && control.background != null)
        {
            control.background.UnPause();
        }
    }

    public static void ResetAudioStatic()
    {
        if (control != null)
        {
            for (int i = 0; i < control.transform.childCount; i++)
            {
                control.transform.GetChild(i).GetComponent<AudioSource>().Stop();
            }
        }
    }

    public void Play(string nameSound)
    {
        AudioSource sound = GetAudio(nameSound);
        if (sound != null)
        {
            // The effect volume is applied again on each play, so a pref changed elsewhere takes
            // effect the next time the sound plays.
            SetVolume(sound, VOLUMESOUNDFX);
            sound.Play();
        }
    }

    public void ChangeAudioBackground(string nameAudio)
    {
        if (background != null)
        {
            background.Stop();
        }
        // An unknown name leaves background null, so no music plays and the pause and resume
        // wrappers do nothing.
        background = GetAudio(nameAudio);
        if (background != null)
        {
            background.loop = true;
            SetVolume(background, VOLUMEAUDIO);
            background.Play();
        }
    }

    private AudioSource GetAudio(string nameAudio)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == nameAudio)
            {
                return transform.GetChild(i).GetComponent<AudioSource>();
            }
        }
        return null;
    }

    private void SetVolume(AudioSource audio, float volume)
    {
        audio.volume = audio.GetComponent<AudioClipManager>().volume * volume;
    }
}
