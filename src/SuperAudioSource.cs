/*
 * Wraps a Unity AudioSource and forwards clip, pitch, loop, volume and mute to it, returning
 * fallback values and ignoring writes when no source is attached. Pause and Resume share the
 * bPlaying flag: Pause records whether the sound was playing, and Resume restarts it only in that
 * case and then clears the flag. Play also clears the flag, so a Resume that follows Play without
 * a Pause does nothing.
 */
using UnityEngine;

public class SuperAudioSource
{
    /// <summary>
    /// Set to true only by Pause, when the source was playing at that moment, and cleared by Resume
    /// and Play. Resume reads it to decide whether to restart.
    /// </summary>
    public bool bPlaying;
    public AudioSource source;
    /// <summary>
    /// Starts at NONE, and nothing in this class reads or changes it.
    /// </summary>
    public VoiceType SoundType = VoiceType.NONE;

    public SuperAudioSource()
    {
        this.source = null;
        this.bPlaying = false;
    }

    public SuperAudioSource(AudioSource _source)
    {
        this.source = _source;
        this.bPlaying = false;
    }

    /// <summary>
    /// Copies the source's live playing state into bPlaying. A missing source counts as not
    /// playing.
    /// </summary>
    private void UpdatePlayingStatus()
    {
        if (this.source != null && this.source.isPlaying)
        {
            this.bPlaying = true;
        }
        else
        {
            this.bPlaying = false;
        }
    }

    // properties
    
    public bool isPlaying
    {
        get
        {
            if (this.source != null)
            {
                return this.source.isPlaying;
            }
            else
            {
                return false;
            }
        }
    }

    public AudioClip clip
    {
        get
        {
            if (this.source != null)
            {
                return this.source.clip;
            }
            else
            {
                return null;
            }
        }
        // With no source attached, the assigned clip is discarded and the getter keeps returning
        // null.
        set
        {
            if (this.source != null)
            {
                this.source.clip = value;
            }
        }
    }

    public float pitch
    {
        get
        {
            if (this.source != null)
            {
                return this.source.pitch;
            }
            else
            {
                return 0;
            }
        }
        set
        {
            if (this.source != null)
            {
                this.source.pitch = value;
            }
        }
    }

    public bool loop
    {
        get
        {
            if (this.source != null)
            {
                return this.source.loop;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (this.source != null)
            {
                this.source.loop = value;
            }
        }
    }

    public float volume
    {
        get
        {
            if (this.source != null)
            {
                return this.source.volume;
            }
            else
            {
                return 0;
            }
        }
        set
        {
            if (this.source != null)
            {
                this.source.volume = value;
            }
        }
    }

    public void Pause()
    {
        // A second Pause before Resume keeps the flag of the first, which saw the sound playing.
        if (!this.bPlaying)
        {
            UpdatePlayingStatus();
        }
        // Pauses only when the recorded flag says the sound was playing. With a stopped or absent
        // source, nothing is paused and the flag stays false.
        if (this.source != null && this.bPlaying)
        {
            this.source.Pause();
        }
    }

    public void Resume()
    {
        if (this.source != null && this.bPlaying)
        {
            this.source.Play();
        }
        // The flag is cleared whether or not anything restarted, so the next Pause samples the
        // source afresh.
        this.bPlaying = false;
    }

    public void Play()
    {
        if (this.source != null)
        {
            this.source.Play();
        }
        // Clears any pause record, so a Resume after this Play does not call Play a second time.
        this.bPlaying = false;
    }

    public bool mute
    {
        get
        {
            if (this.source != null)
            {
                return this.source.mute;
            }
            else
            {
                // With no source, reports muted (true), while the other getters report false, zero
                // or null.
                return true;
            }
        }
        set
        {
            if (this.source != null)
            {
                this.source.mute = value;
            }
        }
    }
}
