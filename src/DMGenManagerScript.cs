/*
 * Sets up the player when its scene starts: it reads the session name from PlayerPrefs and then
 * the saved files for that name. It restores the inventory from playerStats when that file loads,
 * picks the race sprite by the name stored in PlayerInfo, and adds race bonuses and resistances to
 * the player's HealthController and Playercrontroller23. When every inventory slot is still empty
 * it adds the items of the first StartItemClassList entry. Objects are found by the tags canvas,
 * ResRef and Spieler, which must exist in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class DMGenManagerScript : MonoBehaviour
{

    /// <summary>
    /// Session key written by CCMenuScript.fertig, and it is also the file name of both saves
    /// loaded here.
    /// </summary>
    private string currentGamesession;

    // Start is called before the first frame update
    void Start()
    {
        currentGamesession = PlayerPrefs.GetString("currentGameSession");

        Debug.LogError(currentGamesession);

        //LoadPlayerStats

        try//load pstats
        {


            // loadData returns null when playerStats/<session>.txt is missing. The access below
            // then throws and the empty catch skips the restore, which leaves the inventory as the
            // scene built it. An empty item list is skipped the same way.
            PlayerStatsInventorySystem pisis = DataSaver.loadData<PlayerStatsInventorySystem>(currentGamesession, "playerStats");
        
            Debug.LogError(pisis.itemsinInventoryGameobject[0]);

            GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().InitInventoryFromSaveGame(pisis);
        }
        catch { }


        // This load has no try around it, so Start depends on data/<session>.txt existing.
        PlayerInfo p = DataSaver.loadData<PlayerInfo>(currentGamesession, "data");

        Debug.LogError(p.Name);


        try//Race Character Model add
        {
            


            //Race
            GameObject resRef = GameObject.FindGameObjectWithTag("ResRef");

            // The sprite whose name equals the stored RaceImageString goes onto the Spieler
            // renderer. With no match the renderer keeps its sprite, and with several matches the
            // last one wins.
            for (int i = 0; i < resRef.GetComponent<ResourceReferencesScript>().RaceSprites.Count; i++)
            {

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
        // Every race case writes into these two components of the Spieler object.
        Playercrontroller23 playerContr = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>();

        // Never changed below, so every race gets the first StartItemClassList entry.
        int StartIndex = 0;

        // RaceName is matched exactly as stored in the save. A name not listed here, or spelled
        // differently, gets no bonuses and no resistances.
        switch(p.Race.RaceName)
        {
            // The percent fields are added to, not set, so they stack on whatever the components
            // already hold. In Playercrontroller23 a new ProzMaxMana only reaches maxMana on the
            // next addmaxMana call.
            case "Human":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;

                playerContr.ProzMaxMana = playerContr.ProzMaxMana + 5;
                // manaReg is what each mana tick adds in Playercrontroller23.Update, so with the
                // field's initial 10 this gives 11 per periodOfManaReg.
                playerContr.manaReg = playerContr.manaReg + 1;

                break;
            case "Dwarf":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;
                // Resistenzen

                Resistenz dwarfWucht = new Resistenz();
                dwarfWucht.Typ = SchadensartenEnum.Wucht;
                dwarfWucht.Betrag = 2;
                dwarfWucht.inProzent = true;
                hc.AddPlayerResistenz(dwarfWucht);

                Resistenz dwarfHitze = new Resistenz();
                dwarfHitze.Typ = SchadensartenEnum.Hitze;
                dwarfHitze.Betrag = 2;
                dwarfHitze.inProzent = true;
                hc.AddPlayerResistenz(dwarfHitze);

                Resistenz dwarfFeuer = new Resistenz();
                dwarfFeuer.Typ = SchadensartenEnum.Feuer;
                dwarfFeuer.Betrag = 2;
                dwarfFeuer.inProzent = true;
                hc.AddPlayerResistenz(dwarfFeuer);

                break;
            case "Elf":
                ///Buffs
                playerContr.ProzMaxMana = playerContr.ProzMaxMana + 5;
                playerContr.manaReg = playerContr.manaReg + 1;

                Resistenz elfMagic = new Resistenz();
                elfMagic.Typ = SchadensartenEnum.Magic;
                elfMagic.Betrag = 2;
                elfMagic.inProzent = true;
                hc.AddPlayerResistenz(elfMagic);

                Resistenz elfGleissend = new Resistenz();
                elfGleissend.Typ = SchadensartenEnum.Gleissend;
                elfGleissend.Betrag = 2;
                elfGleissend.inProzent = true;
                hc.AddPlayerResistenz(elfGleissend);

                Resistenz elfPsychisch = new Resistenz();
                elfPsychisch.Typ = SchadensartenEnum.Psychisch;
                elfPsychisch.Betrag = 2;
                elfPsychisch.inProzent = true;
                hc.AddPlayerResistenz(elfPsychisch);

                break;
            case "Gnome":
                ///Buffs
                playerContr.ProzMaxMana = playerContr.ProzMaxMana + 5;
                playerContr.manaReg = playerContr.manaReg + 1;

                Resistenz gnomeHeiligen = new Resistenz();
                gnomeHeiligen.Typ = SchadensartenEnum.Heiligen;
                gnomeHeiligen.Betrag = 2;
                gnomeHeiligen.inProzent = true;
                hc.AddPlayerResistenz(gnomeHeiligen);

                Resistenz gnomeElektro = new Resistenz();
                gnomeElektro.Typ = SchadensartenEnum.Elektro;
                gnomeElektro.Betrag = 2;
                gnomeElektro.inProzent = true;
                hc.AddPlayerResistenz(gnomeElektro);

                // A 5 percent rise of the current speed: 10 becomes 10 + 10/100*5 = 10.5. Movement
                // scales with speed on every physics step.
                playerContr.speed += (playerContr.speed /100)*5;

                break;
            case "Halfing":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;
                // Resistenzen

                Resistenz halfingFrost = new Resistenz();
                halfingFrost.Typ = SchadensartenEnum.Frost;
                halfingFrost.Betrag = 1.5f;
                halfingFrost.inProzent = true;
                hc.AddPlayerResistenz(halfingFrost);

                Resistenz halfingMagic = new Resistenz();
                halfingMagic.Typ = SchadensartenEnum.Magic;
                halfingMagic.Betrag = 2;
                halfingMagic.inProzent = true;
                hc.AddPlayerResistenz(halfingMagic);

                // Raises maxAusdauer directly while Ausdauer itself is unchanged, so the gap fills
                // through regeneration ticks.
                playerContr.maxAusdauer += 3f;

                break;
            case "Kobold":
                //Buffs
                playerContr.maxAusdauer = playerContr.maxAusdauer + 1;
                // AusduaerReg is added once per Ausdauer tick, so +2 here means 2 more per
                // periodOfAusdauerReg seconds.
                playerContr.AusduaerReg = playerContr.AusduaerReg + 2;

                // Resistenzen

                Resistenz koboldGift = new Resistenz();
                koboldGift.Typ = SchadensartenEnum.Gift;
                // The largest Betrag in this switch; every other resistance uses 1.5 to 3.
                koboldGift.Betrag = 4f;
                koboldGift.inProzent = true;
                hc.AddPlayerResistenz(koboldGift);

                Resistenz koboldSäure = new Resistenz();
                koboldSäure.Typ = SchadensartenEnum.Säure;
                koboldSäure.Betrag = 2f;
                koboldSäure.inProzent = true;
                hc.AddPlayerResistenz(koboldSäure);

                break;
            case "Minotaur":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 5f;
                hc.healthReg = hc.healthReg + 1;
                playerContr.maxAusdauer = playerContr.maxAusdauer + 1;

                // Resistenzen

                Resistenz minotaurWucht = new Resistenz();
                minotaurWucht.Typ = SchadensartenEnum.Wucht;
                minotaurWucht.Betrag = 2f;
                minotaurWucht.inProzent = true;
                hc.AddPlayerResistenz(minotaurWucht);

                Resistenz minotaurHieb = new Resistenz();
                minotaurHieb.Typ = SchadensartenEnum.Hieb;
                minotaurHieb.Betrag = 2f;
                minotaurHieb.inProzent = true;
                hc.AddPlayerResistenz(minotaurHieb);

                Resistenz minotaurStich = new Resistenz();
                minotaurStich.Typ = SchadensartenEnum.Stich;
                minotaurStich.Betrag = 2f;
                minotaurStich.inProzent = true;
                hc.AddPlayerResistenz(minotaurStich);

                break;
            case "Ogre":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 10f;
                // Ogre is the only race with +10 percent health and +5 regeneration, and it gets
                // no resistances.
                hc.healthReg = hc.healthReg + 5;

                break;
            case "Spriggan":
                ///Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 6f;

                // Resistenzen

                Resistenz sprigganSchall = new Resistenz();
                sprigganSchall.Typ = SchadensartenEnum.Schall;
                sprigganSchall.Betrag = 3f;
                sprigganSchall.inProzent = true;
                hc.AddPlayerResistenz(sprigganSchall);

                Resistenz sprigganNektrotisch = new Resistenz();
                sprigganNektrotisch.Typ = SchadensartenEnum.Nektrotisch;
                sprigganNektrotisch.Betrag = 2f;
                sprigganNektrotisch.inProzent = true;
                hc.AddPlayerResistenz(sprigganNektrotisch);

                break;
            case "Troll":
                //Buffs
                hc.ProzMaxHealth = hc.ProzMaxHealth + 6f;
                hc.healthReg = hc.healthReg + 1;

                // Resistenzen

                Resistenz trollFrost = new Resistenz();
                trollFrost.Typ = SchadensartenEnum.Frost;
                trollFrost.Betrag = 3f;
                trollFrost.inProzent = true;
                hc.AddPlayerResistenz(trollFrost);

                break;
        }


        //StartItems

        InventorySystem inv = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>();

        // Counts as empty only when every slot is null, so a restored save holding any item skips
        // the start items.
        bool InventoryIsEmpty = true;

        for (int i = 0; i < inv.itemsinInventory.Count; i++)
        {
            if(inv.itemsinInventory[i] != null)
            {
                InventoryIsEmpty = false;
            }
        }

        if (InventoryIsEmpty)
        {
            // For each start item, AddItem runs first. If the item has WaffenStats, its
            // NahkampfGeschossPrefab and spawnPoint are then set from the player controller, on
            // the GameObject held in this list.
            for(int j = 0; j < this.StartItemClassList[StartIndex].gameObjects.Count;j++)
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().AddItem(this.StartItemClassList[StartIndex].gameObjects[j]);
                //ItemInit
                if(this.StartItemClassList[StartIndex].gameObjects[j].GetComponent<WaffenStats>() != null)
                {
                    this.StartItemClassList[StartIndex].gameObjects[j].GetComponent<WaffenStats>().NahkampfGeschossPrefab = playerContr.NahkampfPrefab;
                    this.StartItemClassList[StartIndex].gameObjects[j].GetComponent<WaffenStats>().spawnPoint = playerContr.spawnPoint;
                }
            }

            Debug.LogError("asdasd: "+ InventoryIsEmpty);
        }



    }

    /// <summary>
    /// Filled in the Inspector. Only index 0 is read, and it must exist whenever the inventory
    /// starts empty.
    /// </summary>
    public List<StartItemsList> StartItemClassList = new List<StartItemsList>();
}

[System.Serializable]
public class StartItemsList
{
    /// <summary>
    /// 72 only sets the initial capacity, so the list starts empty.
    /// </summary>
    public List<GameObject> gameObjects = new List<GameObject>(72);
}
