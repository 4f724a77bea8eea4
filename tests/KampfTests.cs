/*
 * Tests melee combat, player damage and death inside an entered dungeon, using the DungeonWelt
 * helpers to drive the simulated engine. The constructor enters the dungeon and calls Ruhe, so
 * every test starts from the same settled state. The Geschoss helper builds a monster's melee
 * projectile aimed at the hero, so a hit can be delivered on a chosen frame. Tests advance time
 * with Sekunden or single Engine.RunFrame calls, then read stats, UI text and components to check
 * the result.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KampfTests : DungeonWelt
{
    public KampfTests()
    {
        Betreten();
        Ruhe();
    }


    /// <summary>
    /// Spawns the monster's Geschoss prefab right on the hero's position and points it at him, so
    /// the hit lands on the next frame without waiting for monster AI. The von object must carry a
    /// StandardMonster whose Geschoss prefab has a NahkampfGeschossSkeleton1.
    /// </summary>
    static GameObject Geschoss(GameObject von, float damage)
    {
        GameObject g = UnityEngine.Object.Instantiate(von.GetComponent<StandardMonster>().Geschoss, Spieler.transform.position, Quaternion.identity);
        var n = g.GetComponent<NahkampfGeschossSkeleton1>();
        n.Gegner = Spieler;
        n.Summoner = von;
        n.damage = damage;
        n.ZeitReichweite = 0.5f;
        return g;
    }

    [Fact]
    public void AWeaponInSlot26AttacksWithAHitBoxAndABlockTurnsAHitIntoWeaponWear()
    {
        // Escape opens and closes the inventory around the drag that moves item 1 into slot 26,
        // which the assertions below show to be the weapon slot.
        Host.Key(KeyCode.Escape, 0);
        Ziehe(1, 26);
        Host.Key(KeyCode.Escape, 0);
        Assert.Equal("Schwert", Name(Steuerung.Weapon));
        Assert.Equal(20.1f, Steuerung.waffenStatsDamage, 3);
        Assert.Contains(Host.Find("Waffenrooter").transform.Cast<Transform>(), t => t.name == "SchwertBild(Clone)");

        GameObject ziel = Puppe(new Vector3(2, 1, 0));
        Sekunden(1);
        float ausdauer = Steuerung.Ausdauer;
        HeilungObjekte schwert = Steuerung.Weapon.GetComponent<HeilungObjekte>();
        float haltbarkeit = schwert.Haltbarkeit;
        // Aims at the dummy before pressing J. One attack costs 10 stamina, deals the sword's 20.1
        // damage to the 1000-health dummy and wears 2 durability.
        Host.Run("aim " + ziel.transform.position.x + " " + ziel.transform.position.y);
        Host.Key(KeyCode.J, 0);
        Assert.Equal(ausdauer - 10, Steuerung.Ausdauer);
        Sekunden(0.3f);
        Assert.Equal(1000 - 20.1f, ziel.GetComponent<StatsVonGameObject>().Health, 2);
        Assert.Equal(haltbarkeit - 2, schwert.Haltbarkeit);

        // Waiting 0.5 s lets the swing finish before K starts a block, which also costs 10
        // stamina.
        Sekunden(0.5f);
        ausdauer = Steuerung.Ausdauer;
        string leben = Gesundheit.HealthText.text;
        Host.Key(KeyCode.K, 0);
        Assert.True(Steuerung.isBlocking);
        Assert.Equal(ausdauer - 10, Steuerung.Ausdauer);
        Geschoss(ziel, 5);
        Engine.RunFrame();
        // A 5-damage hit during the block is absorbed by the weapon: durability falls a further 5
        // (2 + 5 = 7) and the health text is unchanged.
        Assert.Equal(haltbarkeit - 7, schwert.Haltbarkeit);
        Assert.Equal(leben, Gesundheit.HealthText.text);
        // After 0.2 s the block is over, so the second hit reaches health and durability stays at
        // −7.
        Sekunden(0.2f);
        Geschoss(ziel, 5);
        Engine.RunFrame();
        Assert.NotEqual(leben, Gesundheit.HealthText.text);
        Assert.Equal(haltbarkeit - 7, schwert.Haltbarkeit);
    }

    [Fact]
    public void DamageLessFlatThenPercentResistancesIsLoggedAndShownAndTimedResistancesEnd()
    {
        Sekunden(2.5f);
        // Flat resistance is subtracted first and then the percentage: 10 − 4 = 6, halved to 3, so
        // health reads 97/100.
        Gesundheit.AddPlayerResistenz(new Resistenz { Typ = SchadensartenEnum.Gift, Betrag = 4, Dauer = 2 });
        Gesundheit.AddPlayerResistenz(new Resistenz { Typ = SchadensartenEnum.Gift, Betrag = 50, inProzent = true });
        Gesundheit.ApplyDamage(10, SchadensartenEnum.Gift);
        Assert.Equal("(97/100)", Gesundheit.HealthText.text);
        Assert.Equal(0.97f, Gesundheit.healthGui.fillAmount, 3);
        Assert.Contains("Der Spieler hat 3 Schaden bekommen vom Schadentyp Gift", Host.Find("SpielLog").GetComponent<Text>().text);
        Assert.Equal(Color.red, Spieler.GetComponent<SpriteRenderer>().color);
        Sekunden(0.5f);
        Assert.Equal(Color.white, Spieler.GetComponent<SpriteRenderer>().color);
        // The 2-second flat resistance has expired and regeneration has raised health to 99. The
        // same hit now meets only the 50% resistance: 10 / 2 = 5, giving 94.
        Sekunden(2);
        Assert.Equal("(99/100)", Gesundheit.HealthText.text);
        Gesundheit.ApplyDamage(10, SchadensartenEnum.Gift);
        Assert.Equal("(94/100)", Gesundheit.HealthText.text);
    }

    [Fact]
    public void AHitOnAGroundedHeroPushesHimAwayFromTheHit()
    {
        // Lowering the hero one unit puts him on the floor so isGrounded holds. The dummy at x =
        // −2 is to his left, so the knockback pushes right at velocity (6, 0).
        Spieler.transform.position += new Vector3(0, -1, 0);
        Sekunden(0.1f);
        Assert.True(Steuerung.isGrounded);
        GameObject g = Geschoss(Puppe(new Vector3(-2, 0, 0)), 5);
        g.GetComponent<NahkampfGeschossSkeleton1>().istRückstossAktiviert = true;
        Engine.RunFrame();
        Assert.Equal(new Vector2(6, 0), Spieler.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void HealthCarriesOverToTheNextDungeonAndAtZeroTheHeroDiesAndTheDungeonMenuOpens()
    {
        Gesundheit.ApplyDamage(30, SchadensartenEnum.Blut);
        // Standing on the dungeon exit and clicking Betreten loads the next dungeon. The reading
        // 70/100 shows the earlier 30 damage was kept.
        Spieler.transform.position = Engine.Objects.First(o => o.GetComponent<DungeonExitScript>() != null).transform.position;
        Sekunden(0.1f);
        Klick("Betreten");
        Assert.Equal("(70/100)", Gesundheit.HealthText.text);

        // Lethal damage sends the game to scene 3, the dungeon menu, and entering again from there
        // starts at full health.
        Gesundheit.ApplyDamage(1000, SchadensartenEnum.Blut);
        Engine.RunFrame();
        Assert.Equal(3, Application.loadedLevel);
        Klick("Betreten");
        Assert.Equal("(100/100)", Gesundheit.HealthText.text);
    }
}
