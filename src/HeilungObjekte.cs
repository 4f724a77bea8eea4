/*
 * An item component carrying level-scaled stats, resistances, spells and durability. Start finds
 * the player, fills the per-spell level and cooldown lists when they are empty, and computes every
 * stat from ItemLevel. On touching the player, an objekt-tagged item is handed to the player
 * controller and a Coin is turned into gold. While the item is not equipped, it counts its own
 * spells' cooldowns down once per second. Equipping stops that countdown and records where the
 * item's spells begin in the inventory's spell list.
 */
using System.Collections.Generic;
using UnityEngine;


public class HeilungObjekte : MonoBehaviour
{

    public string ItemName = "Name";
    [TextArea(3, 10)]
    public string ItemInfo;
    public float ItemLevel = 1f;

    public ObjektArt objektArt;
    public enum ObjektArt {
        tränke ,
        stiefel,
        helm ,
        back, 
        gürtel ,
        handschuh,
        torso, 
        amulet ,
        ring,
        weaponN,
        weaponF,
        staff,
        wand,
        rod,
        schild,
        hose
    };
    [Header("HealthPoints Stats")]
    public float healthPoints;
    public float StarthealthPoints;
    public float healthPointsLevelMulti = 5f;
    [Header("ManaPoints Stats")]
    public float manaPoints;
    public float StartmanaPoints;
    public float manaPointsLevelMulti = 5f;
    [Header("Ausdauer Stats")]
    public float ausdauerPoints;
    public float StartAusdauerPoints;
    public float AusdauerPointsLevelMulti = 1f;
    [Header("Image für den Spieler")]
    public GameObject BildFürSpieler;
    [Header("zusätzlicheHealth Stats")]
    public float zusätzlicheHealth;
    public float StartZusätzlicheHealth;
    public float ZusätzlicheHealthLevelMulti = 10f;
    [Header("zusätzlicheMana Stats")]
    public float zusätzlicheMana;
    public float StartzusätzlicheMana;
    public float zusätzlicheManaLevelMulti = 10f;
    [Header("zusätzlicheAusdauer Stats")]
    public float zusätzlicheAusdauer;
    public float StartzusätzlicheAusdauer;
    public float zusätzlicheAusdauerLevelMulti = 1f;
    [Header("Resistenzen")]
    public List<Resistenz> zusätzlicheResistenz = new List<Resistenz>();

    [Header("Haltbarkeit Stats")]
    public float Haltbarkeit;
    public float StartHaltbarkeit = 1f;
    public float HaltbarkeitLevelMulti = 10f;
    public List<Spells> ItemSpells = new List<Spells>();
    private HealthController healthController;

    public List<float> ItemSpellLevel = new List<float>();

    /// <summary>
    /// Stays -1 until setStartPositionInSpellList assigns an offset.
    /// </summary>
    public int startPositionInSpellListVomInventorySystem = -1;

    public List<float> ItemSpellAblinkzeit= new List<float>();
    public List<float> ItemSpellAblinkzeit_Max = new List<float>();

    /// <summary>
    /// The number of seconds between cooldown ticks, which is also the amount each tick subtracts.
    /// </summary>
    private float RepeatTime = 1f;



    Playercrontroller23 playercrontroller;
    public bool ItemAusgerüsted = false;
    // Start is called before the first frame update
    void Start()
    {
        playercrontroller = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>();
        healthController = GameObject.FindGameObjectWithTag("Spieler").GetComponent<HealthController>();

        // Entries are created only when the cooldown list is empty, one per spell: level 1,
        // remaining cooldown 0, maximum 1. InitItemLevel below needs ItemSpellLevel to hold at
        // least one entry per spell.
        if (ItemSpellAblinkzeit.Count==0){
            for (int i=0;i<ItemSpells.Count; i++){
                ItemSpellLevel.Add(1f);
                ItemSpellAblinkzeit.Add(0f);
                ItemSpellAblinkzeit_Max.Add(1f);
            }
        }
        InitItemLevel();




    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player's collider reacts; the item's own tag decides whether it is picked up as
        // an item or as gold.
        if (collision.gameObject.CompareTag("Spieler"))
        {
            {
                if (gameObject.CompareTag("objekt"))
                {
                    GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().ItemCollideMitSpieler(this.gameObject);
                }
                if (gameObject.CompareTag("Coin"))
                {
                    float Zusammenzählen = gameObject.GetComponent<GoldCoinScript>().AnzahlGold;
                    GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().erhalteGold(Zusammenzählen);
                    Destroy(gameObject);
                }
            }
        }
    }




    /// <summary>
    /// The given lists must be at least as long as this item's cooldown lists, because they are
    /// read at the same indices. Marks the item as unequipped and starts the countdown at once,
    /// then repeats it every RepeatTime seconds.
    /// </summary>
    public void setItemAbblinkzeit(List<float> itemSpellAblinkzeit, List<float> itemSpellAblinkzeit_Max)
    {
        ItemAusgerüsted = false;
        for (int i = 0; i < ItemSpellAblinkzeit.Count; i++)
        {
            ItemSpellAblinkzeit[i] = itemSpellAblinkzeit[i];
            ItemSpellAblinkzeit_Max[i]= itemSpellAblinkzeit_Max[i];
        }

        InvokeRepeating("UpdateAbblinkzeit", 0f, RepeatTime);
    }
    public void setStartPositionInSpellList(int startPosition)
    {
        // Stops the countdown, so cooldowns are left to whatever holds the equipped item.
        CancelInvoke("UpdateAbblinkzeit");
        ItemAusgerüsted = true;
        startPositionInSpellListVomInventorySystem = startPosition;
    }



    private void UpdateAbblinkzeit()
    {
        if (!ItemAusgerüsted)
        {
            // With RepeatTime 1, a cooldown of 2.5 becomes 1.5, then 0.5, then is clamped to 0
            // instead of going negative.
            for (int i = 0; i < ItemSpellAblinkzeit.Count; i++)
            {
                ItemSpellAblinkzeit[i] -= RepeatTime;
            }

            for (int i = 0; i < ItemSpellAblinkzeit.Count; i++)
            {
                ItemSpellAblinkzeit[i] = Mathf.Max(ItemSpellAblinkzeit[i], 0f);
            }
        }
    }

    public void InitItemLevel()
    {
        for (int i = 0; i <ItemSpells.Count;i++){
            ItemSpellLevel[i] = ItemLevel;
        }
        // Each stat is its start value plus level times its multiplier. At ItemLevel 3 with start
        // 1 and multiplier 10, Haltbarkeit becomes 31.
        healthPoints = StarthealthPoints + (ItemLevel * healthPointsLevelMulti);
        manaPoints = StartmanaPoints + (ItemLevel * manaPointsLevelMulti);
        ausdauerPoints = StartAusdauerPoints + (ItemLevel * AusdauerPointsLevelMulti);
        zusätzlicheHealth = StartZusätzlicheHealth + (ItemLevel * ZusätzlicheHealthLevelMulti);
        zusätzlicheMana = StartzusätzlicheMana + (ItemLevel * zusätzlicheManaLevelMulti);
        zusätzlicheAusdauer = StartzusätzlicheAusdauer + (ItemLevel * zusätzlicheAusdauerLevelMulti);
        Haltbarkeit = StartHaltbarkeit + (ItemLevel * HaltbarkeitLevelMulti);

        // Weapons rescale their own stats to the same level.
        if (gameObject.GetComponent<WaffenStats>()!=null)
        {
            gameObject.GetComponent<WaffenStats>().SetWaffenStatsToLevel(ItemLevel);
        }
    }

}
