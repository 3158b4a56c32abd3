/*
 * Turns game sound events into voice playback. OnEnable subscribes four handlers to the shared
 * sound events and loads the voice clips, and OnDisable detaches them. The crush, delay and combo
 * handlers each map their argument to a VoiceType and pass it to PlaySound. PlaySound restarts
 * A_combo5 and skips play-once voices that are still playing. Awake fills the combo table that
 * ComboCrush reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundSourceController : MonoBehaviour {

    /// <summary>
    /// Maps a combo count to its voice. Keys run from 3 to 8 and are filled in Awake.
    /// </summary>
    private readonly Dictionary<int, VoiceType> mComboVoice;
    private zooAudioManager audioManager;
    /// <summary>
    /// Voices that must not start again while they are still playing. The list is built in the
    /// constructor, so it exists before any event arrives.
    /// </summary>
    private readonly List<VoiceType> mOnlyOneVoice;

    public SoundSourceController() {
        mComboVoice = new Dictionary<int, VoiceType>();

        List<VoiceType> temp = new List<VoiceType>();
        temp.Add(VoiceType.G_icebroken);
        temp.Add(VoiceType.G_boxbroken);
        temp.Add(VoiceType.G_lockbroken);
        temp.Add(VoiceType.A_combo1);
        temp.Add(VoiceType.A_combo2);
        temp.Add(VoiceType.A_combo3);
        temp.Add(VoiceType.A_combo4);
        temp.Add(VoiceType.A_combo5);
        temp.Add(VoiceType.UI_win);
        temp.Add(VoiceType.UI_fail);
        temp.Add(VoiceType.UI_stagewin);
        temp.Add(VoiceType.UI_stagefail);
        temp.Add(VoiceType.UI_normalpopup);
        temp.Add(VoiceType.UI_cancel);
        temp.Add(VoiceType.V_combo30);
        temp.Add(VoiceType.V_combo40);
        temp.Add(VoiceType.V_combo50);
        temp.Add(VoiceType.V_combo60);
        temp.Add(VoiceType.V_combo70);
        temp.Add(VoiceType.V_combo80);
        mOnlyOneVoice = temp;
    }
    void Awake()
    {
        // Dictionary.Add throws on a duplicate key, so this table is filled once, in Awake.
        mComboVoice.Add(3, VoiceType.V_combo30);
        mComboVoice.Add(4, VoiceType.V_combo40);
        mComboVoice.Add(5, VoiceType.V_combo50);
        mComboVoice.Add(6, VoiceType.V_combo60);
        mComboVoice.Add(7, VoiceType.V_combo70);
        mComboVoice.Add(8, VoiceType.V_combo80);
    }

    void OnEnable()
    {
        zooEventManager.Sounds events = zooGame.Instance.EventManager.SoundEvents;
        events.ChessCrush += ChessCrush;
        events.PlaySound += PlaySound;
        events.DelayCrush += DelayCrush;
        events.ComboCrush += this.ComboCrush;
        // Cached after subscribing; LoadVoiceAudios runs again on every enable.
        audioManager = zooAudioManager.Instance;
        audioManager.LoadVoiceAudios();
    }

    private void ComboCrush(object arg1)
    {
        // The event argument arrives boxed as object and is unboxed to int. Counts below 3 play
        // nothing. For example, combo 5 plays V_combo50, and combo 9 or more plays V_combo110.
        int combo = (int)arg1;
        if (combo < 3)
            return;

        if (mComboVoice.ContainsKey(combo))
        {
            this.PlaySound(mComboVoice[combo]);
        }
        else
        {
            this.PlaySound(VoiceType.V_combo110);
        }
    }

    void OnDisable()
    {
        // Detaches the same handlers from the same event source, so a disabled controller receives
        // no sound events.
        zooEventManager.Sounds events = zooGame.Instance.EventManager.SoundEvents;
        events.ChessCrush -= ChessCrush;
        events.PlaySound -= PlaySound;
        events.DelayCrush -= DelayCrush;
        events.ComboCrush -= this.ComboCrush;

    }

    void DelayCrush(object o)
    {
        // The argument is unboxed to int, then cast to the enum. Only the three gas delay types
        // have a voice; any other type is silent.
        zoo.DelayType type = (zoo.DelayType)(int)o;
        if (type == zoo.DelayType.DELAY_GAS2SHOCK_WAVE)
        {
            PlaySound(VoiceType.G_shockwave);
        }
        else if (type == zoo.DelayType.DELAY_GAS2GAS)
        {
            PlaySound(VoiceType.G_ghostsing);
        }
        else if (type == zoo.DelayType.DELAY_GAS2HURRICANE)
        {
            PlaySound(VoiceType.G_bomb);
        }
    }

    /// <summary>
    /// Voices in mOnlyOneVoice are skipped while already playing, so each never overlaps itself;
    /// A_combo5 restarts instead.
    /// </summary>
    void PlaySound(object arg)
    {
        // Callers box the voice as object, and it is unboxed to int before the cast back to
        // VoiceType.
        VoiceType type = (VoiceType)(int)arg;

        NeedStopCurrent(type);
        if (mOnlyOneVoice.Contains(type) && audioManager.IsVoicePlaying(type))
            return;

        audioManager.playVoice(type);
    }

    /// <summary>
    /// A_combo5 is stopped before the check above, so it restarts instead of being skipped while
    /// playing.
    /// </summary>
    void NeedStopCurrent(VoiceType type)
    {
        if (type == VoiceType.A_combo5)
        {
            audioManager.StopVoice(type);
        }
    }


    void ChessCrush(object arg)
    {
        // The argument is zero-based, and adding 1 gives the crush count. For example, 0 plays
        // A_combo1 and 4 plays A_combo5. Any result above 5, or at or below 0, falls to the
        // default and plays A_combo6.
        int cnt = (int)arg + 1;
        VoiceType id = VoiceType.A_combo1;
        switch (cnt)
        {
            case 1:
                id = VoiceType.A_combo1;
                break;
            case 2:
                id = VoiceType.A_combo2;
                break;
            case 3:
                id = VoiceType.A_combo3;
                break;
            case 4:
                id = VoiceType.A_combo4;
                break;
            case 5:
                id = VoiceType.A_combo5;
                break;
            default:
                id = VoiceType.A_combo6;
                break;
        }
        PlaySound(id);
    }
}
