/*
 * Tests spell casting once a weapon is dragged into slot 26: slot icons, mana costs, cooldowns and
 * wheel selection. ZauberWirkungTests also checks what each spell does to a dummy or the hero.
 * Both classes enter a dungeon, equip items and wait a second in their constructors. Casting goes
 * through Inventar.Keycodes, and cooldowns are read from Inventar.SpellsAblinkzeit and the
 * SpellCooldown image fill.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ZauberTests : DungeonWelt
{
    public ZauberTests()
    {
        Betreten();
        Ruhe();
        Host.Key(KeyCode.Escape, 0);
        Ziehe(1, 26);
        Host.Key(KeyCode.Escape, 0);
        Sekunden(1);
    }

    /// <summary>
    /// Fill of the cooldown overlay for a one-based slot number.
    /// </summary>
    static float Fuellung(int slot) => Host.Find("SpellCooldown" + slot).GetComponent<Image>().fillAmount;

    [Fact]
    public void WornSpellsFillTheSlotsAndACastCostsManaAndStartsACooldownThatBlocksTheSlot()
    {
        // The weapon brings four spells, and the fifth slot shows the empty sprite.
        Assert.Equal(new[] { "IconFireball", "IconIceSpike", "IconIceSpikeBurst3", "IconMagicArrows", "SpellSlotLeer" },
            Enumerable.Range(1, 5).Select(i => Host.Find("SpellSlot" + i).GetComponent<Image>().sprite.name));
        Steuerung.Mana = 100;
        // Key 1 casts slot 1's Fireball for 10 mana and starts a 3-second cooldown. Its overlay
        // falls from near 1 to 2/3 after one second.
        Host.Key(KeyCode.Alpha1, 0);
        Assert.Equal(90, Steuerung.Mana);
        Assert.Single(Engine.Objects, o => o.name == "Fireball(Clone)");
        Assert.Equal(3, Inventar.SpellsAblinkzeit_Max[0]);
        Assert.True(Fuellung(1) > 0.9f);
        Sekunden(1);
        Assert.Equal(2f / 3, Fuellung(1), 1);
        float mana = Steuerung.Mana;
        int baelle = Engine.Objects.Count(o => o.name == "Fireball(Clone)");
        // During the cooldown the key does nothing: no mana is spent and no fireball appears.
        Host.Key(KeyCode.Alpha1, 0);
        Assert.Equal(mana, Steuerung.Mana);
        Assert.Equal(baelle, Engine.Objects.Count(o => o.name == "Fireball(Clone)"));
        Sekunden(2.1f);
        Assert.Equal(0, Fuellung(1));
        Host.Key(KeyCode.Alpha1, 0);
        Assert.Equal(3, Inventar.SpellsAblinkzeit_Max[0]);
        Sekunden(3.1f);
        mana = Steuerung.Mana;
        // doSpell(10) spends no mana.
        Inventar.doSpell(10);
        Assert.Equal(mana, Steuerung.Mana);

        // With only 5 mana the cast is refused and no cooldown starts.
        Steuerung.Mana = 5;
        Host.Key(KeyCode.Alpha1, 0);
        Assert.Equal(5, Steuerung.Mana);
        Assert.Equal(0, Inventar.SpellsAblinkzeit[0]);
    }

    [Fact]
    public void TheWheelMovesTheHighlightAndTheMiddleButtonCastsTheSelectedSlot()
    {
        // The wheel moves the selection by one and wraps. From 1, two steps down give 9 (frame
        // 10), and one step up goes back to 0. Mouse2 casts the selected slot.
        Host.Run("scroll 1");
        Assert.Equal(1, Inventar.SelectedSpell);
        Assert.Equal("SpellSlotAusgewaehlt", Host.Find("SpellRahmen2").GetComponent<Image>().sprite.name);
        Assert.Equal("SpellSlotRahmen", Host.Find("SpellRahmen1").GetComponent<Image>().sprite.name);
        Steuerung.Mana = 100;
        Host.Key(KeyCode.Mouse2, 0);
        Assert.Equal(90, Steuerung.Mana);
        Assert.Equal(3, Inventar.SpellsAblinkzeit_Max[1]);
        Host.Run("scroll -1");
        Host.Run("scroll -1");
        Assert.Equal(9, Inventar.SelectedSpell);
        Assert.Equal("SpellSlotAusgewaehlt", Host.Find("SpellRahmen10").GetComponent<Image>().sprite.name);
        Host.Run("scroll 1");
        Assert.Equal("SpellSlotAusgewaehlt", Host.Find("SpellRahmen1").GetComponent<Image>().sprite.name);
        Host.Key(KeyCode.Mouse2, 0);
        Assert.Equal(80, Steuerung.Mana);
        Assert.Equal(3, Inventar.SpellsAblinkzeit_Max[0]);
    }
}

public class ZauberWirkungTests : DungeonWelt
{
    public ZauberWirkungTests()
    {
        Betreten();
        Ruhe();
        // Items 3 and 4 are placed far below the map and added to the inventory. They and the
        // weapon are then dragged into equipment slots, making ten spells available.
        var stiefel = Gegenstand(3, new Vector3(0, -30, 0));
        var handschuh = Gegenstand(4, new Vector3(0, -30, 0));
        Inventar.AddItem(stiefel);
        Inventar.AddItem(handschuh);
        Host.Key(KeyCode.Escape, 0);
        Ziehe(1, 26);
        Ziehe(3, 18);
        Ziehe(4, 35);
        Ziehe(5, 31);
        Host.Key(KeyCode.Escape, 0);
        Sekunden(1);
    }


    /// <summary>
    /// Refills mana, aims at the target and presses the key of the slot holding the spell. This
    /// relies on VerfuegbareSpells and Keycodes sharing slot indices.
    /// </summary>
    static void Wirke(Spells spell, Vector3 ziel)
    {
        Steuerung.Mana = 100;
        Host.Run("aim " + ziel.x + " " + ziel.y);
        int slot = Inventar.VerfuegbareSpells.IndexOf(spell);
        Host.Key(Inventar.Keycodes[slot], 0);
    }

    [Fact]
    public void ProjectilesAndParticlesDamageTheMonsterTheyReach()
    {
        Assert.Equal(10, Inventar.VerfuegbareSpells.Count);
        StatsVonGameObject m = Puppe(new Vector3(2.5f, 0.5f, 0)).GetComponent<StatsVonGameObject>();
        Vector3 ziel = m.transform.position;
        Wirke(Spells.Fireball, ziel);
        Sekunden(0.5f);
        Assert.Equal(1000 - 10.1f, m.Health, 2);
        Wirke(Spells.IceSpike, ziel);
        Sekunden(0.5f);
        Assert.Equal(1000 - 20.2f, m.Health, 2);
        Wirke(Spells.IceSpikeBurst3, ziel);
        Sekunden(0.5f);
        Assert.Equal(1000 - 30.3f, m.Health, 2);
        Wirke(Spells.magicArrowsMagenta1, ziel);
        Sekunden(0.5f);
        // Magic arrows fire several projectiles of 4.08 each, so the health lost must be a whole
        // number of them, from one to five.
        float pfeile = (1000 - 30.3f - m.Health) / 4.08f;
        Assert.True(pfeile >= 1 && pfeile <= 5);
        Assert.Equal(System.Math.Round(pfeile), pfeile, 2);
    }

    [Fact]
    public void FlightBallRuneAndExplosionHitMonstersNearTheMouse()
    {
        StatsVonGameObject m = Puppe(new Vector3(2.5f, 0.5f, 0)).GetComponent<StatsVonGameObject>();
        Vector3 ziel = m.transform.position;
        // The flight ball deals at least 53.3 within 1.5 s and stays in the scene, but is gone ten
        // seconds later.
        Wirke(Spells.magicFlightBall, ziel);
        Sekunden(1.5f);
        Assert.True(m.Health <= 1000 - 53.3f);
        Assert.Contains(Engine.Objects, o => o.name == "magic_FlightBall(Clone)");
        Sekunden(10);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "magic_FlightBall(Clone)");

        float vorher = m.Health;
        Wirke(Spells.magicRune, ziel);
        Sekunden(0.1f);
        Assert.Equal(vorher - 53.3f, m.Health, 2);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "magic_Rune(Clone)");

        vorher = m.Health;
        // The explosion is aimed 2 units beside the dummy, still hits it at once for 52.2, and
        // vanishes within 0.6 s.
        Wirke(Spells.fireExplosion, ziel + new Vector3(2, 0, 0));
        Assert.Equal(vorher - 52.2f, m.Health, 2);
        Assert.Contains(Engine.Objects, o => o.name == "fire_explosion(Clone)");
        Sekunden(0.6f);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "fire_explosion(Clone)");
    }

    [Fact]
    public void HealingHealsOverTenTicksFlashMovesTheHeroAndSchwingCostsMana()
    {
        // With regeneration off, 60 damage leaves 40. Heilung costs 50 mana and heals 2.05 per
        // one-second tick over ten ticks.
        Gesundheit.healthReg = 0;
        Gesundheit.ApplyDamage(60, SchadensartenEnum.Blut);
        float Leben()
        {
            string text = Gesundheit.HealthText.text;
            return float.Parse(text.Substring(1, text.IndexOf('/') - 1), System.Globalization.CultureInfo.InvariantCulture);
        }
        Assert.Equal(40, Leben());
        Wirke(Spells.Heilung, Spieler.transform.position);
        Assert.Equal(50, Steuerung.Mana);
        Assert.True(Spellsliste.HeilungsPartikel.GetComponent<ParticleSystem>().isPlaying);
        Sekunden(1.5f);
        Assert.Equal(40 + 2 * 2.05f, Leben(), 3);
        Sekunden(9);
        Assert.Equal(40 + 10 * 2.05f, Leben(), 3);

        // Schwing and flash each cost 10 mana. Flash sets the hero's velocity to the offset (3, 2)
        // toward the aimed point.
        Wirke(Spells.Schwing, Spieler.transform.position);
        Assert.Equal(90, Steuerung.Mana);
        Vector3 ziel = Spieler.transform.position + new Vector3(3, 2, 0);
        Wirke(Spells.flash, ziel);
        Assert.Equal(80, Steuerung.Mana);
        Assert.Equal(new Vector2(3, 2), Spieler.GetComponent<Rigidbody2D>().velocity);
    }

    static Spellsprefabslist Spellsliste => GameObject.FindGameObjectWithTag("canvas").GetComponent<Spellsprefabslist>();
}
