/*
 * Exercises the hero's inventory in the generated dungeon: pickup by walking, gold coins, keypad
 * use of potions, dropping with Q, drag rules between slots, worn armour effects and durability.
 * xUnit builds a new instance for each test, so the constructor enters the dungeon and calls Ruhe
 * before every one. Start slots 1 to 3 hold Schwert, Heiltrank and Zauberhelm.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventarTests : DungeonWelt
{
    public InventarTests()
    {
        Betreten();
        Ruhe();
    }

    [Fact]
    public void WalkingOverAnItemPutsItInTheFirstFreeSlotAndOverACoinAddsItsGold()
    {
        // From x = 1 at about 5 units per second, the hero reaches x = 3 in 0.4 s and passes both
        // the potion at 1.5 and the coin at 2.3.
        GameObject trank = Gegenstand(0, new Vector3(1.5f, 0, 0));
        GameObject muenze = Platziere(Generator.MonsterChanceDungeonToSpawn[0].MonsterChancePrefab.GetComponent<MonsterDrop>().GoldCoinGameobjekt, new Vector3(2.3f, 0, 0));
        muenze.GetComponent<GoldCoinScript>().AnzahlGold = 12;
        Host.Key(KeyCode.D, 0.4f);
        // The three start items fill the first slots, so the potion lands in index 3 and shows
        // opaque. The coin adds its 12 gold and no longer counts as a live object.
        Assert.Same(trank, Inventar.itemsinInventory[3]);
        Assert.False(trank.activeSelf);
        Assert.Equal("Heiltrank", Inventar.SlotsUi[3].GetComponent<Image>().sprite.name);
        Assert.Equal(1, Inventar.SlotsUi[3].GetComponent<Image>().color.a);
        Assert.Equal("12", Inventar.GoldText.text);
        Assert.False(muenze);
    }

    [Fact]
    public void AKeypadKeyUsesThePotionInItsSlotAndQDropsTheItemUnderTheMouse()
    {
        Gesundheit.ApplyDamage(50, SchadensartenEnum.Blut);
        Steuerung.Mana = 50;
        string vorher = Gesundheit.HealthText.text;
        // Keypad2 uses the slot 2 potion: health reaches 80 and mana goes from 50 to 70. The slot
        // is then empty and transparent, so a second press changes nothing.
        Host.Key(KeyCode.Keypad2, 0);
        Assert.Equal("(80/100)", Gesundheit.HealthText.text);
        Assert.Equal(70, Steuerung.Mana);
        Assert.Null(Inventar.itemsinInventory[1]);
        Assert.Equal(0, Inventar.SlotsUi[1].GetComponent<Image>().color.a);
        Host.Key(KeyCode.Keypad2, 0);
        Assert.Equal("(80/100)", Gesundheit.HealthText.text);

        Host.Key(KeyCode.Escape, 0);
        // With the pause open, Q drops the aimed item. The sword from slot 1 lands 1.1 units left
        // of the hero, while the helm worn in slot 18 stays where it is.
        Host.Run("aim Slot1");
        Host.Key(KeyCode.Q, 0);
        Assert.Null(Inventar.itemsinInventory[0]);
        GameObject schwert = GameObject.FindGameObjectsWithTag("objekt").Single(o => Name(o) == "Schwert");
        Assert.Equal(Spieler.transform.position.x - 1.1f, schwert.transform.position.x, 3);
        Host.Run("aim Slot3");
        Ziehe(3, 18);
        Host.Run("aim Slot18");
        Host.Key(KeyCode.Q, 0);
        Assert.Equal("Zauberhelm", Name(Inventar.itemsinInventory[17]));
    }

    [Fact]
    public void DraggingFollowsTheSlotRulesAndWornArmourBringsItsBonusesSpellsAndPictureUntilTakenOff()
    {
        Host.Key(KeyCode.Escape, 0);
        Ziehe(3, 20);
        // Slot 20 refuses the helm, which stays in index 2; slot 10 takes it and shows its info.
        Assert.Equal("Zauberhelm", Name(Inventar.itemsinInventory[2]));
        Assert.Null(Inventar.itemsinInventory[19]);
        Ziehe(3, 10);
        Assert.Equal("Zauberhelm", Name(Inventar.itemsinInventory[9]));
        Assert.Equal("Name: Zauberhelm\nItemlevel: 1\nhelm", Host.Find("ItemInfoText").GetComponent<TMPro.TextMeshProUGUI>().text);
        Ziehe(10, 18);
        Assert.Equal("Zauberhelm", Name(Inventar.itemsinInventory[17]));
        // Wearing the helm gives (100 + 20) × 1.05 = 126 health with the Dwarf's 5 %, 120 mana, a
        // Hieb resistance, Heilung as the only spell and the helm's picture on the hero.
        Assert.Equal(126, Gesundheit.maxHealth, 3);
        Assert.Equal(120, Steuerung.maxMana, 3);
        Assert.Contains(Gesundheit.SpielerResistenzenList, r => r.Typ == SchadensartenEnum.Hieb);
        Assert.Equal(new[] { Spells.Heilung }, Inventar.VerfuegbareSpells);
        Assert.Equal("IconHeilung", Host.Find("SpellSlot1").GetComponent<Image>().sprite.name);
        Assert.Contains(Spieler.transform.Cast<Transform>(), t => t.name == "ZauberhelmBild(Clone)");

        Ziehe(1, 26);
        Steuerung.Mana = 100;
        Host.Key(KeyCode.Alpha2, 0);
        Ziehe(18, 5);
        Assert.Equal("Zauberhelm", Name(Inventar.itemsinInventory[4]));
        // Once the helm is taken off, health falls to 100 × 1.05 = 105 and mana to 100. The spells
        // are then the sword's four, and slot 5 shows the empty icon.
        Assert.Equal(105, Gesundheit.maxHealth, 3);
        Assert.Equal(100, Steuerung.maxMana, 3);
        Assert.DoesNotContain(Gesundheit.SpielerResistenzenList, r => r.Typ == SchadensartenEnum.Hieb);
        Assert.Equal(new[] { Spells.Fireball, Spells.IceSpike, Spells.IceSpikeBurst3, Spells.magicArrowsMagenta1 }, Inventar.VerfuegbareSpells);
        Assert.Equal(new[] { "IconFireball", "SpellSlotLeer" }, new[] { 1, 5 }.Select(i => Host.Find("SpellSlot" + i).GetComponent<Image>().sprite.name));
        Assert.Equal((3f, 0f), (Inventar.SpellsAblinkzeit[0], Inventar.SpellsAblinkzeit[1]));
        // Moving the sword back to slot 1 removes its spells too.
        Ziehe(26, 1);
        Assert.Empty(Inventar.VerfuegbareSpells);
        Assert.Equal("SpellSlotLeer", Host.Find("SpellSlot1").GetComponent<Image>().sprite.name);
        Engine.RunFrame();
        Assert.DoesNotContain(Spieler.transform.Cast<Transform>(), t => t.name == "ZauberhelmBild(Clone)");

        // A Runenhandschuh dragged through slots 31 and 33 and back to 3 leaves no picture on the
        // hero once a frame has run.
        Inventar.AddItem(Gegenstand(4, new Vector3(0, -30, 0)));
        Ziehe(3, 31);
        Ziehe(31, 33);
        Ziehe(33, 3);
        Engine.RunFrame();
        Assert.DoesNotContain(Spieler.transform.Cast<Transform>(), t => t.name == "RunenhandschuhBild(Clone)");
    }

    [Fact]
    public void DurabilityFallsWithHitsAndAttacksAndARepairGivesTheBonusBack()
    {
        Host.Key(KeyCode.Escape, 0);
        Ziehe(3, 18);
        Ziehe(1, 26);
        Host.Key(KeyCode.Escape, 0);
        HeilungObjekte helm = Inventar.itemsinInventory[17].GetComponent<HeilungObjekte>();
        HeilungObjekte schwert = Inventar.itemsinInventory[25].GetComponent<HeilungObjekte>();
        Assert.Equal(20, helm.Haltbarkeit);
        Gesundheit.ApplyDamage(25, SchadensartenEnum.Blut);
        // A 25-point hit takes the helm's 20 durability down to -5; with durability below zero,
        // the helm's bonus is gone.
        Assert.Equal(-5, helm.Haltbarkeit);
        Assert.Equal(105, Gesundheit.maxHealth, 3);
        Sekunden(0.2f);
        Gesundheit.ApplyDamage(5, SchadensartenEnum.Blut);
        Assert.Equal(105, Gesundheit.maxHealth, 3);
        // Repairing 15 brings durability to 5 and the bonus back to 126; a further repair does not
        // add the bonus twice.
        Inventar.HaltbarkeitVergrössern(15, 17);
        Assert.Equal(5, helm.Haltbarkeit);
        Assert.Equal(126, Gesundheit.maxHealth, 3);
        Inventar.HaltbarkeitVergrössern(10, 17);
        Assert.Equal(126, Gesundheit.maxHealth, 3);

        float haltbarkeit = schwert.Haltbarkeit;
        Host.Key(KeyCode.J, 0);
        Sekunden(0.2f);
        // One attack with J costs the sword 2 durability.
        Assert.Equal(haltbarkeit - 2, schwert.Haltbarkeit);

        Gesundheit.ApplyDamage(20, SchadensartenEnum.Blut);
        Host.Key(KeyCode.Escape, 0);
        Ziehe(18, 5);
        Assert.Equal(105, Gesundheit.maxHealth, 3);
        Assert.Equal(100, Steuerung.maxAusdauer, 3);
        Assert.DoesNotContain(Gesundheit.SpielerResistenzenList, r => r.Typ == SchadensartenEnum.Hieb);
        Assert.DoesNotContain(Spells.Heilung, Inventar.VerfuegbareSpells);
    }
}
