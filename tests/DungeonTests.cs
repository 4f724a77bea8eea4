/*
 * Checks the generated dungeon, scene 4, through the DungeonWelt fixture. Betreten enters the
 * dungeon, and the tests then inspect Generator's ground and wall tilemaps, the exit, monsters and
 * items, the hero's start kit and controls, pausing, and the save made on leaving. Slot numbers
 * passed to Ziehe count from 1 while itemsinInventory counts from 0, so Ziehe(1, 38) fills index
 * 37. Reseeding UnityEngine.Random before LoadScene makes each generated layout repeatable.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

public class DungeonTests : DungeonWelt
{
    /// <summary>
    /// Floors each coordinate, so (1.7, -0.2) maps to cell (1, -1), where a plain cast would give
    /// (1, 0).
    /// </summary>
    static Vector3Int Zelle(Vector3 p) => new Vector3Int((int)System.Math.Floor(p.x), (int)System.Math.Floor(p.y), 0);

    static bool Boden(Vector3 p) => Generator.ground.GetTile(Zelle(p)) != null && Generator.wall.GetTile(Zelle(p)) == null;

    /// <summary>Every open cell has ground all round, one exit stands on ground, and the hero in the first room.</summary>
    static void UmmauertMitAusgang()
    {
        Tilemap ground = Generator.ground, wall = Generator.wall;
        // Every ground cell without a wall must have ground in all eight neighbours, so an open
        // cell never sits at the edge of the ground.
        foreach (Vector3Int c in ground.Cells.Where(c => wall.GetTile(c) == null))
        {
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                    Assert.NotNull(ground.GetTile(new Vector3Int(c.x + dx, c.y + dy, 0)));
        }
        var exits = Engine.Objects.Where(o => o.GetComponent<DungeonExitScript>() != null).ToList();
        Assert.Single(exits);
        Assert.True(Boden(exits[0].transform.position));
        Assert.Equal(1, Spieler.transform.position.x);
        Assert.True(Boden(Spieler.transform.position));
    }

    [Fact]
    public void TheDungeonIsAChainOfWalledRoomsWithAnExitMonstersItemsAndTheHeroInTheFirstRoom()
    {
        Betreten();
        Assert.Equal(4, Application.loadedLevel);
        UmmauertMitAusgang();
        var monster = GameObject.FindGameObjectsWithTag("Monster");
        var items = GameObject.FindGameObjectsWithTag("objekt");
        Assert.NotEmpty(monster);
        Assert.NotEmpty(items);
        Assert.All(monster.Concat(items), o => Assert.True(Boden(o.transform.position)));
        // Nothing spawns within 1.5 units of the hero's start, and the text map marks the hero
        // with @.
        Assert.All(monster.Concat(items), o => Assert.True(Vector3.Distance(o.transform.position, Spieler.transform.position) > 1.5f));
        Assert.Contains("@", Dungeon.Map());
    }

    [Fact]
    public void ASmallLevelWithManyRoomsIsWalledAllRoundWithItsStartRoomAndExit()
    {
        Betreten();
        // Forty seeds of a 10 by 10 map asking for 12 rooms of at least 3 by 3 cells. Since 12 × 9
        // = 108 cells exceed the map's 100, rooms must overlap or be dropped, yet the walls, exit
        // and hero must still hold.
        for (int seed = 1; seed <= 40; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Engine.LoadScene(4);
            (Generator.Width, Generator.Height, Generator.AnzahlRäume, Generator.RaumMinGroesse, Generator.RaumMaxGroesse) = (10, 10, 12, 3, 10);
            Engine.RunFrame();
            UmmauertMitAusgang();
        }
    }

    [Fact]
    public void AHigherDungeonLevelSpawnsHigherLevelMonstersAndItemsOfOnlyTheKindsItAllows()
    {
        Betreten();
        // At the default dungeon level only Skeleton1 monsters and level 1 items appear, and no
        // Runenhandschuh or Blitzstiefel.
        Assert.All(GameObject.FindGameObjectsWithTag("Monster"), m => Assert.Equal("Skeleton1", Name(m)));
        Assert.All(GameObject.FindGameObjectsWithTag("objekt"), i => Assert.Equal(1, i.GetComponent<HeilungObjekte>().ItemLevel));
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("objekt"), i => Name(i) == "Runenhandschuh" || Name(i) == "Blitzstiefel");

        PlayerPrefs.SetInt("currentDungeonLevel", 3);
        // The level is raised only after the level 1 dungeon was built, so the loop always runs at
        // least once. It reseeds until a Zyklop1 appears, trying seeds 1 to 9.
        for (int seed = 1; seed < 10 && !GameObject.FindGameObjectsWithTag("Monster").Any(m => Name(m) == "Zyklop1"); seed++)
        {
            UnityEngine.Random.InitState(seed);
            Engine.LoadScene(4);
            Engine.RunFrame();
        }
        var monster = GameObject.FindGameObjectsWithTag("Monster");
        Assert.Contains(monster, m => Name(m) == "Zyklop1");
        Assert.All(monster, m => Assert.Equal(3, m.GetComponent<StandardMonster>().Level));
        var zyklop = monster.First(m => Name(m) == "Zyklop1");
        // Stats grow with the level: 60 + 3 × 5 = 75 health and 8 + 3 = 11 damage.
        Assert.Equal(60 + 3 * 5, zyklop.GetComponent<StatsVonGameObject>().maxHealth);
        Assert.Equal(8 + 3, zyklop.GetComponent<StatsVonGameObject>().Schaden);
        Assert.All(GameObject.FindGameObjectsWithTag("objekt"), i => Assert.Equal(3, i.GetComponent<HeilungObjekte>().ItemLevel));
    }

    [Fact]
    public void WithoutASaveTheHeroGetsTheStartItemsItsRacePictureAndItsRaceBonuses()
    {
        Betreten();
        Assert.Equal(new[] { "Schwert", "Heiltrank", "Zauberhelm" }, Inventar.itemsinInventory.Take(3).Select(Name));
        Assert.All(Inventar.itemsinInventory.Skip(3), Assert.Null);
        Assert.Equal("Heiltrank", Inventar.SlotsUi[1].GetComponent<Image>().sprite.name);
        Assert.Equal("Dwarf", Spieler.GetComponent<SpriteRenderer>().sprite.name);
        var prozent = Gesundheit.SpielerResistenzenList.Where(r => r.inProzent).Select(r => (r.Typ, r.Betrag));
        // Only the percentage resistances, in list order: 2 each against Wucht, Hitze and Feuer.
        Assert.Equal(new[] { (SchadensartenEnum.Wucht, 2f), (SchadensartenEnum.Hitze, 2f), (SchadensartenEnum.Feuer, 2f) }, prozent);
        Assert.Equal(5, Gesundheit.ProzMaxHealth);
        Assert.Equal(2, Gesundheit.healthReg);
    }

    [Fact]
    public void HeldKeysMoveAndTurnTheHeroAndManaAndStaminaRegenerate()
    {
        Betreten();
        Ruhe();
        Sekunden(1);
        Vector3 start = Spieler.transform.position;
        Host.Key(KeyCode.D, 0.5f);
        // Half a second of D moves the hero 2.5 units, about 5 units per second, checked to one
        // decimal. The x scale is 1 facing right and -1 after A.
        Assert.Equal(start.x + 2.5f, Spieler.transform.position.x, 1);
        Assert.Equal(1, Spieler.transform.localScale.x);
        Host.Key(KeyCode.A, 0.2f);
        Assert.Equal(-1, Spieler.transform.localScale.x);
        Host.Key(KeyCode.W, 0.2f);
        Assert.True(Spieler.transform.position.y > start.y + 0.5f);

        Steuerung.Mana = 50;
        Steuerung.Ausdauer = 50;
        Sekunden(1);
        // In one second mana climbs by 10 and stamina by 1. The bars fill as value over 100, so 60
        // gives 0.6 and 51 gives 0.51.
        Assert.Equal(60, Steuerung.Mana);
        Assert.Equal(51, Steuerung.Ausdauer);
        Assert.Equal("(60/100)", Host.Find("ManaText").GetComponent<Text>().text);
        Assert.Equal(0.6f, Host.Find("ManaBar").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(0.51f, Host.Find("AusdauerBar").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void EscapePausesAndResumesAndTheActionKeysTintTheirLabelsWhileHeld()
    {
        Betreten();
        Ruhe();
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Slot1" && o.activeInHierarchy);
        Host.Key(KeyCode.Escape, 0);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Host.Find("PanelGamePaused").activeSelf);
        Assert.True(Host.Find("Slot1").activeInHierarchy);
        float t = Time.time;
        Sekunden(1);
        // With timeScale at 0, a second of frames leaves Time.time where it was.
        Assert.Equal(t, Time.time);
        int Rang(string panel) => Host.Find(panel).transform.GetSiblingIndex();
        Ziehe(10, 12);
        // Each drag reorders the slot panels: after dragging 10 to 12 RightSlots has sibling index
        // 4, and after dragging 1 to 38 BagbackSlots has it, with the other two below.
        Assert.Equal((4, 3, 2), (Rang("RightSlots"), Rang("LeftSlots"), Rang("BagbackSlots")));
        Ziehe(1, 38);
        Assert.Equal("Schwert", Name(Inventar.itemsinInventory[37]));
        Assert.Equal((4, 3, 2), (Rang("BagbackSlots"), Rang("LeftSlots"), Rang("RightSlots")));
        Host.Key(KeyCode.Escape, 0);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(Engine.Objects, o => (o.name == "PanelGamePaused" || o.name == "Slot1") && o.activeInHierarchy);

        foreach (var (key, label) in new[] { (KeyCode.H, "UiHandLinks"), (KeyCode.J, "UiHandRechts"), (KeyCode.K, "UiSlot1"), (KeyCode.Q, "UiSlot2"), (KeyCode.E, "UiSlot3") })
        {
            Text text = Host.Find(label).GetComponent<Text>();
            // Each action key tints its label red while it is held and white again once it is
            // released.
            Input.SetKey(key, true);
            Engine.RunFrame();
            Assert.Equal(Color.red, text.color);
            Input.SetKey(key, false);
            Engine.RunFrame();
            Assert.Equal(Color.white, text.color);
        }
    }

    [Fact]
    public void SteppingOnTheExitSavesTheInventoryAndGoldAndItComesBackAfterSavingAndEnteringAgain()
    {
        Betreten();
        Ruhe();
        Host.Key(KeyCode.Escape, 0);
        // Slot 1's Schwert goes to slot 26 and slot 3's Zauberhelm to slot 18 (index 17) before
        // the pause is left.
        Ziehe(1, 26);
        Ziehe(3, 18);
        Host.Key(KeyCode.Escape, 0);
        Inventar.erhalteGold(7);
        GameObject exit = Engine.Objects.First(o => o.GetComponent<DungeonExitScript>() != null);
        Spieler.transform.position = exit.transform.position;
        Sekunden(0.1f);
        // Standing on the exit loads scene 3 and writes the inventory to test in temp. Empty slots
        // are stored as null, so the names keep their slot positions.
        Assert.Equal(3, Application.loadedLevel);
        var gespeichert = DataSaver.loadData<PlayerStatsInventorySystem>("test", "temp");
        Assert.Equal(7, gespeichert.GoldCoins);
        Assert.Equal(new[] { "Heiltrank", "Zauberhelm", "Schwert" }, gespeichert.itemsinInventoryGameobject.Where(n => n != null));
        Assert.Equal(17, gespeichert.itemsinInventoryGameobject.IndexOf("Zauberhelm"));

        Klick("Speichern");
        Klick("Betreten");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("7", Host.Find("GoldText").GetComponent<Text>().text);
        Assert.Equal("Schwert", Name(Inventar.itemsinInventory[25]));
        Assert.Equal("Zauberhelm", Name(Inventar.itemsinInventory[17]));
        // The restored helm is an object of its own, not one of the spawn-chance prefabs.
        Assert.DoesNotContain(Generator.ItemChanceDungeonToSpawn, c => c.ItemChancePrefab == Inventar.itemsinInventory[17]);
        Assert.Equal("Heiltrank", Name(Inventar.itemsinInventory[1]));
        Assert.Equal("Schwert", Name(Steuerung.Weapon));
        // The spells are the helm's Heilung followed by the sword's four.
        Assert.Equal(new[] { Spells.Heilung, Spells.Fireball, Spells.IceSpike, Spells.IceSpikeBurst3, Spells.magicArrowsMagenta1 }, Inventar.VerfuegbareSpells);
        // The save is worn before the race bonus is set, so the Dwarf's 5 % comes with the next change.
        Assert.Equal(100 + 20, Gesundheit.maxHealth, 3);
        Assert.NotNull(Spieler.transform.Cast<Transform>().FirstOrDefault(t => t.name == "ZauberhelmBild(Clone)"));
    }
}
