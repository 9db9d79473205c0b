/*
 * Removes its GameObject ten seconds after Awake, using Invoke to call the Destroy method by name.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class DestroyUrSelf : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before the object is removed.
    /// </summary>
    private int time;

    public DestroyUrSelf()
    {
        this.time = 10;
    }

    public virtual void Awake()
    {
        this.Invoke("Destroy", this.time);
    }

    public virtual void Destroy()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
