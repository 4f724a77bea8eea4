/*
 * Keeps the player's item slots and spell bar. itemsinInventory, SlotsUi and ArmorInventoryPrefabs
 * are parallel lists by index: indices below storageCount (16) form the backpack, and higher
 * indices are equipment places, each tied to an item kind, with 25 holding the weapon. Items
 * arrive through AddItem, move between slots through Inventaränderung, are used or dropped through
 * Update, and are rebuilt from a save by InitInventoryFromSaveGame. Equipping spawns a sprite
 * object on the player and applies the item's stat bonuses, resistances and spells, and
 * unequipping takes them away again. Spells sit in VerfuegbareSpells with cooldown, maximum, level
 * and icon at the same index; AddSpells appends them, RemoveSpells compacts them, and
 * UpdateAbblinkzeit, scheduled by Start, counts them down.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// Every per-slot list here is indexed directly by slot number, and a List indexer never grows the
/// list. itemsinInventory, SlotsUi and ArmorInventoryPrefabs therefore need an entry, which may be
/// null, for each index the methods below touch. That runs up to 35, and higher for a move to an
/// index above 36.
/// </summary>
[System.Serializable]
    public class InventorySystem : MonoBehaviour
    {
        /// <summary>
        /// One entry per slot, null when the slot is empty. Each stored object is expected to carry
        /// a HeilungObjekte component, because nearly every method reads it without a null check.
        /// </summary>
        public List<GameObject> itemsinInventory = new List<GameObject>();

        /// <summary>
        /// UI image for each slot at the same index as itemsinInventory. An empty slot is shown
        /// with a null sprite and alpha 0, and a filled slot with the item's sprite and alpha 1.
        /// </summary>
        public List<GameObject> SlotsUi = new List<GameObject>();

        /// <summary>
        /// Sprite objects spawned on the player for worn equipment, stored under the item's slot
        /// index so they can be found and destroyed when the item leaves that index.
        /// </summary>
        public List<GameObject> ArmorInventoryPrefabs = new List<GameObject>();
        public Sprite SpellSlotUISelectedSprite;
        public Sprite SpellSlotUIBorderNormalSprite;

        public KeyCode[] Keycodes = new KeyCode[]
        {
            KeyCode.Alpha1,
            KeyCode.Alpha2,
            KeyCode.Alpha3,
            KeyCode.Alpha4,
            KeyCode.Alpha5,
            KeyCode.Alpha6,
            KeyCode.Alpha7,
            KeyCode.Alpha8,
            KeyCode.Alpha9,
            KeyCode.Alpha0
        };

       
        /// <summary>
        /// Keypad1 to Keypad6 map to slot indices 0 to 5 in Update, so only the first six backpack
        /// slots can be used from the keypad.
        /// </summary>
        KeyCode[] keypads = new KeyCode[]
        {
            KeyCode.Keypad1,
            KeyCode.Keypad2,
            KeyCode.Keypad3,
            KeyCode.Keypad4,
            KeyCode.Keypad5,
            KeyCode.Keypad6
        };

        /// <summary>
        /// Boundary between backpack and equipment. Indices 0 to 15 accept any item, index 16 and
        /// above are checked against the item's kind, and AddItem and ItemDrop act only below this
        /// value.
        /// </summary>
        private int storageCount = 16;
        /// <summary>
        /// Running gold total, changed only through erhalteGold, which also refreshes GoldText.
        /// </summary>
        public float GoldCoinIventar = 0;
        private Sprite itemSprite ;
        private float ItemHealthPoints;
        private float ItemManaPoints;
        private float ItemAusdauerPoints;

        private HealthController healthController;
        private Playercrontroller23 playercrontroller;
        public Sprite none;
        public Color tempColor2;

        private GameObject Spieler;
        private RaycastHit2D hit;

        /// <summary>
        /// Scratch reference shared between the kind chain in Inventaränderung or
        /// InitInventoryFromSaveGame and the spawn and destroy steps after it. Because it is a
        /// field, it keeps its value from the previous call when no branch sets it.
        /// </summary>
        private GameObject Rüstungsbild;
        private GameObject Helm;
        private GameObject Hose;
        private GameObject torso;
        private GameObject RingL;
        private GameObject RingR;
        private GameObject Back;
        private GameObject Gürtel;
        private GameObject HandschuhL;
        private GameObject HandschuhR;
        private GameObject Amulet;
        public Image BildItem;
        public GameObject ItemInfoText;
        public Text GoldText;
        /// <summary>
        /// Last slot index resolved from a mouse raycast, already converted to 0-based.
        /// </summary>
        private int x;
        /// <summary>
        /// Equipment index chosen by the kind chain. InitInventoryFromSaveGame uses it as the key
        /// for the spawned player sprite.
        /// </summary>
        private int Rüstungsindex;
        /// <summary>
        /// Slot last shown by InfosItem. InfoItemUpdate redraws this index, and it starts at 0
        /// until InfosItem sets it.
        /// </summary>
        private int AusgewähltesItemfürItemInfotext;


    // Skill-Sachen:

        public List<Spells> VerfuegbareSpells = new List<Spells>();
        public Transform spawnPoint;
        /// <summary>
        /// Accumulator for the cooldown reported by the canvas after a cast. WelcherSpell adds to
        /// it and then puts it back to 0.
        /// </summary>
        public float PlusAblinkzeit = 0f;
        public List<GameObject> SpellSlotsUI = new List<GameObject>();
        public List<GameObject> SpellSlotsUISelected = new List<GameObject>();
        public int SelectedSpell = 0;
        /// <summary>
        /// SpellsAblinkzeit holds the remaining cooldown in seconds. SpellsAblinkzeit_Max holds the
        /// full cooldown of the current run and is used only as the divisor for the UI fill. Both,
        /// together with SpellsLevelList and SpellSlotsUI, are aligned by index with
        /// VerfuegbareSpells and must be at least as long as the number of spells ever held at
        /// once.
        /// </summary>
        public List<float> SpellsAblinkzeit = new List<float>();
        public List<float> SpellsAblinkzeit_Max = new List<float>();
        public List<float> SpellsLevelList = new List<float>();
        public Sprite SpellSlotsUIBackground;
        /// <summary>
        /// Serves both as the tick interval of UpdateAbblinkzeit and as the amount subtracted per
        /// tick, so cooldowns fall by one second per real second.
        /// </summary>
        private float RepeatTime = 0.05f;
        /// <summary>
        /// Snapshot of the player's mana, refreshed by UpdateStatsvomSpieler right before each cast
        /// and passed to the spell methods.
        /// </summary>
        private float Mana = 0;

        private Animator anim;
        private bool lookingRight;
        private Vector3 lookingDirection;
        


        /// <summary>
        /// Caches the player, found by the tag Spieler, along with its controllers. Everything that
        /// changes stats goes through these cached references, so an object with that tag must
        /// exist when this component starts.
        /// </summary>
        private void Start()
        {
            gameObject.SetActive(true);
            playercrontroller = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>();
            healthController = GameObject.FindGameObjectWithTag("Spieler").GetComponent<HealthController>();
            Spieler = GameObject.FindGameObjectWithTag("Spieler");
            GoldText.text = "" + GoldCoinIventar;
            // Starts the cooldown countdown for the lifetime of the component. It runs even while
            // no spells are held, because it loops only over SpellsAblinkzeit.
            InvokeRepeating("UpdateAbblinkzeit", 0f, RepeatTime);
            // Sets every maximum to 1 so that the fill ratio remaining / maximum in
            // SpellAbblinkzeitUpdateView never divides by 0 for slots that have not been cast yet.
            for (int i = 0; i < SpellsAblinkzeit_Max.Count; i++)
            {
                SpellsAblinkzeit_Max[i] = 1f;
            }
            
        }
    
        /// <summary>
        /// Places a picked-up world item in the first empty backpack slot, from 0 to 15. The object
        /// itself is stored and only deactivated, so it keeps all of its component state. If every
        /// backpack slot is full, nothing changes and the item stays active in the world.
        /// </summary>
        public void AddItem(GameObject item)
        {
            Debug.Log("Spieler hat ein Item aufgesammelt");
            // The slot icon is copied from the item's SpriteRenderer, so every pickup must have
            // one.
            itemSprite = item.GetComponent<SpriteRenderer>().sprite;

            for (int i = 0; i < storageCount; i++)
            {
                if (itemsinInventory[i] == null)
                {
                    item.SetActive(false);
                    Debug.Log("Slot "+(i+1)+" ist frei");
                    SlotsUi[i].GetComponent<Image>().sprite = itemSprite;
                    var color = SlotsUi[i].GetComponent<Image>().color;
                    color.a = 1;
                    SlotsUi[i].GetComponent<Image>().color = color;
                    itemsinInventory[i] = item;
                    // The loop ends after the first free slot, so one pickup fills only one slot.
                    break;
                }
            }
        }
       

        /// <summary>
        /// Reads keypad presses to use consumables in slots 0 to 5 and the q key to drop the
        /// backpack item under the mouse.
        /// </summary>
        void Update()
        {
            for (int i = 0; i < keypads.Length; i++)
            {
                if (Input.GetKeyDown(keypads[i]))
                {
                    // An empty slot ignores the key. A filled slot must have HeilungObjekte, or
                    // the lookup below throws.
                    if (itemsinInventory[i] != null)
                    {
                        ItemHealthPoints = itemsinInventory[i].GetComponent<HeilungObjekte>().healthPoints;
                        ItemManaPoints = itemsinInventory[i].GetComponent<HeilungObjekte>().manaPoints;
                        ItemAusdauerPoints = itemsinInventory[i].GetComponent<HeilungObjekte>().ausdauerPoints;

                        // An item whose health, mana and stamina values are all 0 counts as not
                        // usable from the keypad and stays in its slot. Any non-zero value,
                        // negative ones included, applies all three amounts and any extra
                        // resistances, then uses up the item.
                        if (ItemHealthPoints != 0 || ItemManaPoints != 0 || ItemAusdauerPoints != 0)
                        {
                            healthController.addHealth(ItemHealthPoints);
                            playercrontroller.addMana(ItemManaPoints);
                            playercrontroller.addAusdauer(ItemAusdauerPoints);
                            for (int j = 0; j < itemsinInventory[i].GetComponent<HeilungObjekte>().zusätzlicheResistenz.Count; j++)
                            {
                                healthController.AddPlayerResistenz(
                                    itemsinInventory[i].GetComponent<HeilungObjekte>().zusätzlicheResistenz[j]);
                            }

                            // The stored object is only dereferenced here, not destroyed, so the
                            // deactivated object remains in the scene.
                            itemsinInventory[i] = null;

                            SlotsUi[i].GetComponent<Image>().sprite = null;
                            tempColor2 = SlotsUi[i].GetComponent<Image>().color;
                            tempColor2.a = 0;
                            SlotsUi[i].GetComponent<Image>().color = tempColor2;
                        }
                    }
                }
            }
            
            // GetKeyDown fires once per press, so holding q drops at most one item per press.
            if (Input.GetKeyDown("q"))
            {
                ItemDrop();
            }
        }


    

    /// <summary>
    /// Moves the item from the slot named by altesItem to the slot named by neuerSlot. The number
    /// embedded in each name is 1-based, so a drag from "Slot3" to "Slot18" becomes source index 2
    /// and target index 17. The move happens only when the source holds an item, the target is
    /// empty, and the target accepts the item's kind. Equipping or unequipping side effects follow
    /// from whether either index is an equipment index.
    /// </summary>
    public void Inventaränderung(GameObject altesItem, GameObject neuerSlot)
    {
        
        Debug.Log(altesItem.name+" >>> "+ neuerSlot.name);
        
        // Only the first run of digits in the name counts. A name without digits gives an empty
        // string, and int.Parse then throws a FormatException, so both objects need a number in
        // their name.
        string tempstringneu = Regex.Match(neuerSlot.name, @"\d+").Value;
        int tempIntneu = int.Parse(tempstringneu);
        
        
        
        string tempstringalt = Regex.Match(altesItem.name, @"\d+").Value;
        int tempIntalt = int.Parse(tempstringalt);
        
        
        Debug.Log("tempIntneu = "+tempIntneu);
        Debug.Log("tempIntalt = "+tempIntalt);
        
        // These local functions capture tempIntneu by reference, and they are only called after it
        // has been converted to 0-based and the item has been moved. So when they run, they read
        // the item now sitting at the target index, which is the item being moved.
        void RüstungAnlegen()
        {
            // A broken item, with durability 0 or less, grants nothing when equipped.
            // RüstungAblegen's ItemAusgerüsted and durability checks are meant to mirror this when
            // it comes off again.
            if (itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().Haltbarkeit > 0)
            {
                healthController.addMaxHealth(
                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheHealth);
                playercrontroller.addmaxMana(itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>()
                    .zusätzlicheMana);
                playercrontroller.addMaxAusdauer(
                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheAusdauer);
                for (int i = 0;
                     i < itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheResistenz.Count;
                     i++)
                {
                    healthController.AddPlayerResistenz(itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>()
                        .zusätzlicheResistenz[i]);
                }
                
                // The item's spells are appended at the end of the spell list. The returned start
                // index is stored on the item so RemoveSpells can later cut exactly that range
                // out.
                int tempforSpells =  AddSpells(itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpells, itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellAblinkzeit, itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellAblinkzeit_Max, itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellLevel);
                itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().setStartPositionInSpellList(tempforSpells);
            }
        }

        // Reverses RüstungAnlegen for an item whose bonuses were applied. Max health and mana are
        // left alone once the item broke, since HaltbarkeitVerringern took them then. The player
        // sprite object passed in is destroyed in every case.
        void RüstungAblegen(GameObject Rüstungsteil)
        {
            if (itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemAusgerüsted)
            {
                if (itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().Haltbarkeit > 0)
                {
                    healthController.addMaxHealth(
                        -itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheHealth);
                    playercrontroller.addmaxMana(-itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>()
                        .zusätzlicheMana);
                }
                playercrontroller.addMaxAusdauer(
                    -itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheAusdauer);
                for (int i = 0;
                     i < itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheResistenz.Count;
                     i++)
                {
                    healthController.RemovePlayerResistenz(itemsinInventory[tempIntneu]
                        .GetComponent<HeilungObjekte>().zusätzlicheResistenz[i]);
                }

                // Passing the item's own HeilungObjekte and a null weapon makes RemoveSpells hand
                // the removed cooldowns back to this item, so they continue from where they
                // stopped when it is equipped again.
                RemoveSpells(itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().startPositionInSpellListVomInventorySystem, 
                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpells.Count, null, 
                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>());

                
            }
            Destroy(Rüstungsteil);
        }
        
        
        
        
        
        
        // Converts both parsed slot numbers to list indices. The local functions above already see
        // these decremented values when they are called.
        tempIntneu = tempIntneu - 1;
        tempIntalt = tempIntalt - 1;
           
        string objektArt;
        // No item at the source means nothing to move, and the method ends silently.
        if (itemsinInventory[tempIntalt] != null)
        {
            objektArt = itemsinInventory[tempIntalt].GetComponent<HeilungObjekte>().objektArt.ToString();
        

            // Moves onto an occupied slot are ignored. There is no swap, so the player has to
            // empty the target first.
            if (itemsinInventory[tempIntneu] == null)
            {
                // Backpack targets below 16 and any target above 36 accept every kind. Otherwise
                // only the listed kind and index pairs pass. For example, a "helm" may enter 17
                // only, and a "ring" may enter 33 or 35. The kind is compared by the text of
                // objektArt, so the exact spelling and case matter.
                if (tempIntneu < storageCount || tempIntneu > 36 || 
                    (objektArt == "stiefel" && tempIntneu == 34) ||
                    (objektArt == "helm" && tempIntneu == 17) ||
                    (objektArt == "back" && tempIntneu == 21) ||
                    (objektArt == "gürtel" && tempIntneu == 27) ||
                    (objektArt == "handschuh" && tempIntneu == 30) ||
                    (objektArt == "handschuh" && tempIntneu == 32) ||
                    (objektArt == "torso" && tempIntneu == 23) ||
                    (objektArt == "amulet" && tempIntneu == 19) ||
                    (objektArt == "ring" && tempIntneu == 33) ||
                    (objektArt == "ring" && tempIntneu == 35) ||
                    (objektArt == "weaponN" && tempIntneu == 25) ||
                    (objektArt == "weaponF" && tempIntneu == 25) ||
                    (objektArt == "staff" && tempIntneu == 25) ||
                    (objektArt == "wand" && tempIntneu == 25) ||
                    (objektArt == "rod" && tempIntneu == 25) ||
                    (objektArt == "schild" && tempIntneu == 29) ||
                    (objektArt == "hose" && tempIntneu == 31))
                {
                    Debug.Log("meowsdasdasdsada----------------");


                    // This chain picks the equipment index Rüstungsindex and its current armour
                    // object Rüstungsbild for the item's kind. It checks the target first, then the
                    // source, and the first match jumps to skip. If no branch matches, as in a move
                    // between two backpack slots, both keep whatever the previous call left in them.
                    if (objektArt == "stiefel")
                    {
                        if(tempIntneu == 34 || tempIntalt == 34)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[34];
                            Rüstungsindex = 34;
                            goto skip;
                        }
                    }

                    if (objektArt == "helm")
                    {
                        if (tempIntneu == 17 || tempIntalt == 17)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[17];
                            Rüstungsindex = 17;
                            goto skip;
                        }
                    }

                    if (objektArt == "back")
                    {
                        if (tempIntneu == 21 || tempIntalt == 21)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[21];
                            Rüstungsindex = 21;
                            goto skip;
                        }
                    }

                    if (objektArt == "gürtel")
                    {
                        if (tempIntneu == 27 || tempIntalt == 27)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[27];
                            Rüstungsindex = 27;
                            goto skip;
                        }
                    }

                    if (objektArt == "handschuh")
                    {
                        if (tempIntneu == 30 || tempIntalt == 30)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[30];
                            Rüstungsindex = 30;
                            goto skip;
                        }
                    }

                    if (objektArt == "handschuh")
                    {
                        if (tempIntneu == 32 || tempIntalt == 32)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[32];
                            Rüstungsindex = 32;
                            goto skip;
                        }
                    }

                    if (objektArt == "torso")
                    {
                        if (tempIntneu == 23 || tempIntalt == 23)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[23];
                            Rüstungsindex = 23;
                            goto skip;
                        }
                    }

                    if (objektArt == "amulet")
                    {
                        if (tempIntneu == 19 || tempIntalt == 19)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[19];
                            Rüstungsindex = 19;
                            goto skip;
                        }
                    }

                    if (objektArt == "ring")
                    {
                        if (tempIntneu == 33 || tempIntalt == 33)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[33];
                            Rüstungsindex = 33;
                            goto skip;
                        }
                    }

                    if (objektArt == "ring")
                    {
                        if (tempIntneu == 35 || tempIntalt == 35)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[35];
                            Rüstungsindex = 35;
                            goto skip;
                        }
                    }

                    if (objektArt == "weaponN")
                    {
                        if (tempIntneu == 25 || tempIntalt == 25)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[25];
                            Rüstungsindex = 25;
                            goto skip;
                        }
                    }

                    if (objektArt == "weaponF")
                    {
                        if (tempIntneu == 25 || tempIntalt == 25)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[25];
                            Rüstungsindex = 25;
                            goto skip;
                        }
                    }

                    if (objektArt == "staff")
                    {
                        if (tempIntneu == 25 || tempIntalt == 25)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[25];
                            Rüstungsindex = 25;
                            goto skip;
                        }
                    }

                    if (objektArt == "wand")
                    {
                        if (tempIntneu == 25 || tempIntalt == 25)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[25];
                            Rüstungsindex = 25;
                            goto skip;
                        }
                    }

                    if (objektArt == "rod")
                    {
                        if (tempIntneu == 25 || tempIntalt == 25)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[25];
                            Rüstungsindex = 25;
                            goto skip;
                        }
                    }

                    if (objektArt == "schild")
                    {
                        if (tempIntneu == 29 || tempIntalt == 29)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[29];
                            Rüstungsindex = 29;
                            goto skip;
                        }
                    }

                    if (objektArt == "hose")
                    {
                        if (tempIntneu == 31 || tempIntalt == 31)
                        {
                            Rüstungsbild = ArmorInventoryPrefabs[31];
                            Rüstungsindex = 31;
                        }
                    }

                    // From here on, the source entry is cleared and the target entry holds the
                    // item, so code below that needs the moved item has to read it at tempIntneu.
                    skip:

                    itemsinInventory[tempIntneu] = itemsinInventory[tempIntalt];
                    itemsinInventory[tempIntalt] = null;


                    // The new slot takes its icon from the dragged UI object's Image rather than
                    // from the item's SpriteRenderer.
                    SlotsUi[tempIntneu].GetComponent<Image>().sprite = altesItem.GetComponent<Image>().sprite;
                    var color = SlotsUi[tempIntneu].GetComponent<Image>().color;
                    color.a = 1;
                    SlotsUi[tempIntneu].GetComponent<Image>().color = color;

                    // Clearing the old slot uses the same empty look as the rest of the class: a
                    // null sprite with alpha 0.
                    SlotsUi[tempIntalt].GetComponent<Image>().sprite = null;
                    tempColor2 = SlotsUi[tempIntalt].GetComponent<Image>().color;
                    tempColor2.a = 0;
                    SlotsUi[tempIntalt].GetComponent<Image>().color = tempColor2;


                    //Waffenänderung:
                    if (tempIntneu == 25)
                    {
                        // A weapon arriving at index 25 is passed to the player controller.
                        GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>()
                            .Waffeändern(itemsinInventory[tempIntneu]);
                    }
                    else if (tempIntalt == 25)
                    {
                        // When the weapon leaves index 25, the source entry has already been set
                        // to null above, so the controller receives null here.
                        GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>()
                            .Waffeändern(itemsinInventory[tempIntalt]);
                    }


                    // Leaving an equipment index from 16 to 34, other than the weapon index,
                    // unequips the item. RüstungAblegen removes its bonuses and spells and
                    // destroys the stored player sprite, and that index's entry is then cleared.
                    if (tempIntalt > 15 && tempIntalt < 35 && tempIntalt != 25)
                    {
                        RüstungAblegen(ArmorInventoryPrefabs[tempIntalt]);
                        ArmorInventoryPrefabs[tempIntalt] = null;
                        Destroy(Rüstungsbild);
                    }


                    // Entering an equipment index spawns the item's BildFürSpieler as a child of
                    // the player at the player's position. The spawned object is stored under the
                    // item's index so it can be found and destroyed when the item leaves. After
                    // that, the item's bonuses and spells are applied.
                    if (tempIntneu > 15 && tempIntneu < 35 && tempIntneu != 25)
                    {
                        Debug.Log("Der Slot ist ein ArmorSlot");
                        Rüstungsbild = itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().BildFürSpieler;
                        Rüstungsbild = Instantiate(Rüstungsbild, Spieler.transform.position, Quaternion.identity);
                        Rüstungsbild.transform.SetParent(Spieler.transform);
                        ArmorInventoryPrefabs[tempIntneu] = Rüstungsbild;
                        // Bonuses are applied after the sprite is spawned. A broken item still
                        // gets its sprite but no bonuses or spells.
                        RüstungAnlegen();
                    }
                }
            }
        }
    }
                
        /// <summary>
        /// Every occupied equipment index from 16 to 34 loses the same amount, except the weapon at
        /// 25. When an item's durability falls to 0 or less, its max health and max mana bonus is
        /// subtracted, once.
        /// </summary>
        public void HaltbarkeitVerringern(float damage)
        {
            // Runs over indices 16 to 34 of the equipment range. For example, durability 5 hit for
            // 8 becomes -3; since -3 + 8 = 5 was above 0, the bonus is removed. The next hit to
            // -11 finds -11 + 8 = -3, which is not above 0, so nothing is removed twice.
            for (int i = storageCount; i < 35; i++)
            {
                if (itemsinInventory[i] != null && i != 25)
                {
                    Debug.Log("Haltbarkeit wurde abgezogen");
                    itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit -= damage;
                    print(itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit);
                    // The second test rebuilds the value before this hit to detect the crossing
                    // from above 0 to 0 or below, so the penalty fires only on the hit that breaks
                    // the item.
                    if (itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit <= 0 && itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit + damage > 0)
                    {
                        healthController.addMaxHealth(
                            -itemsinInventory[i].GetComponent<HeilungObjekte>().zusätzlicheHealth);
                        playercrontroller.addmaxMana(-itemsinInventory[i].GetComponent<HeilungObjekte>()
                            .zusätzlicheMana);
                    }
                }
            }
        }


        /// <summary>
        /// Adds durability to one index. When a broken item comes back above 0, the item's max health
        /// and max mana bonus is added again. The weapon index 25 is excluded.
        /// </summary>
        public void HaltbarkeitVergrössern(float reperatur, int i)
        {

            // Any index outside the list throws, and an empty index or the weapon index does
            // nothing. Unlike HaltbarkeitVerringern, this method can be called for a backpack
            // index too.
            if (itemsinInventory[i] != null && i != 25)
            {
                Debug.Log("Haltbarkeit wurde abgezogen");
                itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit += reperatur;
                print(itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit);
                // This is the mirror of the break check. For example, -3 repaired by 10 becomes 7,
                // and since 7 - 10 = -3 was 0 or below, the bonus comes back. A second repair from
                // 7 adds nothing.
                if (itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit > 0 && itemsinInventory[i].GetComponent<HeilungObjekte>().Haltbarkeit - reperatur <= 0)
                {
                    healthController.addMaxHealth(itemsinInventory[i].GetComponent<HeilungObjekte>().zusätzlicheHealth);
                    playercrontroller.addmaxMana(itemsinInventory[i].GetComponent<HeilungObjekte>().zusätzlicheMana);
                }
            }
        }

        public void HaltbarkeitVerringernFürWaffeHaupthand(float damage)
        {
            // Only the durability of the weapon at 25 changes here. Stat bonuses are not touched,
            // and the value may go below 0.
            if (itemsinInventory[25] != null)
            {
                Debug.Log("Haltbarkeit wurde abgezogen");
                itemsinInventory[25].GetComponent<HeilungObjekte>().Haltbarkeit -= damage;
            }
        }

        public void InfosItem()
        {
            // A zero-length ray at the mouse position returns the collider under that point.
            // Input.mousePosition is in screen pixels, so this only finds slots whose colliders
            // sit in that same coordinate space.
            RaycastHit2D hit =
                Physics2D.Raycast(Input.mousePosition, Vector2.zero);
            if (hit.collider != null && hit.collider.gameObject.CompareTag("slot"))
            {
                string tempstringneu = Regex.Match(hit.collider.gameObject.name, @"\d+")
                    .Value;
                // Slot objects carry the 1-based slot number in their name, as in
                // Inventaränderung. For example, "Slot5" resolves to index 4.
                x = int.Parse(tempstringneu);
                x = x - 1;
                if (itemsinInventory[x] != null)
                {
                    showItemInfo(x);
                    AusgewähltesItemfürItemInfotext = x;
                }
            }
        }

        /// <summary>
        /// Returns the 0-based slot index under the mouse, or -1 when nothing is hit or the hit
        /// object is not tagged slot. It also overwrites the shared field x.
        /// </summary>
        public int getSlotInInventorySystem()
        {
            RaycastHit2D hit =
                Physics2D.Raycast(Input.mousePosition, Vector2.zero);
            if (hit.collider != null)
            {
                if (hit.collider.gameObject.CompareTag("slot"))
                {
                    string tempstringneu = Regex
                        .Match(hit.collider.gameObject.name, @"\d+").Value;
                    x = int.Parse(tempstringneu);
                    x = x - 1;
                    return x;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        
        public void InfoItemUpdate()
        {
            // Redraws the slot last picked by InfosItem. If that slot has since emptied, the info
            // panel keeps its old content.
            int x = AusgewähltesItemfürItemInfotext;
            if (itemsinInventory[x] != null)
            {
                showItemInfo(x);
            }
        }
        
        public void showItemInfo(int itemIndex)
        {
            // The info icon is taken from the slot's UI image, so it matches whatever that slot is
            // currently showing.
            BildItem.sprite = SlotsUi[itemIndex].GetComponent<Image>().sprite;
            ItemInfoText.GetComponent<TextMeshProUGUI>().text = "Name: " + itemsinInventory[itemIndex].GetComponent<HeilungObjekte>().ItemName + 
                "\nItemlevel: " + itemsinInventory[itemIndex].GetComponent<HeilungObjekte>().ItemLevel + "\n" + 
                itemsinInventory[itemIndex].GetComponent<HeilungObjekte>().ItemInfo;
        }



        private void ItemDrop()
        {
            // Same mouse lookup as InfosItem, but the slot number here comes from the name of the
            // slot's first child rather than from the slot itself.
            RaycastHit2D hit =
                Physics2D.Raycast(Input.mousePosition, Vector2.zero);
            if (hit.collider != null && hit.collider.gameObject.CompareTag("slot"))
            {
                Debug.Log("hit für ItemDrop = " + hit.collider.gameObject.name);

                if (hit.collider.gameObject.transform.GetChild(0).gameObject)
                {
                    var temp = hit.collider.gameObject.transform.GetChild(0).gameObject;
                    string tempstringneu = Regex.Match(temp.name, @"\d+").Value;
                    int tempIntneu = int.Parse(tempstringneu);
                    // Converts the 1-based number in the child's name to a list index, the same
                    // way the other slot lookups do.
                    tempIntneu = tempIntneu - 1;
                    // The empty catch swallows any exception in this block. For example, when the
                    // slot is empty, reading .gameObject on the null entry throws and the drop
                    // simply does nothing.
                    try
                    {
                        // Only backpack indices below 16 can be dropped with q. Worn equipment has
                        // to be moved into the backpack first.
                        if (tempIntneu < storageCount && itemsinInventory[tempIntneu].gameObject &&
                            itemsinInventory[tempIntneu].gameObject != null)
                        {
                            // A copy of the stored item is spawned 1.1 units to the left of the
                            // player and activated, so it appears in the world and can be picked
                            // up again.
                            GameObject items = Instantiate(itemsinInventory[tempIntneu].gameObject,
                                Spieler.transform.position - new Vector3(1.10f, 0f, 0f), Quaternion.identity);
                            items.SetActive(true);
                            // Only the reference is cleared. The inactive object that was stored
                            // is not destroyed by this method.
                            itemsinInventory[tempIntneu] = null;


                            tempColor2 = SlotsUi[tempIntneu].GetComponent<Image>().color;
                            tempColor2.a = 0;
                            SlotsUi[tempIntneu].GetComponent<Image>().color = tempColor2;
                            SlotsUi[tempIntneu].GetComponent<Image>().sprite = null;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        public void SpellAbblinkzeitUpdateView()
        {
            
            for (int i = 0; i < SpellsAblinkzeit.Count; i++)
            {
                // Child 1 of each spell slot is the cooldown overlay. For example, 0.75 s left of
                // a 3 s cooldown gives a fill of 0.25, which reaches 0 when the spell is ready.
                SpellSlotsUI[i].transform.GetChild(1).gameObject.GetComponent<Image>().fillAmount = SpellsAblinkzeit[i] / SpellsAblinkzeit_Max[i];
            }
        }
        public void erhalteGold(float Golderhalten)
        {
            // Negative amounts subtract, since the value is simply added.
            // InitInventoryFromSaveGame also uses this, so loading a save adds to the current gold
            // rather than replacing it.
            GoldCoinIventar += Golderhalten;
            GoldText.text = "" + GoldCoinIventar;
        }
        public void displaySpellIconUISelected(int selected)
        {
            
            // Exactly one border gets the selected sprite. A value outside 0 to Count - 1 leaves
            // every border normal.
            for(int i = 0; i < SpellSlotsUI.Count; i++)
            {
                if (selected == i)
                {
                    SpellSlotsUISelected[i].GetComponent<Image>().sprite = SpellSlotUISelectedSprite;
                    
                } else
                {
                    SpellSlotsUISelected[i].GetComponent<Image>().sprite = SpellSlotUIBorderNormalSprite;
                }
            }
        }
        private void UpdateAbblinkzeit()
        {
            for (int i = 0; i < SpellsAblinkzeit.Count; i++)
            {
                // Called every RepeatTime seconds through InvokeRepeating. For example, 0.12
                // becomes 0.07, then 0.02, then -0.03, which the next loop clamps to 0.
                SpellsAblinkzeit[i] = SpellsAblinkzeit[i] - RepeatTime;
            }

            for (int i = 0;i<SpellsAblinkzeit.Count;i++)
            {
                // Clamping keeps "ready" at exactly 0, which WelcherSpell's <= 0 test and the UI
                // fill both rely on.
                SpellsAblinkzeit[i] = Mathf.Max(SpellsAblinkzeit[i], 0);
            }
            SpellAbblinkzeitUpdateView();
        }


        public int AddSpells(List<Spells> neueSpells, List<float> spellsAblinkzeit, List<float> spellsAblinkzeitMax, List<float> spellsLevel)
        {
            // The start index is the current count before anything is appended. For example, with
            // 2 spells held, an item bringing 3 gets indices 2 to 4, and 2 is returned.
            int tempforGetPositionInList = VerfuegbareSpells.Count;
            for (int i = 0;  i < neueSpells.Count; i++)
            {
                
                VerfuegbareSpells.Add(neueSpells[i]);
                // These parallel lists are written by index, not added to. They must already have
                // an entry at VerfuegbareSpells.Count - 1, or the indexer throws. The item's own
                // lists must be at least as long as neueSpells.
                SpellsAblinkzeit[VerfuegbareSpells.Count - 1] = spellsAblinkzeit[i];
                SpellsAblinkzeit_Max[VerfuegbareSpells.Count - 1] = spellsAblinkzeitMax[i];

                
                SpellsLevelList[VerfuegbareSpells.Count - 1] = spellsLevel[i];

                // The icon is resolved from the spell value by the Spellsprefabslist on the object
                // tagged canvas.
                SpellSlotsUI[VerfuegbareSpells.Count - 1].GetComponent<Image>().sprite = GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().GetPassendesSpellIcon(neueSpells[i]);
                
            }

            // The caller stores this index on the item. RemoveSpells relies on it, and it shifts
            // later items' indices down when an earlier range is removed.
            return tempforGetPositionInList;
        }

        /// <summary>
        /// Removes anzahl spells starting at startPosition. The cooldowns of those indices are
        /// copied into new lists and handed back to the weapon or item, so a cooldown still running
        /// survives taking the item off. The spells behind them move up with their cooldowns,
        /// levels, icons and the start positions of the worn items and weapon, and the freed
        /// indices at the end are reset to ready, with a maximum of 1 so the fill stays defined.
        /// </summary>
        public void RemoveSpells(int startPosition, int anzahl, WaffenStats waffenSt, HeilungObjekte ItemSt)
        {
            // RemoveRange shortens VerfuegbareSpells first. The shift loop below is therefore
            // bounded by the new count, while the parallel lists keep their length.
            VerfuegbareSpells.RemoveRange(startPosition, anzahl);
            int endwert = startPosition;
            List<float> SpellAblinkzeitTempList = new List<float>();
            List<float> SpellAblinkzeitMaxTempList = new List<float>();
            // For example, with 5 spells and a removal of 2 starting at 1, indices 1 and 2 are
            // saved into the temporary lists and then reset to ready with a maximum of 1.
            for (; startPosition< (endwert + anzahl); startPosition++){
                SpellSlotsUI[startPosition].GetComponent<Image>().sprite = SpellSlotsUIBackground;
                SpellSlotsUI[startPosition].transform.GetChild(1).gameObject.GetComponent<Image>().fillAmount = 0f;
                 SpellAblinkzeitTempList.Add(SpellsAblinkzeit[startPosition]);
                 SpellAblinkzeitMaxTempList.Add(SpellsAblinkzeit_Max[startPosition]);
                SpellsAblinkzeit[startPosition] = 0;
                SpellsAblinkzeit_Max[startPosition] = 1;
            }
            // Continuing that example, the new count is 3, so i runs over 1 and 2. It copies
            // entries 3 and 4 down into them and resets 3 and 4. SpellsLevelList entries at the
            // freed tail are left as they were.
            for (int i = endwert; i < VerfuegbareSpells.Count; i++)
            {
                SpellsAblinkzeit[i] = SpellsAblinkzeit[i + anzahl];
                SpellsAblinkzeit_Max[i] = SpellsAblinkzeit_Max[i + anzahl];
                SpellsLevelList[i] = SpellsLevelList[i + anzahl];
                SpellSlotsUI[i].GetComponent<Image>().sprite = SpellSlotsUI[i + anzahl].GetComponent<Image>().sprite;
                SpellsAblinkzeit[i + anzahl] = 0;
                SpellsAblinkzeit_Max[i + anzahl] = 1;
                SpellSlotsUI[i + anzahl].GetComponent<Image>().sprite = SpellSlotsUIBackground;
            }
            // Only items from storageCount upward can own spells in the list. Any start index
            // above the removed range moves down by anzahl so that it still points at the same
            // spells.
            for (int i = storageCount; i < itemsinInventory.Count; i++)
            {
                if (itemsinInventory[i] != null && itemsinInventory[i].GetComponent<HeilungObjekte>().startPositionInSpellListVomInventorySystem > endwert)
                {
                    itemsinInventory[i].GetComponent<HeilungObjekte>().startPositionInSpellListVomInventorySystem -= anzahl;
                }
                if (itemsinInventory[i] != null && itemsinInventory[i].GetComponent<WaffenStats>() != null && itemsinInventory[i].GetComponent<WaffenStats>().startPositionInSpellListVomInventorySystem > endwert)
                {
                    itemsinInventory[i].GetComponent<WaffenStats>().startPositionInSpellListVomInventorySystem -= anzahl;
                }
            }
            // The cooldowns cut out above are handed to at most one owner, either the weapon or
            // the item. When both are null, they are discarded.
            if (waffenSt!= null)
            {
                waffenSt.setWaffenAbblinkzeiten(SpellAblinkzeitTempList, SpellAblinkzeitMaxTempList);
            } else if (ItemSt != null)
            {
                ItemSt.setItemAbblinkzeit(SpellAblinkzeitTempList, SpellAblinkzeitMaxTempList);
            }
        }




        // SpellActionsMethoden
        private void UpdateStatsvomSpieler()
        {
            // Reads facing direction and mana from the player each time, because the spells below
            // need the current values rather than ones cached at start.
            lookingRight = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().lookingRight;
            lookingDirection = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().lookingDirection;
            Mana = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Mana;
        }
        /// <summary>
        /// doSpellSelected passes SelectedSpell, and doSpell passes num - 1. Both refresh the
        /// player's facing and mana first, because the spells use them.
        /// </summary>
        public void doSpellSelected()
        {

            UpdateStatsvomSpieler();
            WelcherSpell(SelectedSpell);
        }
        public void doSpell(int num)
        {
            UpdateStatsvomSpieler();
            // num is 1-based, so doSpell(1) casts the spell at index 0.
            WelcherSpell(num -1);
        }
        /// <summary>
        /// SpellSlot is an index into the spell lists. A slot that holds no spell does nothing. The
        /// name stays empty while the spell is on cooldown, so none of the branches below fire.
        /// </summary>
        private void WelcherSpell(int SpellSlot)
        {
            if (SpellSlot >= VerfuegbareSpells.Count)
            {
                return;
            }
            // The animator is fetched from the player controller on every cast and passed to the
            // spells that need it.
            anim = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().anim;


            
            string tempNameVonSpell = "";
            // A spell still on cooldown leaves the name empty. This is the only check that blocks
            // a cast before the dispatch below.
            if (SpellsAblinkzeit[SpellSlot] <= 0)
            {

                // Dispatch goes by the text of the spell value, so each name below must match that
                // text exactly, including case.
                tempNameVonSpell = VerfuegbareSpells[SpellSlot].ToString();
            } //else Abbruch.

            // This inventory object is registered with the canvas as the current caster before any
            // spell method runs. It is registered even when no branch matches.
            GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().ausführendeWaffe2Zuweisen(gameObject); 
            // The branches are independent if statements, but at most one can match, because the
            // names are all different.
            if (tempNameVonSpell == "Schwing")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_Schwung(Mana, SpellsLevelList[SpellSlot], gameObject);
                Debug.Log("Spell Schwung ausführen");
            }
            if (tempNameVonSpell == "Fireball")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_Fireball(Mana, SpellsLevelList[SpellSlot], gameObject, spawnPoint, lookingRight, anim, lookingDirection);
                Debug.Log("Spell Fireball ausführen");
            }
            if (tempNameVonSpell == "Heilung")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_Heilung(Mana, SpellsLevelList[SpellSlot]);
                Debug.Log("Spell Heilung ausführen");
            }
            if (tempNameVonSpell == "IceSpike")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_IceSpike(Mana, SpellsLevelList[SpellSlot], lookingRight);
                Debug.Log("Spell IceSpike ausführen");
            }
            if (tempNameVonSpell == "IceSpikeBurst3")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_IceSpikeBurst3(Mana, SpellsLevelList[SpellSlot], lookingRight);
                Debug.Log("Spell IceSpikeBurst3 ausführen");
            }
            if (tempNameVonSpell == "IceSpikeBurst360")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_IceSpikeBurst360();
                Debug.Log("Spell IceSpikeBurst360");
            }
            if (tempNameVonSpell == "magicArrowsMagenta1")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_magicArrowsMagenta1(Mana, SpellsLevelList[SpellSlot], lookingRight);
                Debug.Log("Spell magicArrowsMagenta1");
            }
            if (tempNameVonSpell == "magicFlightBall")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_magicFlightBall(Mana, SpellsLevelList[SpellSlot], spawnPoint, anim);
                Debug.Log("Spell magicFlightBall");
            }
            if (tempNameVonSpell == "magicRune")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_magicRune(Mana, SpellsLevelList[SpellSlot], anim);
                Debug.Log("Spell magicRune");
            }
            if (tempNameVonSpell == "fireExplosion")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_fireExplosion(Mana, SpellsLevelList[SpellSlot], anim);
                Debug.Log("Spell fireExplosion");
            }
            if (tempNameVonSpell == "flash")
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().Spell_flash(Mana, SpellsLevelList[SpellSlot]);
                Debug.Log("Spell flash");
            }

            // The canvas reports the cooldown of the spell just cast. That is added to
            // PlusAblinkzeit, which was left at 0 by the previous call. The cooldown and its
            // maximum are set only if the spell was ready, so a blocked attempt does not extend a
            // running cooldown.
            PlusAblinkzeit +=GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>().getPlusAblinkzeit();
            // For example, a ready spell whose canvas cooldown is 2 gets a remaining time of 2 and
            // a maximum of 2. Its fill then starts at 1 and drains over two seconds.
            if (SpellsAblinkzeit[SpellSlot] <= 0)
            {
                SpellsAblinkzeit[SpellSlot] +=PlusAblinkzeit;
                SpellsAblinkzeit_Max[SpellSlot] = PlusAblinkzeit;
            }
            PlusAblinkzeit = 0f;
        }
        /// <summary>
        /// Steps the selection by +1 or -1 and wraps around the spell slots. For example, with 6
        /// slots, stepping +1 from 5 goes to 0 and stepping -1 from 0 goes to 5. The highlight is
        /// drawn at SelectedSpell.
        /// </summary>
        public void changeSelectedSpell(int i)
        {
            // The slot count is read from the InventorySystem on the object tagged canvas, not
            // necessarily from this instance. Wrapping is applied only for steps of exactly +1 or
            // -1, and other values are stored unchecked.
            SelectedSpell = SelectedSpell + i;
            if (i == 1 )
            {
                if (SelectedSpell >= GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().SpellSlotsUI.Count)
                {
                    SelectedSpell = 0;
                }
            } else if (i ==-1)
            {
                if (SelectedSpell <= -1)
                {
                    SelectedSpell = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().SpellSlotsUI.Count - 1;
                }
            }
            // The highlight is drawn on that canvas instance as well.
            GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().displaySpellIconUISelected(SelectedSpell);
        }
        /// <summary>
        /// Rebuilds slots from a save. The saved index is used directly as the slot index, and the
        /// saved prefab name is looked up among the spawnable items listed by the TestScript on the
        /// object tagged MapGen. Each match is instantiated as a fresh copy with its saved level,
        /// durability and spells. Equipment is then applied the same way Inventaränderung does it,
        /// but inline, because RüstungAnlegen is local to that method.
        /// </summary>
        public void InitInventoryFromSaveGame(PlayerStatsInventorySystem PSIS)
        {
            erhalteGold(PSIS.GoldCoins);

            
            for (int i = 0; i < PSIS.itemsinInventory.Count; i++)
            {
                int tempIntneu = i;
                // -1 never matches an equipment index, so the kind chain below reacts only to the
                // target index.
                int tempIntalt = -1;
                string objektArt;




                // The spawn list is fetched again for every saved slot. A saved name without a
                // match leaves that slot untouched.
                List<ItemChanceDungeon> tempGegenstaendeSpawnListe = GameObject.FindGameObjectWithTag("MapGen").GetComponent<TestScript>().ItemChanceDungeonToSpawn;
                GameObject temp = null;
                for (int j = 0; j < tempGegenstaendeSpawnListe.Count; j++)
                {
                    // Matching goes by prefab name, and when several entries share a name, the
                    // last one wins.
                    if (tempGegenstaendeSpawnListe[j].ItemChancePrefab.name == PSIS.itemsinInventoryGameobject[tempIntneu])
                    {
                        temp = tempGegenstaendeSpawnListe[j].ItemChancePrefab;
                    }
                }

                if (temp != null)
                {


                    objektArt = temp.GetComponent<HeilungObjekte>().objektArt.ToString();


                    // Same acceptance rule as in Inventaränderung. A saved item whose kind does
                    // not fit its saved equipment index is skipped.
                    if (tempIntneu < storageCount || tempIntneu > 36 ||
                        (objektArt == "stiefel" && tempIntneu == 34) ||
                        (objektArt == "helm" && tempIntneu == 17) ||
                        (objektArt == "back" && tempIntneu == 21) ||
                        (objektArt == "gürtel" && tempIntneu == 27) ||
                        (objektArt == "handschuh" && tempIntneu == 30) ||
                        (objektArt == "handschuh" && tempIntneu == 32) ||
                        (objektArt == "torso" && tempIntneu == 23) ||
                        (objektArt == "amulet" && tempIntneu == 19) ||
                        (objektArt == "ring" && tempIntneu == 33) ||
                        (objektArt == "ring" && tempIntneu == 35) ||
                        (objektArt == "weaponN" && tempIntneu == 25) ||
                        (objektArt == "weaponF" && tempIntneu == 25) ||
                        (objektArt == "staff" && tempIntneu == 25) ||
                        (objektArt == "wand" && tempIntneu == 25) ||
                        (objektArt == "rod" && tempIntneu == 25) ||
                        (objektArt == "schild" && tempIntneu == 29) ||
                        (objektArt == "hose" && tempIntneu == 31))
                    {
                        Debug.Log("meowsdasdasdsada----------------");


                        if (objektArt == "stiefel")
                        {
                            if (tempIntneu == 34 || tempIntalt == 34)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[34];
                                Rüstungsindex = 34;
                                goto skip;
                            }
                        }

                        if (objektArt == "helm")
                        {
                            if (tempIntneu == 17 || tempIntalt == 17)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[17];
                                Rüstungsindex = 17;
                                goto skip;
                            }
                        }

                        if (objektArt == "back")
                        {
                            if (tempIntneu == 21 || tempIntalt == 21)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[21];
                                Rüstungsindex = 21;
                                goto skip;
                            }
                        }

                        if (objektArt == "gürtel")
                        {
                            if (tempIntneu == 27 || tempIntalt == 27)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[27];
                                Rüstungsindex = 27;
                                goto skip;
                            }
                        }

                        if (objektArt == "handschuh")
                        {
                            if (tempIntneu == 30 || tempIntalt == 30)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[30];
                                Rüstungsindex = 30;
                                goto skip;
                            }
                        }

                        if (objektArt == "handschuh")
                        {
                            if (tempIntneu == 32 || tempIntalt == 32)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[32];
                                Rüstungsindex = 32;
                                goto skip;
                            }
                        }

                        if (objektArt == "torso")
                        {
                            if (tempIntneu == 23 || tempIntalt == 23)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[23];
                                Rüstungsindex = 23;
                                goto skip;
                            }
                        }

                        if (objektArt == "amulet")
                        {
                            if (tempIntneu == 19 || tempIntalt == 19)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[19];
                                Rüstungsindex = 19;
                                goto skip;
                            }
                        }

                        if (objektArt == "ring")
                        {
                            if (tempIntneu == 33 || tempIntalt == 33)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[33];
                                Rüstungsindex = 33;
                                goto skip;
                            }
                        }

                        if (objektArt == "ring")
                        {
                            if (tempIntneu == 35 || tempIntalt == 35)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[35];
                                Rüstungsindex = 35;
                                goto skip;
                            }
                        }

                        if (objektArt == "weaponN")
                        {
                            if (tempIntneu == 25 || tempIntalt == 25)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[25];
                                Rüstungsindex = 25;
                                goto skip;
                            }
                        }

                        if (objektArt == "weaponF")
                        {
                            if (tempIntneu == 25 || tempIntalt == 25)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[25];
                                Rüstungsindex = 25;
                                goto skip;
                            }
                        }

                        if (objektArt == "staff")
                        {
                            if (tempIntneu == 25 || tempIntalt == 25)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[25];
                                Rüstungsindex = 25;
                                goto skip;
                            }
                        }

                        if (objektArt == "wand")
                        {
                            if (tempIntneu == 25 || tempIntalt == 25)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[25];
                                Rüstungsindex = 25;
                                goto skip;
                            }
                        }

                        if (objektArt == "rod")
                        {
                            if (tempIntneu == 25 || tempIntalt == 25)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[25];
                                Rüstungsindex = 25;
                                goto skip;
                            }
                        }

                        if (objektArt == "schild")
                        {
                            if (tempIntneu == 29 || tempIntalt == 29)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[29];
                                Rüstungsindex = 29;
                                goto skip;
                            }
                        }

                        if (objektArt == "hose")
                        {
                            if (tempIntneu == 31 || tempIntalt == 31)
                            {
                                Rüstungsbild = ArmorInventoryPrefabs[31];
                                Rüstungsindex = 31;
                            }
                        }

                        // Unlike in Inventaränderung, the slot is not checked for being empty, so
                        // an existing entry at this index is replaced by the loaded copy.
                        skip:

                        itemsinInventory[tempIntneu] = Instantiate(temp);
                        // The loaded copy is kept inactive, like a picked-up item, so it exists
                        // only as inventory data until it is dropped.
                        itemsinInventory[tempIntneu].SetActive(false);
                        // One ready cooldown entry, 0 with a maximum of 1, is added per spell, so
                        // AddSpells finds matching cooldown lists when the item is equipped below.
                        for (int j = 0; j < itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpells.Count; j++)
                        {
                            itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellAblinkzeit.Add(0);
                            itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellAblinkzeit_Max.Add(1);
                        }

                        // Only the first saved entry of each list is read, so each saved slot is
                        // expected to hold exactly one HeilungObjekte record, plus one WaffenStats
                        // record for weapons.
                        itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemLevel = PSIS.itemsinInventory[tempIntneu].heilungsObjekteToSave[0].ItemLevel;
                        itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().Haltbarkeit = PSIS.itemsinInventory[tempIntneu].heilungsObjekteToSave[0].Halbarkeit;
                        itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpells = PSIS.itemsinInventory[tempIntneu].heilungsObjekteToSave[0].ItemSpells;

                        // Weapons also get their spells from the save, along with the melee
                        // projectile prefab and spawn point taken from the player controller,
                        // because the prefab copy does not know the player.
                        if (temp.GetComponent<WaffenStats>() != null)
                        {
                            itemsinInventory[tempIntneu].GetComponent<WaffenStats>().WaffenSpells = PSIS.itemsinInventory[tempIntneu].waffenStatsToSave[0].WaffenSpells;
                            Debug.LogError("Ist ne waffe");
                            itemsinInventory[tempIntneu].GetComponent<WaffenStats>().NahkampfGeschossPrefab = Spieler.
                                GetComponent<Playercrontroller23>().NahkampfPrefab;
                            itemsinInventory[tempIntneu].GetComponent<WaffenStats>().spawnPoint = Spieler.
                                GetComponent<Playercrontroller23>().spawnPoint;
                            for (int j = 0; j < itemsinInventory[tempIntneu].GetComponent<WaffenStats>().WaffenSpells.Count; j++)
                            {
                                itemsinInventory[tempIntneu].GetComponent<WaffenStats>().WaffenSpellAblinkzeit.Add(0);
                                itemsinInventory[tempIntneu].GetComponent<WaffenStats>().WaffenSpellAblinkzeit_Max.Add(1);
                            }
                        }
                        // InitItemLevel runs after level and durability are restored, so it sees
                        // the saved values.
                        itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().InitItemLevel();
                        // The slot icon comes from the new copy's SpriteRenderer and is shown with
                        // alpha 1, the same filled look AddItem uses.
                        SlotsUi[tempIntneu].GetComponent<Image>().sprite = itemsinInventory[i].GetComponent<SpriteRenderer>().sprite;
                        var color = SlotsUi[tempIntneu].GetComponent<Image>().color;
                        color.a = 1;
                        SlotsUi[tempIntneu].GetComponent<Image>().color = color;




                        //Waffenänderung:
                        if (tempIntneu == 25)
                        {
                            GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>()
                                .Waffeändern(itemsinInventory[tempIntneu]);
                        }



                        // Only indices 16 to 34, other than the weapon, get a player sprite and
                        // bonuses, just as in Inventaränderung.
                        if (tempIntneu > 15 && tempIntneu < 35 && tempIntneu != 25)
                        {
                            Debug.Log("Der Slot ist ein ArmorSlot");
                            Rüstungsbild = itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().BildFürSpieler;
                            Rüstungsbild = Instantiate(Rüstungsbild, Spieler.transform.position, Quaternion.identity);
                            Rüstungsbild.transform.SetParent(Spieler.transform);
                            // Rüstungsindex was set by the kind chain. For an item that passed the
                            // acceptance test, it equals tempIntneu.
                            ArmorInventoryPrefabs[Rüstungsindex] = Rüstungsbild;

                            // A broken item loads as worn but grants no health, mana, stamina,
                            // resistances or spells, matching RüstungAnlegen.
                            if (itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().Haltbarkeit > 0)
                            {
                                healthController.addMaxHealth(
                                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheHealth);
                                playercrontroller.addmaxMana(itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>()
                                    .zusätzlicheMana);
                                playercrontroller.addMaxAusdauer(
                                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().zusätzlicheAusdauer);
                                for (int j = 0;
                                     j < itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>()
                                         .zusätzlicheResistenz.Count;
                                     j++)
                                {
                                    healthController.AddPlayerResistenz(
                                        itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>()
                                            .zusätzlicheResistenz[j]);
                                }

                                int tempforSpells = AddSpells(
                                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpells,
                                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellAblinkzeit,
                                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellAblinkzeit_Max,
                                    itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>().ItemSpellLevel);
                                itemsinInventory[tempIntneu].GetComponent<HeilungObjekte>()
                                    .setStartPositionInSpellList(tempforSpells);
                            }
                              
                        }
                    }
                }
            }
            // Pauses the game through the player's GUI_Manager and then immediately unpauses it,
            // once all slots have been processed.
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().pauseGame();
            GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().unpauseGame();

            Debug.LogError("asd");
        }
    }
