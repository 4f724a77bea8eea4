/*
 * Exercises timed status effects added to a monster as components: damage over time, stun, root,
 * slow and confusion, plus the icons shown above it. Each effect starts with Init, acts while
 * simulated seconds pass and removes itself when its duration ends. Any stat it changed is
 * restored at that point.
 */
using UnityEngine;
using Xunit;

public class StatusEffekteTests : Welt
{
    [Fact]
    public void BlutungTicksOncePerSecondForDauerTicksThenLeaves()
    {
        GameObject m = Monster();
        m.AddComponent<Blutung>().Init(3, 5);
        Sekunden(0.1f);
        // Init(3, 5) gives three ticks of 5: one at once (100 → 95), then one per second, ending
        // at 85 with the component removed.
        Assert.Equal(95, m.GetComponent<StatsVonGameObject>().Health);
        Sekunden(3);
        Assert.Equal(85, m.GetComponent<StatsVonGameObject>().Health);
        Assert.Null(m.GetComponent<Blutung>());
    }

    [Fact]
    public void ADauerBelowOneStillGivesOneTickAndResistancesLowerEachTick()
    {
        GameObject m = Monster();
        // Gift resistance 2 cuts the single 5-point poison tick, given even for Dauer 0, to 3.
        // Brennt's two ticks of 4 add 8.
        m.GetComponent<EnemyHealth>().AddMonsterResistenz(new Resistenz { Typ = SchadensartenEnum.Gift, Betrag = 2 }, 0);
        m.AddComponent<STE_Vergiftet>().Init(0, 5);
        m.AddComponent<STE_Brennt>().Init(2, 4);
        Sekunden(3);
        Assert.Equal(100 - 3 - 8, m.GetComponent<StatsVonGameObject>().Health);
    }

    [Fact]
    public void StunRootAndSlowPutBackWhatTheyTook()
    {
        GameObject m = Monster();
        var stats = m.GetComponent<StatsVonGameObject>();
        stats.Speed = 5;
        stats.Attackspeed = 0.5f;
        // The stun zeroes Speed and Attackspeed and restores both when it ends.
        m.AddComponent<STE_Betaeupt>().Init(2);
        Sekunden(0.1f);
        Assert.True(stats.isBetaeupt);
        Assert.Equal(0, stats.Speed);
        Assert.Equal(0, stats.Attackspeed);
        Sekunden(1.5f);
        Assert.False(stats.isBetaeupt);
        Assert.Equal(5, stats.Speed);
        Assert.Equal(0.5f, stats.Attackspeed);

        m.AddComponent<STE_Festgehalten>().Init(2);
        Sekunden(0.1f);
        Assert.Equal(0, stats.Speed);
        Sekunden(1.5f);
        Assert.Equal(5, stats.Speed);

        // A 40 percent slow turns 5 into 3. Speed gained meanwhile is kept: 3 + 1 becomes 6, so
        // the removed 2 is added back rather than the old value restored.
        m.AddComponent<STE_Verlangsamt>().Init(null, 3, 40);
        Sekunden(0.1f);
        Assert.Equal(3, stats.Speed, 3);
        stats.Speed += 1;
        Sekunden(2.5f);
        Assert.Equal(6, stats.Speed, 3);
        Assert.Null(m.GetComponent<STE_Verlangsamt>());
    }

    [Fact]
    public void OverlappingStunsAndRootsLeaveTheSpeedTheyFound()
    {
        GameObject m = Monster();
        var stats = m.GetComponent<StatsVonGameObject>();
        stats.Speed = 5;
        stats.Attackspeed = 0.5f;
        m.AddComponent<STE_Betaeupt>().Init(2);
        Sekunden(0.5f);
        // Overlapping stuns and a root still end at the original speed and attack speed, not at
        // the zero one effect found when it started.
        m.AddComponent<STE_Betaeupt>().Init(3);
        m.AddComponent<STE_Festgehalten>().Init(4);
        Sekunden(0.1f);
        Assert.Equal(0, stats.Speed);
        Sekunden(4);
        Assert.Equal(5, stats.Speed);
        Assert.Equal(0.5f, stats.Attackspeed);
    }

    [Fact]
    public void ConfusionWandersWhileItLastsAndIsUndoneAtItsEnd()
    {
        GameObject m = Monster();
        // Confusion moves the monster while active and clears isVerwirrt when its 3 seconds end.
        m.AddComponent<STE_Verwirrung>().Init(3);
        Sekunden(1.5f);
        Assert.True(m.GetComponent<StatsVonGameObject>().isVerwirrt);
        Assert.NotEqual(Vector3.zero, m.transform.position);
        Sekunden(1.5f);
        Assert.False(m.GetComponent<StatsVonGameObject>().isVerwirrt);
        Assert.Null(m.GetComponent<STE_Verwirrung>());
    }

    [Fact]
    public void StatusIconsOverAMonsterCountDownAndVanish()
    {
        GameObject m = Monster();
        var anzeige = m.AddComponent<EffekteueberM>();
        GameObject icon = Engine.MakePrefab(() =>
        {
            var i = new GameObject("Gift", typeof(SpriteRenderer), typeof(StatusEffekteueberMAbblinkzeit));
            i.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Gift" };
            return i;
        });
        Sekunden(0.1f);
        // Icons with lifetimes 2 and 4 become children of the monster, the second starting
        // transparent. Each leaves the list and the hierarchy when its time runs out.
        anzeige.NeuerStatusEffektGUI(icon, 2);
        anzeige.NeuerStatusEffektGUI(icon, 4);
        Assert.Equal(2, m.transform.childCount);
        Assert.Equal(0, anzeige.EffekteIconsÜberMList[1].GetComponent<SpriteRenderer>().color.a);
        Sekunden(2.5f);
        Assert.Single(anzeige.EffekteIconsÜberMList);
        Sekunden(2);
        Assert.Empty(anzeige.EffekteIconsÜberMList);
        Assert.Equal(0, m.transform.childCount);
    }
}
