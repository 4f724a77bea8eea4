/*
 * Tracks a monster's hit points, which live on the StatsVonGameObject component beside it, and
 * applies damage reduced by the monster's resistances. ApplyDamage subtracts the reduced amount,
 * tints the sprite red, shrinks the health bar and destroys the object once health reaches zero.
 * Update regenerates health at a fixed interval. Resistances sit in MonsterResistenzenList, and a
 * coroutine removes timed ones when their duration runs out. The methods read StatsVonGameObject
 * and SpriteRenderer from the same GameObject, so both must be present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EnemyHealth : MonoBehaviour
{

    public GameObject healthGuiMonster;
    private Vector3 localScale;
    public List<Resistenz> MonsterResistenzenList = new List<Resistenz>();
    private float nextActionTime;

    public GameObject test234;


    /// <summary>
    /// Matching flat resistances are subtracted first, then matching percentage ones are taken from
    /// what remains, and the result never goes below zero. For 10 damage with a flat 3 and a 50
    /// percent entry: 10 - 3 = 7, then 7 - 3.5 = 3.5.
    /// </summary>
    public void ApplyDamage(float damage, SchadensartenEnum schadensart)
    {
        float schadensSum = 0f;// Summe von directen abzugsschaden
        float schadeninProzent = 0f;// Prozentueller abzug
        for (int i = 0; i < MonsterResistenzenList.Count; i++)
        {
            if (schadensart == MonsterResistenzenList[i].Typ && !MonsterResistenzenList[i].inProzent)
            {
                schadensSum += MonsterResistenzenList[i].Betrag;
            }
            else if (schadensart == MonsterResistenzenList[i].Typ && MonsterResistenzenList[i].inProzent)
            {
                schadeninProzent += MonsterResistenzenList[i].Betrag;
            }
        }
        damage -= schadensSum;
        damage -= (damage / 100) * schadeninProzent;
        damage = Mathf.Max(damage, 0);

        Debug.Log("................................");

        GetComponent<StatsVonGameObject>().Health -= damage;
        Damaging();
        // Turns the sprite white again 0.3 seconds after Damaging tinted it red.
        Invoke("DamageEffectMonster", 0.3f);
        Debug.Log("Objekt hat schaden abbekommen");
        // Destroy takes effect at the end of the frame, so the rest of this call still runs.
        if (GetComponent<StatsVonGameObject>().Health <= 0)
        {
          Destroy(this.gameObject);
        }
    }

    private bool isDamageable = true;

    void Start()
    {
        // The first regeneration tick comes one step after the start, so a monster spawned late does
        // not catch up tick by tick.
        nextActionTime = Time.time / 2 + GetComponent<StatsVonGameObject>().periodOfHealthReg;
    }

    //Heillife
    void Update()
    {
        // With periodOfHealthReg 1 and a start at 10 s, nextActionTime is 6, so ticks fire after
        // 12 s, 14 s, 16 s and so on: one heal every two periods.
        if (Time.time > nextActionTime * 2)
        {
            nextActionTime += GetComponent<StatsVonGameObject>().periodOfHealthReg;

            if (GetComponent<StatsVonGameObject>().Health < GetComponent<StatsVonGameObject>().maxHealth)
            {
                GetComponent<StatsVonGameObject>().Health += GetComponent<StatsVonGameObject>().healthReg;
                GetComponent<StatsVonGameObject>().Health = Mathf.Min(GetComponent<StatsVonGameObject>().Health, GetComponent<StatsVonGameObject>().maxHealth);
                UpdateViewMonster();
            }
        }
    }

    private void UpdateViewMonster()
    {
        // Copying the current scale keeps y and z, so only the width follows the health ratio; 25
        // of 100 health gives a width of 0.25.
        localScale = healthGuiMonster.transform.localScale;
        localScale.x = GetComponent<StatsVonGameObject>().Health / GetComponent<StatsVonGameObject>().maxHealth;
        healthGuiMonster.transform.localScale = localScale;
    }

    public void addHealth(float extraHealth)
    {
        GetComponent<StatsVonGameObject>().Health = GetComponent<StatsVonGameObject>().Health + extraHealth;
        GetComponent<StatsVonGameObject>().Health = Mathf.Min(GetComponent<StatsVonGameObject>().Health, GetComponent<StatsVonGameObject>().maxHealth);
        UpdateViewMonster();
    }
    public void addMaxHealth(float zusätzlicheHealth)
    {
        // Current health stays the same, so the bar shrinks in proportion to the new maximum.
        GetComponent<StatsVonGameObject>().maxHealth = GetComponent<StatsVonGameObject>().maxHealth + zusätzlicheHealth;
        UpdateViewMonster();
    }

    private void ResetIsDamageable()
    {
        isDamageable = true;
    }

    private void Dying()
    {
        UpdateViewMonster();
        Debug.Log(name + " ist tot hasadha");
    }

    private void Damaging()
    {
        GetComponent<SpriteRenderer>().color = Color.red;
        Debug.Log(name + " hat Schaden abbekommen");
        UpdateViewMonster();
    }
    private void DamageEffectMonster()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }


    private void StatusEffektAnzeigen()
    {

        GetComponent<EffekteueberM>().NeuerStatusEffektGUI(test234, 20);

    }
    /// <summary>
    /// The same instance may be added more than once, and ApplyDamage then counts it once per
    /// entry. Only a positive Dauer schedules removal; with zero or a negative value the entry
    /// stays until RemoveMonsterResistenz is called.
    /// </summary>
    public void AddMonsterResistenz(Resistenz resistenz, float Dauer)
    {
        MonsterResistenzenList.Add(resistenz);
        if (Dauer > 0)
        {
            StartCoroutine(removeMonsterResistenzAfterTime(resistenz, Dauer));
        }

    }
    public void RemoveMonsterResistenz(Resistenz resistenz)
    {
        // Resistenz has no Equals override, so this removes the first entry that is this exact
        // instance.
        MonsterResistenzenList.Remove(resistenz);
    }

    private IEnumerator removeMonsterResistenzAfterTime(Resistenz tempResistenz, float delay)
    {
        yield return new WaitForSeconds(delay);
        RemoveMonsterResistenz(tempResistenz);


    }
}
