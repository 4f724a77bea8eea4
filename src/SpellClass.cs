/*
 * Serializable record that pairs a spell with its current and maximum Abblinkzeit.
 */
using UnityEngine;

 [System.Serializable]
public class SpellClass
{
    public Spells Spell;
    public float Abblinkzeit;
    public float MaxAbblinkzeit;
}
