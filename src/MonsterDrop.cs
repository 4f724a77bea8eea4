using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns loot and gold when the object is destroyed, but not when the scene unloads or the game
/// quits, where Unity calls OnDestroy too.
/// </summary>
public class MonsterDrop : MonoBehaviour
{
    public List<GameObject> WhatToDrop = new List<GameObject>();
    public int WieVielGoldDrop;
    public GameObject GoldCoinGameobjekt;

    /// <summary>
    /// Macht das wenn der Gegner stirbt er dropt was man farmen kann
    /// </summary>
    private void OnDestroy()
    {
        Debug.Log("OnDestroy");
        if (!gameObject.scene.isLoaded)
        {
            return;
        }

        //Gegenstände die dropen können
        try
        {
            if (WhatToDrop != null)
            {
                for (int i = 0; i < WhatToDrop.Count; i++)
                {
                    GameObject drop = Instantiate(WhatToDrop[i], transform.position, Quaternion.identity);
                    // Activated explicitly so that inactive prefabs appear when they are dropped.
                    drop.SetActive(true);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }

        //Gold
        try
        {
            Debug.Log("Miau23_1");
            if (WieVielGoldDrop > 0)
            {
                Debug.Log("Miau23_2");
                GameObject coin = Instantiate(GoldCoinGameobjekt, transform.position, Quaternion.identity);
                coin.SetActive(true);
                // The coin carries the whole amount, so there is one coin no matter how large the
                // value is.
                coin.GetComponent<GoldCoinScript>().AnzahlGold = WieVielGoldDrop;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
}
