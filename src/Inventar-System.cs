/*
 * Serializable data classes hold an inventory snapshot. PlayerStatsInventorySystem keeps gold and
 * two parallel per-slot lists. PSISItemsInInventory.AddItem fills one slot's entry by reading
 * components off an item object into save structs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PlayerStatsInventorySystem
{
    public float GoldCoins;

    /// <summary>
    /// One entry per slot; an empty slot has an entry with empty lists.
    /// </summary>
    public List<PSISItemsInInventory> itemsinInventory = new List<PSISItemsInInventory>();

    /// <summary>
    /// Slot names, with null for empty slots. Each name has the same index as its entry in
    /// itemsinInventory.
    /// </summary>
    public List<string> itemsinInventoryGameobject = new List<string>();
}

[System.Serializable]
public class PSISItemsInInventory
{
    /// <summary>
    /// Keeps live component references beside the serializable copies in heilungsObjekteToSave.
    /// </summary>
    public List<HeilungObjekte> heilungObjekte = new List<HeilungObjekte>();
    public List<heilungsObjekteToSave> heilungsObjekteToSave = new List<heilungsObjekteToSave>();


    public List<WaffenStats> waffenStats = new List<WaffenStats>();
    public List<WaffenStatsToSave> waffenStatsToSave = new List<WaffenStatsToSave>();

    public void AddItem(GameObject gameObject)
    {
        // The item must carry a HeilungObjekte component, because its level, durability and spells
        // are read from it directly.
        heilungObjekte.Add(gameObject.GetComponent<HeilungObjekte>());
        
        heilungsObjekteToSave neu = new heilungsObjekteToSave();
        neu.ItemLevel = gameObject.GetComponent<HeilungObjekte>().ItemLevel;
        neu.Halbarkeit = gameObject.GetComponent<HeilungObjekte>().Haltbarkeit;
        
        neu.ItemSpells = gameObject.GetComponent<HeilungObjekte>().ItemSpells;

        this.heilungsObjekteToSave.Add(neu);
        //EndSave


        //Waffen Save--------------
        if(gameObject.GetComponent<WaffenStats>() != null)
        {
            WaffenStatsToSave waffenStatsnew = new WaffenStatsToSave();
            waffenStatsnew.WaffenSpells = gameObject.GetComponent<WaffenStats>().WaffenSpells;
            waffenStatsToSave.Add(waffenStatsnew);
        }
        //ENDE--------------------
    }
}

[System.Serializable]
public class heilungsObjekteToSave
{
    public float ItemLevel = 1;
    public float Halbarkeit = 1;
    public List<Spells> ItemSpells = new List<Spells>();
}

[System.Serializable]
public class WaffenStatsToSave
{
    public List<Spells> WaffenSpells = new List<Spells>();
}
