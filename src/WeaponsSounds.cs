using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Plays weapon sounds by name on this object's AudioSource. Walk and run sounds use the parent's
/// AudioSource instead.
/// </summary>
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
    /// The walk/run check and the clip chain are separate, so a name other than walk or run is
    /// still matched below. Unknown names play nothing.
    /// </summary>
    public virtual void AudioPlay(string SoundName)
    {
        // Walk only starts the sound when it is not already playing, so calling it every frame
        // does not restart it. Run always restarts it.
        if (SoundName == "walk")
        {
            if (!((Component)((Component)this.transform.parent).audio).audio.isPlaying)
            {
                ((AudioSource)((Component)((Component)this.transform.parent).audio).audio).Play();
            }
        }
        else
        {
            if (SoundName == "run")
            {
                ((AudioSource)((Component)((Component)this.transform.parent).audio).audio).Play();
            }
        }
        // Each branch swaps the clip and then plays it, which cuts off any weapon sound already
        // playing on this source.
        if (SoundName == "zoom")
        {
            ((Component)this.audio).audio.clip = this.Zoom;
            ((AudioSource)((Component)this.audio).audio).Play();
        }
        else
        {
            if (SoundName == "shoot")
            {
                ((Component)this.audio).audio.clip = this.Shoot;
                ((AudioSource)((Component)this.audio).audio).Play();
            }
            else
            {
                if (SoundName == "dryfire")
                {
                    ((Component)this.audio).audio.clip = this.DryFire;
                    ((AudioSource)((Component)this.audio).audio).Play();
                }
                else
                {
                    if (SoundName == "reload")
                    {
                        ((Component)this.audio).audio.clip = this.Reload;
                        ((AudioSource)((Component)this.audio).audio).Play();
                    }
                    else
                    {
                        if (SoundName == "up")
                        {
                            ((Component)this.audio).audio.clip = this.WeaponUp;
                            ((AudioSource)((Component)this.audio).audio).Play();
                        }
                        else
                        {
                            if (SoundName == "down")
                            {
                                ((Component)this.audio).audio.clip = this.WeaponDown;
                                ((AudioSource)((Component)this.audio).audio).Play();
                            }
                            else
                            {
                                if (SoundName == "hit")
                                {
                                    ((Component)this.audio).audio.clip = this.Hit;
                                    ((AudioSource)((Component)this.audio).audio).Play();
                                }
                                else
                                {
                                    if (SoundName == "die")
                                    {
                                        ((Component)this.audio).audio.clip = this.Die;
                                        ((AudioSource)((Component)this.audio).audio).Play();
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
