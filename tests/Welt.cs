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
    protected static GameObject Finde(string name) => System.Linq.Enumerable.First(Engine.Objects, o => o.name == name);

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

public abstract class HeldWelt : Welt
{
    /// <summary>The hero as the triggers and traps find it: a body, a solid box, health with its bar, the canvas and the log.</summary>
    protected static GameObject Held()
    {
        var canvas = new GameObject("canvas");
        canvas.tag = "canvas";
        var inv = canvas.AddComponent<InventorySystem>();
        inv.GoldText = new GameObject("GoldText", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        for (int i = 0; i < 40; i++) inv.itemsinInventory.Add(null);
        var log = new GameObject("SpielLog", typeof(UnityEngine.UI.Text), typeof(SpielLogScript));
        log.tag = "SpielLog";
        var held = new GameObject("Spieler", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
        held.tag = "Spieler";
        var hc = held.AddComponent<HealthController>();
        hc.healthGui = new GameObject("HealthBar", typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
        hc.HealthText = new GameObject("HealthText", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        return held;
    }

    protected static GameObject Ausloeser(string name, Vector3 position, float radius = 0.5f)
    {
        var go = new GameObject(name, typeof(CircleCollider2D));
        go.transform.position = position;
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        go.GetComponent<CircleCollider2D>().radius = radius;
        return go;
    }
}

/// <summary>The game as the example host plays it: its scenes, loaded from scene 0.</summary>
public abstract class SpielWelt : Welt
{
    protected SpielWelt()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.RunFrame();
    }

    protected static void Klick(string name, int n = 1) => Host.Click(Host.Find(name, n));
    protected static string Text(string name, int n = 1) => Host.Find(name, n).GetComponent<TMPro.TextMeshProUGUI>().text;

    protected static void NeuerHeld(string name, int rassenSchritte = 0)
    {
        Klick("NeuesSpiel");
        for (int i = 0; i < rassenSchritte; i++) Klick("NextRace");
        Host.Run("type NameInput " + name);
        Klick("Fertig");
        Engine.RunFrame();
    }
}
