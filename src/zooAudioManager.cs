/*
 * A lazily created singleton on a GameObject that survives scene loads. The first use of Instance
 * builds it with one music source, and effects exist only after LoadVoiceAudios, so playVoice,
 * IsVoicePlaying and StopVoice find nothing before that call. Music status and the effect volume
 * are static, so they hold before the instance exists. A fade started by FadeOutBGM advances only
 * while some caller invokes Update each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects, each effect on its own source; clips are loaded
/// by name from Sounds/. zooGame drives Update, so the component itself stays disabled.
/// </summary>
public class zooAudioManager : MonoBehaviour
{
    /// <summary>
    /// Volume units per second: from full volume 1, a fade lasts about one second.
    /// </summary>
    private const float FADE_SPEED = 1f;

    private static zooAudioManager sInstance;
    private static BGStatus sBgStatus = BGStatus.BGS_LOGIN;
    private static float sSfxVolume = 1f;

    private SuperAudioSource mBgm;
    private readonly Dictionary<VoiceType, SuperAudioSource> mVoices = new Dictionary<VoiceType, SuperAudioSource>();
    private bool mEnableSfx = true;
    private bool mFading;

    public static zooAudioManager Instance
    {
        get
        {
            // A destroyed instance also compares equal to null in Unity, so a new object would be
            // built.
            if (sInstance == null)
            {
                GameObject go = new GameObject("zooAudioManager");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<zooAudioManager>();
                sInstance.mBgm = new SuperAudioSource(go.AddComponent<AudioSource>());
                sInstance.enabled = false;
            }
            return sInstance;
        }
    }

    public static BGStatus BgStatus
    {
        get { return sBgStatus; }
    }

    public static float SfxVolume
    {
        set { sSfxVolume = value; }
    }

    public bool EnableBGM
    {
        set { mBgm.mute = !value; }
    }

    public bool EnableSfx
    {
        set { mEnableSfx = value; }
    }

    public static void PlayBGM(BGStatus status, bool loop)
    {
        SuperAudioSource bgm = Instance.mBgm;
        sBgStatus = status;
        // Cancels any running fade; volume goes back to 1 because a finished fade leaves it at 0
        // or below.
        Instance.mFading = false;
        bgm.clip = Resources.Load<AudioClip>("Sounds/" + (status == BGStatus.BGS_LOGIN ? "bgm_login" : "bgm_game"));
        bgm.loop = loop;
        bgm.volume = 1f;
        bgm.Play();
    }

    public void FadeOutBGM()
    {
        mFading = true;
        // Status becomes BGS_NONE at once, before the fade has finished.
        sBgStatus = BGStatus.BGS_NONE;
    }

    public void Update()
    {
        if (!mFading)
        {
            return;
        }
        // Example: at 60 frames a second, each call removes about 0.017, so the volume reaches 0
        // after about 60 calls.
        mBgm.volume -= FADE_SPEED * Time.deltaTime;
        if (mBgm.volume <= 0)
        {
            mFading = false;
            mBgm.Pause();
        }
    }

    /// <summary>
    /// Gives every effect its source and clip; later calls keep the loaded ones.
    /// </summary>
    public void LoadVoiceAudios()
    {
        foreach (VoiceType type in Enum.GetValues(typeof(VoiceType)))
        {
            // NONE never gets a source.
            if (type == VoiceType.NONE || mVoices.ContainsKey(type))
            {
                continue;
            }
            SuperAudioSource voice = new SuperAudioSource(gameObject.AddComponent<AudioSource>());
            voice.SoundType = type;
            // The clip path is the enum member's name under Sounds/; Resources.Load gives null
            // when no such file exists.
            voice.clip = Resources.Load<AudioClip>("Sounds/" + type);
            mVoices.Add(type, voice);
        }
    }

    public void playVoice(VoiceType type)
    {
        SuperAudioSource voice;
        // Does nothing when effects are off or when LoadVoiceAudios has not yet given this type a
        // source.
        if (!mEnableSfx || !mVoices.TryGetValue(type, out voice))
        {
            return;
        }
        // Volume is set again at each play, so a new SfxVolume takes effect the next time each
        // effect plays.
        voice.volume = sSfxVolume;
        voice.Play();
    }

    public bool IsVoicePlaying(VoiceType type)
    {
        SuperAudioSource voice;
        return mVoices.TryGetValue(type, out voice) && voice.isPlaying;
    }

    public void StopVoice(VoiceType type)
    {
        SuperAudioSource voice;
        if (mVoices.TryGetValue(type, out voice))
        {
            voice.Pause();
        }
    }
}
