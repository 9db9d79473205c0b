using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GrenadeExplosion : MonoBehaviour
{
    public Transform Explosion;

    public string ThrowingName;

    private float explosionRadius;

    private float explosionPower;

    private float explosionDamage;

    private float explosionTime;

    public GrenadeExplosion()
    {
        this.ThrowingName = string.Empty;
        this.explosionRadius = 5f;
        this.explosionPower = 10f;
        this.explosionDamage = 100f;
        this.explosionTime = 1.5f;
    }

    /// <summary>
    /// The grenade explodes 1.5 seconds after it is spawned. The string must match the method name.
    /// </summary>
    public virtual void Awake()
    {
        this.Invoke("DestorySelf", this.explosionTime);
    }

    public virtual void DestorySelf()
    {
        Vector3 vector = this.transform.position;
        // Only colliders tagged "enemy" take damage. explosionPower is never applied.
        Collider[] array = Physics.OverlapSphere(vector, this.explosionRadius);
        int num = 0;
        Collider[] array2 = array;
        for (int length = array2.Length; num < length; num++)
        {
            // Null entries are skipped before the tag is read.
            if (!((UnityEngine.Object)array2[num] != (UnityEngine.Object)null))
            {
                continue;
            }
            // Every enemy collider in the 5 unit radius loses 100 Life, with no falloff over
            // distance. An enemy with two colliders is hit twice.
            if (((Component)((Component)array2[num]).collider).collider.tag == "enemy")
            {
                ((Enemies)((Component)((Component)array2[num]).collider).gameObject.GetComponent(typeof(Enemies))).Life = (int)((float)((Enemies)((Component)((Component)array2[num]).collider).gameObject.GetComponent(typeof(Enemies))).Life - this.explosionDamage);
            }
        }
        // The effect is spawned before the grenade is destroyed, at the same position.
        Transform transform = (Transform)UnityEngine.Object.Instantiate(this.Explosion, this.transform.position, Quaternion.identity);
        UnityEngine.Object.Destroy(((Component)this).gameObject);
    }

    public virtual void Main()
    {
    }
}
