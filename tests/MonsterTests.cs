/*
 * Checks monster behaviour in an entered dungeon: chasing and attacking the hero, giving up the
 * chase, taking damage through resistances, regenerating, and dying with loot. The constructor
 * enters, settles and waits half a second, so each test begins with a resting hero. Monsters are
 * placed with Monster, or as dummies with Puppe. They are then observed over simulated seconds
 * through StatsVonGameObject, EnemyHealth, the Animator and their attack bar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests : DungeonWelt
{
    public MonsterTests()
    {
        Betreten();
        Ruhe();
        Sekunden(0.5f);
    }

    [Fact]
    public void AMonsterThatSeesTheHeroChasesAttacksWithACooldownAndARefillingBarAndTurns()
    {
        GameObject m = Monster(new Vector3(2, 2, 0));
        Engine.RunFrame();
        Assert.Equal(0.2f, m.GetComponent<StatsVonGameObject>().AttackZeitReichweite);
        float abstand = Vector3.Distance(m.transform.position, Spieler.transform.position);
        Sekunden(0.1f);
        Animator anim = m.GetComponent<Animator>();
        // A single Attack trigger after 0.1 s shows the monster attacks as soon as it sees the
        // hero. Its attack bar then starts low and refills.
        Assert.Equal(new[] { "Attack" }, anim.triggers);
        GameObject balken = m.GetComponent<StandardMonster>().AttackGuiM;
        float fuellung = balken.transform.localScale.x;
        Assert.True(fuellung < 1.5f);
        Sekunden(0.2f);
        Assert.True(balken.transform.localScale.x > fuellung);
        Assert.True(Vector3.Distance(m.transform.position, Spieler.transform.position) < abstand);
        Sekunden(2);
        // The cooldown limits the next two seconds to four or five triggers in total. Each hit on
        // the hero is logged as 5 damage.
        Assert.InRange(anim.triggers.Count, 4, 5);
        Assert.Contains("Der Spieler hat 5 Schaden bekommen", Host.Find("SpielLog").GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(m.GetComponent<StatsVonGameObject>().isLookingRight);

        // Moving the hero to the monster's right makes it face right, flipping its x scale to −1.
        Spieler.transform.position = m.transform.position + new Vector3(1.8f, 0, 0);
        Sekunden(0.2f);
        Assert.True(m.GetComponent<StatsVonGameObject>().isLookingRight);
        Assert.Equal(-1, m.transform.localScale.x);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AMonsterGivesUpTheChaseThreeSecondsAfterLosingSight(bool strahlTrifftNichts)
    {
        GameObject m = Monster(new Vector3(2.5f, 2.5f, 0));
        Engine.RunFrame();
        m.GetComponent<StatsVonGameObject>().Speed = 0.3f;
        Sekunden(0.2f);
        // Two ways of losing sight are tried. One hides the wall and moves the hero to layer 0;
        // the other moves the hero far to the left.
        if (strahlTrifftNichts)
        {
            Generator.wall.gameObject.SetActive(false);
            Spieler.layer = 0;
        }
        else
        {
            Spieler.transform.position = new Vector3(-8, Spieler.transform.position.y, 0);
        }
        // The monster keeps moving for a while after losing sight. Past about three seconds it
        // stands still.
        Sekunden(1);
        Vector3 p1 = m.transform.position;
        Sekunden(1);
        Assert.NotEqual(p1, m.transform.position);
        Sekunden(1.5f);
        Vector3 p2 = m.transform.position;
        Sekunden(1);
        Assert.Equal(p2, m.transform.position);
    }

    [Fact]
    public void MonsterDamageLessResistancesFlashesRedShowsOnItsBarRegeneratesAndTimedResistancesEnd()
    {
        GameObject m = Puppe(new Vector3(2.5f, 0.5f, 0), 100);
        var stats = m.GetComponent<StatsVonGameObject>();
        var health = m.GetComponent<EnemyHealth>();
        // A 10-point Stich hit leaves 92, and the health bar scales to 0.92.
        health.ApplyDamage(10, SchadensartenEnum.Stich);
        Assert.Equal(92, stats.Health);
        Assert.Equal(0.92f, health.healthGuiMonster.transform.localScale.x, 3);
        Assert.Equal(Color.red, m.GetComponent<SpriteRenderer>().color);
        Sekunden(0.4f);
        Assert.Equal(Color.white, m.GetComponent<SpriteRenderer>().color);
        // While the 2-second Frost resistance lasts, a Frost hit costs 3 health. After it ends,
        // the same hit costs 5.
        health.AddMonsterResistenz(new Resistenz { Typ = SchadensartenEnum.Frost, Betrag = 4 }, 2);
        health.ApplyDamage(10, SchadensartenEnum.Frost);
        Assert.Equal(89, stats.Health);
        Sekunden(2.1f);
        health.ApplyDamage(10, SchadensartenEnum.Frost);
        Assert.Equal(84, stats.Health);
        // With healthReg 3, health climbs back into the 87–90 range over 4.1 s. The bar keeps
        // matching Health / 100.
        stats.healthReg = 3;
        Sekunden(4.1f);
        Assert.InRange(stats.Health, 87, 90);
        Assert.Equal(stats.Health / 100, health.healthGuiMonster.transform.localScale.x, 3);
    }

    [Fact]
    public void AtZeroHealthAMonsterDiesAndDropsItsLootAndOneCoinWithAllItsGoldForTheHero()
    {
        GameObject m = Puppe(new Vector3(1.5f, 0, 0), 30);
        // 40 damage exceeds the 30 health, so the monster is gone after one frame, leaving one
        // coin worth 5 gold and a Heiltrank.
        m.GetComponent<EnemyHealth>().ApplyDamage(40, SchadensartenEnum.Blut);
        Engine.RunFrame();
        Assert.False(m);
        var muenzen = GameObject.FindGameObjectsWithTag("Coin");
        Assert.Single(muenzen);
        Assert.Equal(5, muenzen[0].GetComponent<GoldCoinScript>().AnzahlGold);
        Assert.Single(GameObject.FindGameObjectsWithTag("objekt"), o => Name(o) == "Heiltrank");
        // Walking right for 0.4 s picks both up: the gold counter shows 5 and the potion lands in
        // inventory slot 3.
        Host.Key(KeyCode.D, 0.4f);
        Assert.Equal("5", Inventar.GoldText.text);
        Assert.Equal("Heiltrank", Name(Inventar.itemsinInventory[3]));
    }
}
