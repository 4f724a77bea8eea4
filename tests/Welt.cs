using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in a new, empty world with its own data folder; the engine is one static world.</summary>
public abstract class Welt : IDisposable
{
    protected readonly string Daten = Path.Combine(Path.GetTempPath(), "dungeon-test-" + Guid.NewGuid().ToString("N"));

    protected Welt()
    {
        Engine.Reset();
        Engine.PersistentDataPath = Daten;
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(Daten)) Directory.Delete(Daten, true);
    }

    protected static void Sekunden(float s) => Engine.RunSeconds(s);

    /// <summary>A monster as the status effects and spells find it: stats, health with its bar, a sprite.</summary>
    protected static GameObject Monster(float health = 100)
    {
        var m = new GameObject("Monster", typeof(SpriteRenderer), typeof(StatsVonGameObject));
        m.tag = "Monster";
        var stats = m.GetComponent<StatsVonGameObject>();
        stats.Health = stats.maxHealth = health;
        m.AddComponent<EnemyHealth>().healthGuiMonster = new GameObject("Bar");
        return m;
    }
}
