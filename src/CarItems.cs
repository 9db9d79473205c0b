/*
 * Handles car parts and the car they are fitted to. Objects tagged "parts" spawn enemies around
 * themselves in two ways: on a repeating timer, and in one batch when the player comes close.
 * Walking into a part picks it up into the static Soilder_1Movments.PartName slot. Clicking near
 * the object named "MainCar" fits the carried part, saves a checkpoint, and at six parts stops the
 * game and loads the cutscene. Every instance also pulses its material colour between 0.6 and 1
 * red while the player is within Distance.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class CarItems : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for each spawned enemy; the proximity spawn in Update is skipped while this is
    /// unset.
    /// </summary>
    public Transform EnemyCreate;

    /// <summary>
    /// Found by the name "Player" in Start; every distance test in Update measures from this
    /// transform.
    /// </summary>
    private Transform Player;

    public Texture2D Icon;

    /// <summary>
    /// True while the pulse is dimming and false while it brightens; it flips when red reaches 1
    /// and again at 0.6.
    /// </summary>
    private bool ColorChange;

    /// <summary>
    /// Glow radius. Update rewrites it every frame to 5 or 25, so the fade check near the top of
    /// Update uses the value left by the previous frame.
    /// </summary>
    private float Distance;

    /// <summary>
    /// Latch so that one approach by the player spawns only one batch of enemies.
    /// </summary>
    private bool CreatedEnemy;

    public int CountEnemyCreate;

    public CarItems()
    {
        this.Distance = 5f;
        this.CountEnemyCreate = 2;
    }

    public virtual void Start()
    {
        this.Player = GameObject.Find("Player").transform;
        // Only parts other than "Mirror" get the timer: the first enemy comes after 10 s, then one
        // every 30 s, whatever the player's distance.
        if (this.tag == "parts" && this.name != "Mirror")
        {
            this.InvokeRepeating("RandomEnemy", 10f, 30f);
        }
    }

    public virtual void Update()
    {
        // While the static StopGame flag is set, everything below is skipped, including the colour
        // pulse.
        if (Soilder_1Movments.StopGame)
        {
            return;
        }
        // The latch is re-armed only at 35 units, while spawning needs 15 or less, so a player
        // lingering near 15 does not trigger repeated batches.
        if (this.CreatedEnemy && Vector3.Distance(this.transform.position, this.Player.position) >= 35f)
        {
            this.CreatedEnemy = false;
        }
        if (this.EnemyCreate != null && !this.CreatedEnemy && this.tag == "parts" && Vector3.Distance(this.transform.position, this.Player.position) <= 15f)
        {
            this.CreatedEnemy = true;
            // With the default CountEnemyCreate of 2, two enemies appear, each at a random x and z
            // within 10 units of the part, at the part's own height.
            for (int num = 1; num <= this.CountEnemyCreate; num++)
            {
                Vector3 position;
                position = default(Vector3);
                position.x = UnityEngine.Random.Range(this.transform.position.x - 10f, this.transform.position.x + 10f);
                position.y = this.transform.position.y;
                position.z = UnityEngine.Random.Range(this.transform.position.z - 10f, this.transform.position.z + 10f);
                Transform enemy = (Transform)UnityEngine.Object.Instantiate(this.EnemyCreate, position, Quaternion.identity);
                // All spawned enemies are parented under the object named "Enimes".
                enemy.parent = GameObject.Find("Enimes").transform;
            }
        }
        // Outside the glow's radius, the glow fades back towards 0.6 red at 0.01 per frame.
        if (Vector3.Distance(this.transform.position, this.Player.position) >= this.Distance && this.renderer.material.color.r > 0.6f)
        {
            Color color = this.renderer.material.color;
            color.r -= 0.01f;
            color.g -= 0.01f;
            color.b -= 0.01f;
            this.renderer.material.color = color;
        }
        // Fitting only happens within 5 units of the car, which also shrinks the glow radius to 5.
        if (this.name == "MainCar" && Vector3.Distance(this.transform.position, this.Player.position) < 5f)
        {
            this.Distance = 5f;
            // Needs a left-button release while a part is carried; an empty PartName means nothing
            // is carried.
            if (Input.GetMouseButtonUp(0) && Soilder_1Movments.PartName != string.Empty)
            {
                // The car has two children per part, one named like the part and one with "_real"
                // appended; this swaps which of the two renders.
                this.transform.Find(Soilder_1Movments.PartName).renderer.enabled = false;
                this.transform.Find(RuntimeServices.op_Addition(Soilder_1Movments.PartName, "_real")).renderer.enabled = true;
                Soilder_1Movments.PartName = string.Empty;
                // The counter text reads, for example, "3/6" after the third part.
                Soilder_1Movments.PartsCount++;
                GameObject.Find("PartsCount").guiText.text = RuntimeServices.op_Addition(Soilder_1Movments.PartsCount.ToString(), "/6");
                ((CheckPoint)this.Player.GetComponent(typeof(CheckPoint))).Save();
                GameObject.Find("GUICheckpoint").guiText.enabled = true;
                GameObject.Find("CarryObject_Off").audio.Play();
                // HideCheckpoint turns the checkpoint message off again one second later.
                this.Invoke("HideCheckpoint", 1f);
                // On the sixth part, StopGame freezes every CarItems Update, the player is set to
                // "stand", and Win runs 0.5 s later.
                if (Soilder_1Movments.PartsCount == 6)
                {
                    Soilder_1Movments.StopGame = true;
                    ((Soilder_1Movments)this.Player.GetComponent(typeof(Soilder_1Movments))).Movement = "stand";
                    this.Invoke("Win", 0.5f);
                }
                this.CreatedEnemy = false;
                GameObject.Find("GUI_CarryObject").guiTexture.texture = null;
            }
        }
        else
        {
            // Any object not named MainCar, and MainCar while the player is 5 or more units away,
            // glows within 25 units.
            this.Distance = 25f;
        }
        // Pickup radius is 3 units, and only objects tagged "parts" can be picked up.
        if (this.tag == "parts" && Vector3.Distance(this.transform.position, this.Player.position) <= 3f)
        {
            if (Soilder_1Movments.PartName == string.Empty)
            {
                // The name is stored before Destroy; Unity destroys the object at the end of the
                // frame, so the lines that follow still run.
                Soilder_1Movments.PartName = this.name;
                UnityEngine.Object.Destroy(this.gameObject);
                GameObject.Find("GUI_CarryObject").guiTexture.texture = this.Icon;
                GameObject.Find("CarryObject_On").audio.Play();
                // The instructions are shown only on the very first pickup, and the static
                // HideMessage flag is raised.
                if (Soilder_1Movments.PartsCount == 0)
                {
                    GameObject.Find("BackMessageText").guiTexture.enabled = true;
                    GameObject.Find("MessageL1").guiText.enabled = true;
                    GameObject.Find("MessageL2").guiText.enabled = true;
                    Soilder_1Movments.HideMessage = true;
                }
            }
            else
            {
                // When a part is already carried, this warning is shown again every frame the
                // player stays within 3 units.
                GameObject.Find("BackMessageText").guiTexture.enabled = true;
                GameObject.Find("MessageL1").guiText.text = "You can't carry more than more one object";
                GameObject.Find("MessageL1").guiText.enabled = true;
                Soilder_1Movments.HideMessage = true;
            }
        }
        // Within range the colour brightens by 0.01 per frame until red reaches 1, then dims to
        // 0.6, taking about 40 frames each way.
        if (Vector3.Distance(this.transform.position, this.Player.position) < this.Distance)
        {
            if (!this.ColorChange)
            {
                Color color = this.renderer.material.color;
                color.r += 0.01f;
                color.g += 0.01f;
                color.b += 0.01f;
                this.renderer.material.color = color;
                // Both blocks run in the same frame, so on the frame red reaches 1 the flag flips
                // and the dimming block immediately takes 0.01 off again.
                if (this.renderer.material.color.r >= 1f)
                {
                    this.ColorChange = true;
                }
            }
            if (this.ColorChange)
            {
                Color color = this.renderer.material.color;
                color.r -= 0.01f;
                color.g -= 0.01f;
                color.b -= 0.01f;
                this.renderer.material.color = color;
                if (this.renderer.material.color.r <= 0.6f)
                {
                    this.ColorChange = false;
                }
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke once the sixth part is fitted.
    /// </summary>
    public virtual void Win()
    {
        Application.LoadLevel("CutScene_2");
    }

    public virtual void HideCheckpoint()
    {
        GameObject.Find("GUICheckpoint").guiText.enabled = false;
    }

    /// <summary>
    /// Spawns a single enemy at the same kind of random spot as the proximity spawn. It runs from
    /// InvokeRepeating and checks neither StopGame nor CreatedEnemy.
    /// </summary>
    public virtual void RandomEnemy()
    {
        Vector3 position;
        position = default(Vector3);
        position.x = UnityEngine.Random.Range(this.transform.position.x - 10f, this.transform.position.x + 10f);
        position.y = this.transform.position.y;
        position.z = UnityEngine.Random.Range(this.transform.position.z - 10f, this.transform.position.z + 10f);
        Transform enemy = (Transform)UnityEngine.Object.Instantiate(this.EnemyCreate, position, Quaternion.identity);
        enemy.parent = GameObject.Find("Enimes").transform;
    }

    public virtual void Main()
    {
    }
}
