using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets up the dungeon scene's player from the saved files for the current session.
/// </summary>
public class DMGenManagerScript : MonoBehaviour
{

    private string currentGamesession;

    // Start is called before the first frame update
    void Start()
    {
        // Returns an empty string if no session was ever set.
        currentGamesession = PlayerPrefs.GetString("currentGameSession");

        Debug.LogError(currentGamesession);

        PlayerInfo p = new PlayerInfo();

        //LoadPlayerStats

        try//load pstats
        {


            PlayerStatsInventorySystem pisis = new PlayerStatsInventorySystem();
            // Any failure here, including a missing file that returns null, is swallowed and the
            // inventory keeps its scene state.
            pisis = DataSaver.loadData<PlayerStatsInventorySystem>(currentGamesession, "playerStats");
        
            Debug.LogError(pisis.itemsinInventoryGameobject[0]);

            GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().InitInventoryFromSaveGame(pisis);
        }
        catch { }


        // Outside any try, so the session's data file must exist for the rest of Start to run.
        p = DataSaver.loadData<PlayerInfo>(currentGamesession, "data");

        Debug.LogError(p.Name);


        try//Race Character Model add
        {
            


            //Race
            GameObject resRef = GameObject.FindGameObjectWithTag("ResRef");

            for (int i = 0; i < resRef.GetComponent<ResourceReferencesScript>().RaceSprites.Count; i++)
            {

                // Matched by sprite name. If nothing matches, the player keeps its scene sprite.
                if (resRef.GetComponent<ResourceReferencesScript>().RaceSprites[i].name == p.Race.RaceImageString)
                {
                    //zugewiesenes sprite des charackters - Model geb
                    GameObject.FindGameObjectWithTag("Spieler").GetComponent<SpriteRenderer>().sprite = resRef.GetComponent<ResourceReferencesScript>().RaceSprites[i];
                }
            }
        }
        catch { }




        //StatChangesWithRace
        GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().pauseGame();
        GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().unpauseGame();
        HealthController hc = GameObject.FindGameObjectWithTag("Spieler").GetComponent<HealthController>();
        Playercrontroller23 playerContr = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>();

        // StartIndex is always 0 here, so every hero gets the first start-item list.
        int StartIndex = 0;

        // Race names must match exactly, including case. Any other name gets no bonuses. Bonuses
        // are added to the values already on the components.
        switch(p.Race.RaceName)
        {
            case "Human":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;

                // A percentage of max mana that only takes effect at the next addmaxMana call.
                playerContr.ProzMaxMana = playerContr.ProzMaxMana + 5;
                playerContr.manaReg = playerContr.manaReg + 1;

                break;
            case "Dwarf":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;
                // Resistenzen

                Resistenz res2 = new Resistenz();
                res2.Typ = SchadensartenEnum.Wucht;
                res2.Betrag = 2;
                res2.inProzent = true;
                hc.AddPlayerResistenz(res2);

                Resistenz res3 = new Resistenz();
                res3.Typ = SchadensartenEnum.Hitze;
                res3.Betrag = 2;
                res3.inProzent = true;
                hc.AddPlayerResistenz(res3);

                Resistenz res4 = new Resistenz();
                res4.Typ = SchadensartenEnum.Feuer;
                res4.Betrag = 2;
                res4.inProzent = true;
                hc.AddPlayerResistenz(res4);

                break;
            case "Elf":
                ///Buffs
                playerContr.ProzMaxMana = playerContr.ProzMaxMana + 5;
                playerContr.manaReg = playerContr.manaReg + 1;

                Resistenz res = new Resistenz();
                res.Typ = SchadensartenEnum.Magic;
                res.Betrag = 2;
                res.inProzent = true;
                hc.AddPlayerResistenz(res);

                Resistenz res7 = new Resistenz();
                res7.Typ = SchadensartenEnum.Gleissend;
                res7.Betrag = 2;
                res7.inProzent = true;
                hc.AddPlayerResistenz(res7);

                Resistenz res8 = new Resistenz();
                res8.Typ = SchadensartenEnum.Psychisch;
                res8.Betrag = 2;
                res8.inProzent = true;
                hc.AddPlayerResistenz(res8);

                break;
            case "Gnome":
                ///Buffs
                playerContr.ProzMaxMana = playerContr.ProzMaxMana + 5;
                playerContr.manaReg = playerContr.manaReg + 1;

                Resistenz res5 = new Resistenz();
                res5.Typ = SchadensartenEnum.Heiligen;
                res5.Betrag = 2;
                res5.inProzent = true;
                hc.AddPlayerResistenz(res5);

                Resistenz res6 = new Resistenz();
                res6.Typ = SchadensartenEnum.Elektro;
                res6.Betrag = 2;
                res6.inProzent = true;
                hc.AddPlayerResistenz(res6);

                // 5 percent more speed, for example 10 becomes 10.5.
                playerContr.speed += (playerContr.speed /100)*5;

                break;
            case "Halfing":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;
                // Resistenzen

                Resistenz res9 = new Resistenz();
                res9.Typ = SchadensartenEnum.Frost;
                res9.Betrag = 1.5f;
                res9.inProzent = true;
                hc.AddPlayerResistenz(res9);

                Resistenz res10 = new Resistenz();
                res10.Typ = SchadensartenEnum.Magic;
                res10.Betrag = 2;
                res10.inProzent = true;
                hc.AddPlayerResistenz(res10);

                // Raises the maximum only, current Ausdauer is unchanged.
                playerContr.maxAusdauer += 3f;

                break;
            case "Kobold":
                //Buffs
                playerContr.maxAusdauer = playerContr.maxAusdauer + 1;
                playerContr.AusduaerReg = playerContr.AusduaerReg + 2;

                // Resistenzen

                Resistenz res11 = new Resistenz();
                res11.Typ = SchadensartenEnum.Gift;
                res11.Betrag = 4f;
                res11.inProzent = true;
                hc.AddPlayerResistenz(res11);

                Resistenz res12 = new Resistenz();
                res12.Typ = SchadensartenEnum.Säure;
                res12.Betrag = 2f;
                res12.inProzent = true;
                hc.AddPlayerResistenz(res12);

                break;
            case "Minotaur":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;
                playerContr.maxAusdauer = playerContr.maxAusdauer + 1;

                // Resistenzen

                Resistenz res13 = new Resistenz();
                res13.Typ = SchadensartenEnum.Wucht;
                res13.Betrag = 2f;
                res13.inProzent = true;
                hc.AddPlayerResistenz(res13);

                Resistenz res14 = new Resistenz();
                res14.Typ = SchadensartenEnum.Hieb;
                res14.Betrag = 2f;
                res14.inProzent = true;
                hc.AddPlayerResistenz(res14);

                Resistenz res15 = new Resistenz();
                res15.Typ = SchadensartenEnum.Stich;
                res15.Betrag = 2f;
                res15.inProzent = true;
                hc.AddPlayerResistenz(res15);

                break;
            case "Ogre":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 10f;
                hc.healthReg = hc.healthReg + 5;

                break;
            case "Spriggan":
                ///Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 6f;

                // Resistenzen

                Resistenz res16 = new Resistenz();
                res16.Typ = SchadensartenEnum.Schall;
                res16.Betrag = 3f;
                res16.inProzent = true;
                hc.AddPlayerResistenz(res16);

                Resistenz res17 = new Resistenz();
                res17.Typ = SchadensartenEnum.Nektrotisch;
                res17.Betrag = 2f;
                res17.inProzent = true;
                hc.AddPlayerResistenz(res17);

                break;
            case "Troll":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 6f;
                hc.healthReg = hc.healthReg + 1;

                // Resistenzen

                Resistenz res18 = new Resistenz();
                res18.Typ = SchadensartenEnum.Frost;
                res18.Betrag = 3f;
                res18.inProzent = true;
                hc.AddPlayerResistenz(res18);

                break;
        }


        //StartItems

        InventorySystem inv = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>();

        bool InventoryIsEmpty = true;

        // Null slots count as empty. A loaded save with any item skips the start items.
        for (int i = 0; i < inv.itemsinInventory.Count; i++)
        {
            if(inv.itemsinInventory[i] != null)
            {
                InventoryIsEmpty = false;
            }
        }

        if (InventoryIsEmpty)
        {
            for(int j = 0; j < this.StartItemClassList[StartIndex].gameObjects.Count;j++)
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().AddItem(this.StartItemClassList[StartIndex].gameObjects[j]);
                //ItemInit
                if(this.StartItemClassList[StartIndex].gameObjects[j].GetComponent<WaffenStats>() != null)
                {
                    // Weapons in the start list get the player's melee prefab and spawn point
                    // assigned.
                    this.StartItemClassList[StartIndex].gameObjects[j].GetComponent<WaffenStats>().NahkampfGeschossPrefab = playerContr.NahkampfPrefab;
                    this.StartItemClassList[StartIndex].gameObjects[j].GetComponent<WaffenStats>().spawnPoint = playerContr.spawnPoint;
                }
            }

            Debug.LogError("asdasd: "+ InventoryIsEmpty);
        }



    }

    public List<StartItemsList> StartItemClassList = new List<StartItemsList>();
}

[System.Serializable]
public class StartItemsList
{
    /// <summary>
    /// 72 is only the initial capacity, the list starts with Count 0.
    /// </summary>
    public List<GameObject> gameObjects = new List<GameObject>(72);
}
