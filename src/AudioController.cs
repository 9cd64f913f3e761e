/*
 * Plays background music and one-off sound effects from one persistent object reached through
 * Instance. Awake keeps the first instance, sets the music mute from GameManager.key_music and
 * starts the track. Update then re-applies the mute every frame from key_music and
 * GameManager.isMSGamePlay. Each public Sound method checks GameManager.key_sound and, when it is
 * 1, runs the PlaySound coroutine with one clip assigned in the Inspector. PlaySound plays that
 * clip on a temporary object and destroys the object when the clip ends.
 */
using System;
using System.Collections;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Null until the first instance runs Awake; after that it points at the surviving controller.
    /// </summary>
    public static AudioController Instance { get; private set; }

    private void Awake()
    {
        // A second controller, for example from reloading a scene that contains one, destroys
        // itself and returns before touching the music, so the playing track is not restarted.
        if (Instance != null && Instance != this)
        {
            UnityEngine.Object.Destroy(base.gameObject);
            return;
        }
        AudioController.Instance = this;
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        // A key_music of 0 mutes the track, and every other value unmutes it. The track plays
        // either way, so unmuting later resumes it where it is rather than starting it over.
        if (GameManager.key_music == 0)
        {
            this.BGmusic.mute = true;
        }
        else
        {
            this.BGmusic.mute = false;
        }
        this.BGmusic.Play();
    }

    private void Update()
    {
        // Checked every frame so that changes to the music setting or the isMSGamePlay flag take
        // effect at once; either key_music 0 or a set flag mutes the track.
        if (GameManager.key_music == 0 || GameManager.isMSGamePlay)
        {
            this.BGmusic.mute = true;
            return;
        }
        // Unmutes only when key_music is exactly 1 and the flag is clear; any other key_music
        // value leaves the mute state as it was.
        if (GameManager.key_music == 1 && !GameManager.isMSGamePlay)
        {
            this.BGmusic.mute = false;
        }
    }


    /// <summary>
    /// Like every Sound method here, plays nothing unless key_sound is exactly 1. Each call starts
    /// its own coroutine, so rapid calls overlap instead of cutting each other off.
    /// </summary>
    public void SoundHero1Atk1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Atk1));
        }
    }


    public void SoundHero1Atk2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Atk2));
        }
    }


    public void SoundHero1Atk3()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Atk3));
        }
    }


    public void SoundHero1Atk4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Atk4));
        }
    }


    public void SoundHero1Skill1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Sk1));
        }
    }


    public void SoundHero1Skill2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Sk2));
        }
    }


    public void SoundHero1Skill3()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Sk3));
        }
    }


    public void SoundHero1Skill4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr1Sk4));
        }
    }


    /// <summary>
    /// Hero 2 has a single attack clip, Hr2Atk, where heroes 1 and 3 each have four.
    /// </summary>
    public void SoundHero2Atk()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr2Atk));
        }
    }


    public void SoundHero2Skill1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr2Sk1));
        }
    }


    public void SoundHero2Skill2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr2Sk2));
        }
    }


    public void SoundHero2Skill3()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr2Sk3));
        }
    }


    public void SoundHero2Skill4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr2Sk4));
        }
    }


    public void SoundHero3Atk1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Atk1));
        }
    }


    public void SoundHero3Atk2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Atk2));
        }
    }


    public void SoundHero3Atk3()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Atk3));
        }
    }


    public void SoundHero3Atk4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Atk4));
        }
    }


    public void SoundHero3Skill1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Sk1));
        }
    }


    public void SoundHero3Skill2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Sk2));
        }
    }


    public void SoundHero3Skill3()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Sk3));
        }
    }


    public void SoundHero3Skill4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr3Sk4));
        }
    }

    /// <summary>
    /// Heroes 4 and 5 have clips and methods only for attacks 1 and 4.
    /// </summary>
    public void SoundHero4Atk1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr4Atk1));
        }
    }


    public void SoundHero4Atk4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr4Atk4));
        }
    }


    public void SoundHero4Skill1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr4Sk1));
        }
    }


    public void SoundHero4Skill2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr4Sk2));
        }
    }


    public void SoundHero4Skill3()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr4Sk3));
        }
    }


    public void SoundHero4Skill4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr4Sk4));
        }
    }

    public void SoundHero5Atk1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr5Atk1));
        }
    }


    public void SoundHero5Atk4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr5Atk4));
        }
    }


    public void SoundHero5Skill1()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr5Sk1));
        }
    }


    public void SoundHero5Skill2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr5Sk2));
        }
    }


    public void SoundHero5Skill3()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr5Sk3));
        }
    }


    public void SoundHero5Skill4()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Hr5Sk4));
        }
    }

    public void SoundWin()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Win));
        }
    }


    public void SoundLose()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.Lose));
        }
    }


    public void SoundCoin()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.CoinDrop));
        }
    }


    /// <summary>
    /// Two separate button clips let different buttons sound different; both use the same key_sound
    /// gate.
    /// </summary>
    public void SoundButtonAll()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.buttonAll));
        }
    }


    public void SoundButtonAll2()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.buttonAll2));
        }
    }

    public void SoundButtonClose()
    {
        if (GameManager.key_sound == 1)
        {
            base.StartCoroutine(this.PlaySound(this.buttonClose));
        }
    }

    /// <summary>
    /// Gives each sound its own temporary GameObject and AudioSource, so sounds can overlap and
    /// each is cleaned up on its own. The clip must be assigned, because clip.name is read first
    /// and a null clip throws a NullReferenceException inside the coroutine.
    /// </summary>
    private IEnumerator PlaySound(AudioClip clip)
    {
        GameObject soundObject = new GameObject("Audio: " + clip.name);
        AudioSource source = soundObject.AddComponent<AudioSource>();
        source.clip = clip;
        // PlayOneShot plays the clip passed to it; setting source.clip as well does not start a
        // second copy.
        source.PlayOneShot(clip);
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the temporary object
        // outlives its clip until time resumes.
        yield return new WaitForSeconds(clip.length);
        UnityEngine.Object.Destroy(soundObject);
    }

    private AudioSource fxSound;

    /// <summary>
    /// These clip fields are public, so Unity serializes them and they are assigned in the
    /// Inspector; each Sound method plays exactly one of them.
    /// </summary>
    public AudioClip Hr1Atk1;

    public AudioClip Hr1Atk2;

    public AudioClip Hr1Atk3;

    public AudioClip Hr1Atk4;

    public AudioClip Hr1Sk1;

    public AudioClip Hr1Sk2;

    public AudioClip Hr1Sk3;

    public AudioClip Hr1Sk4;

    public AudioClip Hr2Atk;

    public AudioClip Hr2Sk1;

    public AudioClip Hr2Sk2;

    public AudioClip Hr2Sk3;

    public AudioClip Hr2Sk4;

    public AudioClip Hr3Atk1;

    public AudioClip Hr3Atk2;

    public AudioClip Hr3Atk3;

    public AudioClip Hr3Atk4;

    public AudioClip Hr3Sk1;

    public AudioClip Hr3Sk2;

    public AudioClip Hr3Sk3;

    public AudioClip Hr3Sk4;

    public AudioClip Hr4Atk1;

    public AudioClip Hr4Atk4;

    public AudioClip Hr4Sk1;

    public AudioClip Hr4Sk2;

    public AudioClip Hr4Sk3;

    public AudioClip Hr4Sk4;

    public AudioClip Hr5Atk1;

    public AudioClip Hr5Atk4;

    public AudioClip Hr5Sk1;

    public AudioClip Hr5Sk2;

    public AudioClip Hr5Sk3;

    public AudioClip Hr5Sk4;

    public AudioClip buttonClose;

    public AudioClip CoinDrop;

    public AudioClip buttonAll;

    public AudioClip buttonAll2;

    public AudioClip Win;

    public AudioClip Lose;

    public AudioClip Error;

    /// <summary>
    /// Must be assigned, since Awake sets its mute flag and plays it immediately, and Update writes
    /// its mute flag every frame.
    /// </summary>
    public AudioSource BGmusic;
}
