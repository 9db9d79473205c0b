/*
 * A timed grenade. DestorySelf runs 1.5 s after Awake. It takes explosionDamage off the Life of
 * the Enemies component on each collider tagged "enemy" within explosionRadius, then spawns the
 * Explosion prefab at the grenade's position and removes the grenade.
 */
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

    public virtual void Awake()
    {
        this.Invoke("DestorySelf", this.explosionTime);
    }

    public virtual void DestorySelf()
    {
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, this.explosionRadius);
        for (int i = 0; i < colliders.Length; i++)
        {
            // Entries in the overlap result can be null by the time this runs, so they are
            // skipped.
            if (colliders[i] == null)
            {
                continue;
            }
            // The float damage is subtracted and the result truncated to int, so Life 150 becomes
            // 50. An enemy with several colliders inside the sphere is hit once per collider.
            if (colliders[i].tag == "enemy")
            {
                ((Enemies)colliders[i].gameObject.GetComponent(typeof(Enemies))).Life = (int)(((Enemies)colliders[i].gameObject.GetComponent(typeof(Enemies))).Life - this.explosionDamage);
            }
        }
        // The effect is spawned at the grenade's last position before the grenade itself is
        // destroyed.
        UnityEngine.Object.Instantiate(this.Explosion, this.transform.position, Quaternion.identity);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
