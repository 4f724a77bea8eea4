using System;
using System.IO;
using System.Linq;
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

    protected static void Klick(string name, int n = 1) => Host.Run("click " + name + " " + n);
    protected static string Text(string name, int n = 1) => Host.Find(name, n).GetComponent<TMPro.TextMeshProUGUI>().text;

    protected static void NeuerHeld(string name, int rassenSchritte = 0)
    {
        Klick("NeuesSpiel");
        for (int i = 0; i < rassenSchritte; i++) Klick("NextRace");
        Host.Run("type NameInput " + name);
        Klick("Fertig");
    }
}

/// <summary>A hero (a Dwarf, Thorin) who has just entered the dungeon from the dungeon menu.</summary>
public abstract class DungeonWelt : SpielWelt
{
    protected static GameObject Spieler => GameObject.FindGameObjectWithTag("Spieler");
    protected static Playercrontroller23 Steuerung => Spieler.GetComponent<Playercrontroller23>();
    protected static HealthController Gesundheit => Spieler.GetComponent<HealthController>();
    protected static InventorySystem Inventar => GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>();
    protected static TestScript Generator => GameObject.FindGameObjectWithTag("MapGen").GetComponent<TestScript>();

    protected void Betreten(int seed = 7)
    {
        UnityEngine.Random.InitState(seed);
        NeuerHeld("Thorin", 1);
        Klick("Betreten");
    }

    /// <summary>Puts the spawned monsters and items away, so that a test meets only what it places.</summary>
    protected static void Ruhe()
    {
        foreach (GameObject o in Engine.Objects)
        {
            if (o.CompareTag("Monster") || o.CompareTag("Coin") || (o.CompareTag("objekt") && o.activeSelf)) o.SetActive(false);
        }
    }

    /// <summary>A copy of a prefab next to the hero, made active as MonsterDrop does (the start items deactivate their prefabs).</summary>
    protected static GameObject Platziere(GameObject prefab, Vector3 offset)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab, Spieler.transform.position + offset, Quaternion.identity);
        go.SetActive(true);
        return go;
    }

    protected static GameObject Monster(Vector3 offset, int art = 0) => Platziere(Generator.MonsterChanceDungeonToSpawn[art].MonsterChancePrefab, offset);
    /// <summary>A monster that stands still and does not look for the hero.</summary>
    protected static GameObject Puppe(Vector3 offset, float health = 1000)
    {
        GameObject m = Monster(offset);
        System.Linq.Enumerable.First(m.transform.Cast<Transform>(), t => t.name == "Aggression").gameObject.SetActive(false);
        Engine.RunFrame();
        var stats = m.GetComponent<StatsVonGameObject>();
        stats.Health = stats.maxHealth = health;
        stats.healthReg = 0;
        return m;
    }

    protected static GameObject Gegenstand(int art, Vector3 offset) => Platziere(Generator.ItemChanceDungeonToSpawn[art].ItemChancePrefab, offset);

    protected static string Name(GameObject o) => o == null ? null : o.name.Replace("(Clone)", "");

    protected static void Ziehe(int von, int nach) => Host.Drag(Host.Find("Item" + von), Host.Find("Slot" + nach));
}
