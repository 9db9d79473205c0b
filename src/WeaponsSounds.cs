/*
 * Plays a sound chosen by a string key. "walk" plays the parent's AudioSource only if it is not
 * already playing, while "run" always restarts it. The keys zoom, shoot, dryfire, reload, up,
 * down, hit and die load the matching clip into this object's own AudioSource, which
 * RequireComponent guarantees, and play it. Any other key does nothing.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class WeaponsSounds : MonoBehaviour
{
    public AudioClip Run;

    public AudioClip WeaponUp;

    public AudioClip WeaponDown;

    public AudioClip Shoot;

    public AudioClip Zoom;

    public AudioClip DryFire;

    public AudioClip Reload;

    public AudioClip Hit;

    public AudioClip Die;

    public WeaponsSounds()
    {
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Called by SwitchWeapons with the WeaponDown and WeaponUp strings of Soilder_1Movments.
    /// </summary>
    public virtual void AudioPlay(string SoundName)
    {
        // Matching is exact and case-sensitive, so "Walk" matches nothing.
        if (SoundName == "walk")
        {
            if (!this.transform.parent.audio.isPlaying)
            {
                this.transform.parent.audio.Play();
            }
        }
        else
        {
            if (SoundName == "run")
            {
                this.transform.parent.audio.Play();
            }
        }
        // This chain is separate from the walk/run check above, so "walk" and "run" also pass
        // through here and match none of its keys.
        if (SoundName == "zoom")
        {
            // Setting clip and calling Play cuts off whatever this source was playing, so a reload
            // sound stops a shot still sounding.
            this.audio.clip = this.Zoom;
            this.audio.Play();
        }
        else
        {
            if (SoundName == "shoot")
            {
                this.audio.clip = this.Shoot;
                this.audio.Play();
            }
            else
            {
                if (SoundName == "dryfire")
                {
                    this.audio.clip = this.DryFire;
                    this.audio.Play();
                }
                else
                {
                    if (SoundName == "reload")
                    {
                        this.audio.clip = this.Reload;
                        this.audio.Play();
                    }
                    else
                    {
                        if (SoundName == "up")
                        {
                            this.audio.clip = this.WeaponUp;
                            this.audio.Play();
                        }
                        else
                        {
                            if (SoundName == "down")
                            {
                                this.audio.clip = this.WeaponDown;
                                this.audio.Play();
                            }
                            else
                            {
                                if (SoundName == "hit")
                                {
                                    this.audio.clip = this.Hit;
                                    this.audio.Play();
                                }
                                else
                                {
                                    if (SoundName == "die")
                                    {
                                        this.audio.clip = this.Die;
                                        this.audio.Play();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
