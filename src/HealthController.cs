/*
 * Keeps the player's health, regenerates it over time, and applies damage reduced by the player's
 * resistances. The value is shown on a fill image and a text. Health survives scene changes
 * through PlayerPrefs: OnDestroy stores it, and Start reads it back on every level except the
 * first. Each non-lethal hit makes the player immune for a moment, tints the sprite red and wears
 * down equipment through InventorySystem. A hit that drops health to zero loads scene 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

[System.Serializable]


public class HealthController : MonoBehaviour
{



    public Image healthGui;
    public Text HealthText;

    public float periodOfHealthReg = 1.0f;
   
    public float startHealth = 100.0f;
    float health = 100.0f;
    public float maxHealth = 100.0f;
    public float healthReg = 1.0f;
    private float nextActionTime;
    private float lifePoints = 3f;
    private bool isDamageable = true;
    
    public float ProzMaxHealth;
    float proxMaxHealthBonus;

    public List<Resistenz> SpielerResistenzenList = new List<Resistenz>();
    Playercrontroller23 playercrontroller;


    void Start()
    {
        playercrontroller = GetComponent<Playercrontroller23>();
        // Level 0 starts fresh. Elsewhere a stored positive value is restored, capped at
        // maxHealth; with nothing stored, health keeps its field value of 100.
        if (Application.loadedLevel == 0)
        {
            health = startHealth;
        }
        else if (PlayerPrefs.GetFloat("Health", 0f) > 0)
        {
            health = Mathf.Min(PlayerPrefs.GetFloat("Health"), maxHealth);
        }
        // The first regeneration tick comes one step after the start, so a level loaded late does
        // not catch up tick by tick.
        nextActionTime = Time.time / 2 + periodOfHealthReg;

        UpdateView();

        // Grants a flat resistance of 3 against Stich for 5 seconds. inProzent defaults to false,
        // and the coroutine removes the entry when Dauer runs out.
        Resistenz r = new Resistenz();
        r.Typ = SchadensartenEnum.Stich;
        r.Betrag = 3f;
        r.Dauer = 5f;
        AddPlayerResistenz(r);

    }

    //Heillife
    void Update()
    {
        // Same timing as the enemy: because nextActionTime is doubled, a tick fires every two
        // periods of periodOfHealthReg.
        if (Time.time > nextActionTime * 2)
        {
            nextActionTime += periodOfHealthReg;

            if (health < maxHealth)
            {
                health += healthReg;
                health = Mathf.Min(health, maxHealth);
                UpdateView();
            }
        }

    }

    public void ApplyDamage(float damage, SchadensartenEnum schadensart)
    {
        if (isDamageable)
        {
            float schadensSum = 0f;// Summe von directen abzugsschaden
            float schadeninProzent = 0f;// Prozentueller abzug
            for (int i = 0; i < SpielerResistenzenList.Count; i++)
            {
                if (schadensart == SpielerResistenzenList[i].Typ && !SpielerResistenzenList[i].inProzent)
                {
                    schadensSum += SpielerResistenzenList[i].Betrag;
                }
                else if (schadensart == SpielerResistenzenList[i].Typ && SpielerResistenzenList[i].inProzent)
                {
                    schadeninProzent += SpielerResistenzenList[i].Betrag;
                }
            }
            damage -= schadensSum;
            // Percentages apply to what is left after the flat reduction. For example, 20 - 5 =
            // 15, then 20 percent removes 3, leaving 12.
            damage -= (damage / 100) * schadeninProzent;
            damage = Mathf.Max(damage, 0);



            health -= damage;
            // Equipment loses durability by the reduced damage, not the raw value.
            GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().HaltbarkeitVerringern(damage);
            GameObject.FindGameObjectWithTag("SpielLog").GetComponent<SpielLogScript>().setSpielLogText("Der Spieler hat " + damage + " Schaden bekommen vom Schadentyp " + schadensart);
            health = Mathf.Max(0f, health);
            // The exact comparison works because the line above clamps health to exactly 0.
            if (health == 0)
            {
                Dying();
            }
            else
            {
                Damaging();
                isDamageable = false;
                // For 0.1 seconds after a hit the player survives, further ApplyDamage calls are
                // ignored.
                Invoke("ResetIsDamageable", 0.1f);
            }
        }
    }

    public void addHealth(float extraHealth)
    {
        health = health + extraHealth;
        health = Mathf.Min(health, maxHealth);
        UpdateView();
    }
    public void addMaxHealth(float zusätzlicheHealth)
    {
        // The old percentage bonus is removed before the new one is computed, so the bonus never
        // compounds. With max 100, no bonus, ProzMaxHealth 10 and 20 added: base 120, bonus 12,
        // max 132. A later call with 0 gives 132 again.
        maxHealth = maxHealth -  proxMaxHealthBonus;
        maxHealth = maxHealth + zusätzlicheHealth;

        proxMaxHealthBonus = (maxHealth / 100) * ProzMaxHealth;
        maxHealth = maxHealth + proxMaxHealthBonus;
        UpdateView();
    }

    public void AddPlayerResistenz(Resistenz resistenz)
    {
        SpielerResistenzenList.Add(resistenz);
         if ( resistenz.Dauer > 0)
        {
            StartCoroutine(removePlayerResistenzAfterTime(resistenz, resistenz.Dauer));
        }
      
    }
    public void RemovePlayerResistenz(Resistenz resistenz)
    {
        SpielerResistenzenList.Remove(resistenz);
    }

    private IEnumerator removePlayerResistenzAfterTime(Resistenz tempResistenz,float delay)
    {
        yield return new WaitForSeconds(delay);
        RemovePlayerResistenz(tempResistenz);


    }
    private void ResetIsDamageable()
    {
        isDamageable = true;
    }

    private void Dying()
    {
        UpdateView();
        Debug.Log("Spieler ist tot hasadha");
        SceneManager.LoadScene(3);
    }

    private void Damaging()
    {
       
        GetComponent<SpriteRenderer>().color = Color.red;
        Debug.Log("Spieler hat Schaden abbekommen");
        UpdateView();
    }


    void OnDestroy()
    {
        PlayerPrefs.SetFloat("Health", health);
    }


    private void UpdateView()
    {
        healthGui.fillAmount = health / maxHealth;
        HealthText.text = "(" + health.ToString() + "/" + maxHealth.ToString() + ")";
        // Every refresh, including regeneration ticks, schedules the sprite to turn white after
        // 0.3 seconds, which ends the red tint from Damaging.
        Invoke("DamageEffectPlayer", 0.3f);
    }

    private void DamageEffectPlayer()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }


}

/// <summary>
/// A damage reduction of one type. Betrag is subtracted as flat damage, or read as percent points
/// when inProzent is set. A Dauer of -1 keeps the entry until it is removed by hand; a positive
/// Dauer makes AddPlayerResistenz remove it after that many seconds.
/// </summary>
[System.Serializable]
public class Resistenz
{
    public SchadensartenEnum Typ;
    public float Betrag;
    public bool inProzent;
    public float Dauer = -1f;
}
