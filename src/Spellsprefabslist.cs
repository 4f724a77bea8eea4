/*
 * Holds spell prefabs, icons and effect objects, and casts the player's spells. Each Spell_ method
 * first sets PlusAblinkzeit to 0. It casts only when the Mana argument minus the spell's cost
 * stays above zero, and then sets PlusAblinkzeit to that spell's value and takes the cost from the
 * Playercrontroller23 on the object tagged "Spieler". Several spells read prefabs from the
 * Spellsprefabslist on the object tagged "canvas" rather than from this instance. The heal runs as
 * a repeating Heilung invoke that shares HeilungCounter and heilungspellLevel across ticks.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spellsprefabslist : MonoBehaviour
{
    public List<GameObject> Spellprefabs = new List<GameObject>();
    public List<Sprite> SpellUIIcon = new List<Sprite>();
    public GameObject PartikelSpielerSystem;
    public GameObject HeilungsPartikel;
    public GameObject IceSpike;
    public GameObject IceSpikeBurst3;
    public GameObject FireMagicArrowMagenta1;


    public List<Sprite> StatusEffekteSprites = new List<Sprite>();


    private GameObject ausführendeWaffe2;
    /// <summary>
    /// Holds the result of the latest Spell_ call: 0 after a failed cast, otherwise that spell's
    /// added Abblinkzeit; getPlusAblinkzeit must be read after a cast and before the next one.
    /// </summary>
    private float PlusAblinkzeit;




    /// <summary>
    /// Counts the ticks of the running heal and goes back to 0 after the tenth.
    /// </summary>
    private int HeilungCounter;
    /// <summary>
    /// Spell level used by every heal tick; Spell_Heilung sets it, and it returns to 1 when the
    /// heal ends.
    /// </summary>
    private float heilungspellLevel = 1;

    public void ausführendeWaffe2Zuweisen(GameObject ausführendeWaffe)
    {
        this.ausführendeWaffe2 = ausführendeWaffe;
    }

    public float getPlusAblinkzeit()
    {
        return PlusAblinkzeit;
    }

    /// <summary>
    /// Maps each spell to a fixed index in SpellUIIcon, up to index 9 for flash, so the list needs
    /// ten entries for all listed spells; any other spell returns null.
    /// </summary>
    public Sprite GetPassendesSpellIcon(Spells spell)
    {
        switch (spell)
        {
            case Spells.Fireball:
                return (SpellUIIcon[0]);
            case Spells.Heilung:
                return (SpellUIIcon[1]);
            case Spells.IceSpike:
                return (SpellUIIcon[2]);
            case Spells.IceSpikeBurst3:
                return (SpellUIIcon[3]);
            case Spells.magicArrowsMagenta1:
                return (SpellUIIcon[5]);
            case Spells.magicFlightBall:
                return (SpellUIIcon[6]);
            case Spells.magicRune:
                return (SpellUIIcon[7]);
            case Spells.fireExplosion:
                return (SpellUIIcon[8]);
        }
        if (spell == Spells.flash)
        {
                return (SpellUIIcon[9]);
        }
        return null;
    }

    public void Spell_Schwung(float Mana, float spellLevel, GameObject ausführendeWaffe)
    {
        int manacosts = 10;
        PlusAblinkzeit = 0;
        // The cost must leave Mana strictly above zero: with cost 10, Mana 10 fails and Mana 10.5
        // casts.
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 10;
            // The check uses the Mana argument, but the cost is taken from the Playercrontroller23
            // on the "Spieler" object.
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
                manacosts; 
        }
    }

    public void Spell_Fireball(float Mana, float spellLevel, GameObject ausführendeWaffe,Transform spawnPoint, bool lookingRight, Animator anim , Vector3 lookingDirection)
    {
        int manacosts = 10;
        PlusAblinkzeit = 0;
        float Geschwindigkeit = 500;
        // Spellprefabs[0] of the canvas object's list is fetched before the mana check, so it is
        // read even when the cast fails.
        GameObject go = GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spellprefabs[0];
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 3;
            anim.SetTrigger("Attack");
            // Spawns at the given spawnPoint's position but with the rotation of the player's own
            // spawnPoint.
            GameObject temp  = Instantiate(go, spawnPoint.position, GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().spawnPoint.transform.rotation);
            // Damage grows by 0.1 per level: level 20 gives 10 + 2 = 12.
            temp.GetComponent<Fireball>().damage = 10 + (spellLevel * 0.1f);
            // Force is lookingDirection times 500, applied once at spawn, so a longer direction
            // vector gives a stronger launch.
            temp.GetComponent<Rigidbody2D>().AddForce(lookingDirection * Geschwindigkeit);
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
    }

    public void Spell_Heilung(float Mana, float spellLevel)
    {
        int manacosts = 50;
        PlusAblinkzeit = 0;
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 40;
           
            GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().HeilungsPartikel.GetComponent<ParticleSystem>().Play();
            heilungspellLevel = spellLevel;
            // Schedules Heilung now and every second until ten ticks have run. A cast during a
            // running heal adds a second schedule; both advance HeilungCounter, and CancelInvoke
            // at ten ticks stops both.
            InvokeRepeating("Heilung", 0, 1);
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
                manacosts;
        }
    }

    public void Heilung()
    {
        
        // Each tick heals 2 plus 0.05 per level: level 10 gives 2.5 per tick and 25 over the ten
        // ticks.
        GameObject.FindGameObjectWithTag("Spieler").GetComponent<HealthController>().addHealth(2+(heilungspellLevel*0.05f));
        HeilungCounter++;
        if (HeilungCounter >= 10)
        {
            this.CancelInvoke("Heilung");
            GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().HeilungsPartikel
                .GetComponent<ParticleSystem>().Stop();
            HeilungCounter = 0;
            // Resetting the level and the counter here lets the next cast start a fresh run of ten
            // ticks.
            heilungspellLevel = 1;
            
        }

    }

    public void Spell_IceSpike(float Mana, float spellLevel, bool lookingRight)
    {
        int manacosts = 10;
        PlusAblinkzeit = 0;
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 3;
            // IceSpike is an existing object in the scene rather than a spawned copy: each cast
            // writes the new damage onto its IceSpikeScript and plays its particle system again.
            IceSpike.GetComponent<IceSpikeScript>().damage = 10 + (spellLevel * 0.1f);
            IceSpike.GetComponent<ParticleSystem>().Play();
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
    }

    public void Spell_IceSpikeBurst3(float Mana, float spellLevel, bool lookingRight)
    {
        int manacosts = 30;
        PlusAblinkzeit = 0;
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 5;
            // This burst object comes from the canvas object's Spellsprefabslist, not from this
            // instance's own field.
            GameObject temp =   GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().IceSpikeBurst3;
            temp.GetComponent<IceSpikeScript>().damage = 10 + (spellLevel * 0.1f);
            temp.GetComponent<ParticleSystem>().Play();
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
    }

    public void Spell_IceSpikeBurst360()
    {
        
    }

    public void Spell_magicArrowsMagenta1(float Mana, float spellLevel, bool lookingRight)
    {
        int manacosts = 30;
        PlusAblinkzeit = 0;
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 10;
            // Damage is 4 plus 0.08 per level: level 25 gives 6.
            FireMagicArrowMagenta1.gameObject.GetComponent<MagicArrowMagenta1>().damage = 4 + (spellLevel * 0.08f);

            FireMagicArrowMagenta1.gameObject.GetComponent<ParticleSystem>().Play();
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
    }

    public void Spell_magicFlightBall(float Mana, float spellLevel, Transform spawnPoint, Animator anim)
    {
        int manacosts = 40;
        PlusAblinkzeit = 0;
        // Spellprefabs[1] of the canvas object's list is fetched before the mana check, as in the
        // other spawning spells.
        GameObject go = GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spellprefabs[1];
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 20;
            anim.SetTrigger("Attack");
            GameObject temp = Instantiate(go, spawnPoint.position, GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().spawnPoint.transform.rotation);
            // Damage is 50 plus 1.1 per level: level 10 gives 61.
            temp.GetComponent<magic_FlightBall>().damage = 50 + (spellLevel * 1.1f);
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
    }

    public void Spell_magicRune(float Mana, float spellLevel, Animator anim)
    {
        int manacosts = 40;
        PlusAblinkzeit = 0;
        // The rune is placed under the mouse cursor in world space, with z set to 0 to put it on
        // the 2D plane.
        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        position.z = 0;
        GameObject go = GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spellprefabs[2];
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 20;
            anim.SetTrigger("Attack");
            GameObject temp = Instantiate(go, position, GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().spawnPoint.transform.rotation);
            // Damage is 50 plus 1.1 per level, the same formula as the flight ball.
            temp.GetComponent<magic_Rune>().Damage = 50 + (spellLevel * 1.1f);
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
    }

    public void Spell_fireExplosion(float Mana, float spellLevel, Animator anim)
    {
        int manacosts = 40;
        PlusAblinkzeit = 0;
        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        position.z = 0;
        // Spellprefabs[3] is the explosion prefab; it spawns at the cursor position worked out
        // above.
        GameObject go = GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spellprefabs[3];
        if (Mana - manacosts > 0)
        {
            PlusAblinkzeit = 20;
            anim.SetTrigger("Attack");
            GameObject temp = Instantiate(go, position, GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().spawnPoint.transform.rotation);
            // Damage is 50 plus 1.1 per level: level 5 gives 55.5.
            temp.GetComponent<fire_explosion>().Damage = 50 + (spellLevel * 1.1f);
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
    }

    public void Spell_flash(float Mana, float spellLevel)
    {
        int manacosts = 20;
        PlusAblinkzeit = 0;
        if (Mana - manacosts > 0)
        {
            // Flash adds no Abblinkzeit even on success.
            PlusAblinkzeit = 0f;
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Assigning the Vector3 to the 2D velocity drops its z, so the z chosen here does not
            // affect the push.
            position.z = transform.position.z;
            // The way from the player to the mouse becomes the velocity, so the push goes toward the
            // cursor and grows with its distance from the player.
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Rigidbody2D>().velocity = position - GameObject.FindGameObjectWithTag("Spieler").transform.position;
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana -=
              manacosts;
        }
        
    }
}
