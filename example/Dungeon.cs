// Scene 4, the dungeon ("test"), built in code with every object and prefab its scripts look up.
// Inspector values are the example's choice, set so that every room fits the generator's map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using TMPro;
using static Scenes;

/// <summary>
/// Build runs when scene 4 loads, as registered in Scenes.Register, and Map is what the host's map
/// command prints afterwards by reading back the tilemaps and tagged objects that Build and the
/// generator leave in the scene.
/// </summary>
public static class Dungeon
{
    /// <summary>
    /// Canvas builds exactly this many inventory slots and grows three InventorySystem lists by one
    /// entry per slot, so the lists and the slots stay the same length.
    /// </summary>
    public const int SlotCount = 40;

    public static void Build()
    {
        var cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        // An orthographic size of 10 is half the view height, so the camera shows 20 world units
        // from top to bottom.
        cam.GetComponent<Camera>().orthographicSize = 10;
        cam.transform.position = new Vector3(0, 0, -10);

        var grid = new GameObject("Grid");
        // The ground tilemap gets no collider; only the wall tilemap below can be collided with.
        Tilemap ground = new GameObject("Ground", typeof(Tilemap)).GetComponent<Tilemap>();
        ground.transform.SetParent(grid.transform);
        var wall = new GameObject("Wall", typeof(Tilemap), typeof(TilemapCollider2D));
        // The wall goes on the "Grid" layer because Spieler builds the hero's whatIsGround mask
        // from that same layer name, so the hero's ground check hits wall tiles.
        wall.layer = LayerMask.NameToLayer("Grid");
        wall.transform.SetParent(grid.transform);

        // The coin's "Coin" tag is what Map marks as '$'. Both monster prefabs share this one coin
        // prefab.
        GameObject coin = Prefab("GoldCoin", "Coin", typeof(HeilungObjekte), typeof(GoldCoinScript));
        // Each stat is written to both its current and its start field, so the item begins with
        // equal values, for example 30 and 30 health points.
        GameObject trank = Item("Heiltrank", HeilungObjekte.ObjektArt.tränke, 1, o => { o.healthPoints = o.StarthealthPoints = 30; o.manaPoints = o.StartmanaPoints = 20; });
        GameObject schwert = Item("Schwert", HeilungObjekte.ObjektArt.weaponN, 1, o => { });
        // WaffenStats is added after Item has built the object, so the sword carries both its item
        // spells (none here) and the four weapon spells.
        Weapon(schwert, Spells.Fireball, Spells.IceSpike, Spells.IceSpikeBurst3, Spells.magicArrowsMagenta1);
        GameObject helm = Item("Zauberhelm", HeilungObjekte.ObjektArt.helm, 1, o =>
        {
            o.zusätzlicheHealth = o.StartZusätzlicheHealth = 20; o.zusätzlicheMana = o.StartzusätzlicheMana = 20;
            o.zusätzlicheResistenz.Add(new Resistenz { Typ = SchadensartenEnum.Hieb, Betrag = 2 });
        }, Spells.Heilung);
        // With level 2, every spell on the boots gets spell level 2, because Item copies the
        // item's level into each spell entry.
        GameObject stiefel = Item("Blitzstiefel", HeilungObjekte.ObjektArt.stiefel, 2, o => { }, Spells.fireExplosion, Spells.flash);
        GameObject handschuh = Item("Runenhandschuh", HeilungObjekte.ObjektArt.handschuh, 3, o => { }, Spells.magicFlightBall, Spells.magicRune, Spells.Schwing);

        // The exit stays untagged, so Map finds it by its DungeonExitScript component and not by a
        // tag.
        GameObject exit = Prefab("Exit", "Untagged", typeof(DungeonExitScript));
        // This overrides the 0.4 trigger radius that Prefab gives every object, so the exit's
        // trigger is slightly larger.
        exit.GetComponent<CircleCollider2D>().radius = 0.5f;

        var mapGen = new GameObject("MapGen");
        mapGen.tag = "MapGen";
        var gen = mapGen.AddComponent<TestScript>();
        gen.ground = ground;
        // The generator gets the wall's Tilemap component, not the wall GameObject that carries
        // its collider and layer.
        gen.wall = wall.GetComponent<Tilemap>();
        gen.Exit = exit;
        gen.Width = 80;
        gen.Height = 1000;
        gen.AnzahlRäume = 5;
        gen.RaumMinGroesse = 4;
        gen.RaumMaxGroesse = 8;
        // Each theme adds two ground and two wall tiles whose names are built from the theme, for
        // example "Stein" gives "SteinBoden1", "SteinBoden2", "SteinWand1" and "SteinWand2".
        foreach (string theme in new[] { "Stein", "Moos" })
        {
            var t = new TileTheme { Name = theme };
            t.GroundTilesList.Add(Tile(theme + "Boden1"));
            t.GroundTilesList.Add(Tile(theme + "Boden2"));
            t.WallTilesList.Add(Tile(theme + "Wand1"));
            t.WallTilesList.Add(Tile(theme + "Wand2"));
            gen.TileThemes.Add(t);
        }
        // The single default tiles are the first ground and wall tile of the first theme, "Stein".
        gen.groundTile001 = gen.TileThemes[0].GroundTilesList[0];
        gen.WallTile001 = gen.TileThemes[0].WallTilesList[0];
        // The two monster chances, 0.6 and 0.4, add up to 1. The level 1 monster drops the trank
        // and the level 2 monster drops the schwert.
        gen.MonsterChanceDungeonToSpawn.Add(new MonsterChanceDungeon { MonsterSpawnChance = 0.6f, MonsterChancePrefab = Monster<Skeleton1>("Skeleton1", 1, trank, coin) });
        gen.MonsterChanceDungeonToSpawn.Add(new MonsterChanceDungeon { MonsterSpawnChance = 0.4f, MonsterChancePrefab = Monster<Zyklop1>("Zyklop1", 2, schwert, coin) });
        // The five item chances add up to 1.0 (0.4 + 0.2 + 0.2 + 0.1 + 0.1), and the entries reuse
        // the same prefabs that monsters drop and the start list holds.
        foreach (var (chance, item) in new[] { (0.4f, trank), (0.2f, schwert), (0.2f, helm), (0.1f, stiefel), (0.1f, handschuh) })
        {
            gen.ItemChanceDungeonToSpawn.Add(new ItemChanceDungeon { ItemSpawnChance = chance, ItemChancePrefab = item });
        }

        // Canvas must run before Spieler, because Spieler looks up the canvas's children by name
        // and takes Spellprefabs[0], which only Canvas fills.
        GameObject canvas = Canvas();
        Spieler(canvas);

        var log = new GameObject("SpielLog", typeof(RectTransform), typeof(Text), typeof(SpielLogScript));
        log.tag = "SpielLog";
        log.transform.position = new Vector3(300, 200, 0);

        // The start item list holds the same prefab objects (schwert, trank, helm) that the spawn
        // and drop tables refer to.
        var manager = new GameObject("DMGenManager").AddComponent<DMGenManagerScript>();
        var start = new StartItemsList();
        start.gameObjects.AddRange(new[] { schwert, trank, helm });
        manager.StartItemClassList.Add(start);
    }

    /// <summary>
    /// Every simple prefab gets a SpriteRenderer and a CircleCollider2D first, then the extra
    /// component types in the order given. Its sprite is the blank art named like the object, and
    /// its collider is a trigger of radius 0.4.
    /// </summary>
    static GameObject Prefab(string name, string tag, params Type[] types) => Engine.MakePrefab(() =>
    {
        var go = new GameObject(name, new[] { typeof(SpriteRenderer), typeof(CircleCollider2D) }.Concat(types).ToArray());
        go.tag = tag;
        go.GetComponent<SpriteRenderer>().sprite = Art(name);
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        go.GetComponent<CircleCollider2D>().radius = 0.4f;
        return go;
    });

    /// <summary>
    /// Each call creates a new Tile asset, but its sprite comes from Art, so two tiles with the
    /// same name share one sprite.
    /// </summary>
    static Tile Tile(string name)
    {
        Tile t = ScriptableObject.CreateInstance<Tile>();
        t.name = name;
        t.sprite = Art(name);
        return t;
    }

    /// <summary>An item as the inspector would hold it: its stats at its level and one cooldown entry per spell.</summary>
    static GameObject Item(string name, HeilungObjekte.ObjektArt art, float level, Action<HeilungObjekte> stats, params Spells[] itemSpells)
    {
        // The "objekt" tag is what Map marks as 'i'.
        GameObject item = Prefab(name, "objekt", typeof(HeilungObjekte));
        var h = item.GetComponent<HeilungObjekte>();
        h.ItemName = name;
        h.ItemInfo = art.ToString();
        h.objektArt = art;
        h.ItemLevel = level;
        h.StartHaltbarkeit = 10;
        // The start durability is fixed at 10, while the current value adds the level times
        // whatever HaltbarkeitLevelMulti the component already holds.
        h.Haltbarkeit = 10 + level * h.HaltbarkeitLevelMulti;
        // The per-level multipliers are zeroed so that the item's level does not scale these
        // stats; only what the stats callback sets counts.
        h.healthPointsLevelMulti = h.manaPointsLevelMulti = h.AusdauerPointsLevelMulti = 0;
        h.ZusätzlicheHealthLevelMulti = h.zusätzlicheManaLevelMulti = h.zusätzlicheAusdauerLevelMulti = 0;
        // The callback runs after the defaults and the zeroing, so its values are never
        // overwritten here.
        stats(h);
        // ItemSpells and the three lists below are parallel: entry k of each belongs to spell k.
        // For example, the Runenhandschuh's three spells give three entries, each with level 3,
        // cooldown 0 and maximum 1.
        h.ItemSpells.AddRange(itemSpells);
        foreach (Spells _ in itemSpells)
        {
            h.ItemSpellLevel.Add(level);
            h.ItemSpellAblinkzeit.Add(0);
            h.ItemSpellAblinkzeit_Max.Add(1);
        }
        // The picture is a separate prefab named after the item plus "Bild", and its sprite is the
        // art of that same name.
        h.BildFürSpieler = Engine.MakePrefab(() => new GameObject(name + "Bild", typeof(SpriteRenderer)));
        h.BildFürSpieler.GetComponent<SpriteRenderer>().sprite = Art(name + "Bild");
        return item;
    }

    static void Weapon(GameObject item, params Spells[] waffenSpells)
    {
        // Weapon spells always get level 1, whatever the item's level, and again one entry per
        // spell in each of the three parallel lists.
        var w = item.AddComponent<WaffenStats>();
        w.WaffenSchadensart = SchadensartenEnum.Hieb;
        w.StartDamage = 20;
        // The current damage starts at 20.1, slightly above the StartDamage of 20.
        w.damage = 20.1f;
        w.WaffenZeitReichweite = 0.3f;
        w.WaffenAttackSpeed = 0.3f;
        w.WaffenSpells.AddRange(waffenSpells);
        foreach (Spells _ in waffenSpells)
        {
            w.WaffenSpellLevel.Add(1);
            w.WaffenSpellAblinkzeit.Add(0);
            w.WaffenSpellAblinkzeit_Max.Add(1);
        }
    }

    /// <summary>
    /// T is the concrete StandardMonster component, so one builder serves both monster types. The
    /// loot and coin prefabs are passed in, so each monster shares them and does not copy them.
    /// </summary>
    static GameObject Monster<T>(string name, int level, GameObject loot, GameObject coin) where T : StandardMonster => Engine.MakePrefab(() =>
    {
        // The "Monster" tag set below is what Map marks as 'M'.
        var m = new GameObject(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(StatsVonGameObject));
        m.tag = "Monster";
        m.GetComponent<SpriteRenderer>().sprite = Art(name);
        m.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        var spawn = new GameObject("spawnPoint");
        spawn.transform.SetParent(m.transform);
        // The health and attack bars sit 0.7 and 0.6 units above the monster's centre.
        var bar = new GameObject("HealthBar", typeof(SpriteRenderer));
        bar.transform.SetParent(m.transform);
        bar.transform.localPosition = new Vector3(0, 0.7f, 0);
        var attackBar = new GameObject("AttackBar", typeof(SpriteRenderer));
        attackBar.transform.SetParent(m.transform);
        attackBar.transform.localPosition = new Vector3(0, 0.6f, 0);
        // The aggression child is a trigger with BoundaryCollision. Its radius is not set here.
        var sicht = new GameObject("Aggression", typeof(CircleCollider2D), typeof(BoundaryCollision));
        sicht.GetComponent<CircleCollider2D>().isTrigger = true;
        sicht.transform.SetParent(m.transform);

        // Both monster types get a projectile object named after the monster but driven by the
        // same NahkampfGeschossSkeleton1 script, with a 0.3 trigger radius.
        var geschoss = new GameObject(name + "Geschoss", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(NahkampfGeschossSkeleton1));
        geschoss.GetComponent<CircleCollider2D>().isTrigger = true;
        geschoss.GetComponent<CircleCollider2D>().radius = 0.3f;

        T monster = m.AddComponent<T>();
        monster.MonsterName = name;
        monster.Level = level;
        monster.gegnerVerfolgen = true;
        // The stats scale with the level: level 1 gives 40 health and 4 damage, and level 2 gives
        // 60 health and 8 damage.
        monster.StartMaxhealthPoints = 20 + 20 * level;
        monster.StartSchadenPoints = 4 * level;
        monster.StartAttackZeitReichweitePoints = 0.2f;
        monster.StartAggressionReichweitePoints = 6;
        monster.StartperiodOfHealthRegPoints = 1;
        monster.StarthealthRegPoints = 1;
        monster.StartSpeedPoints = 2;
        monster.Geschoss = geschoss;
        monster.spawnPoint = spawn.transform;
        monster.AttackGuiM = attackBar;
        // InitLevel runs only after every start value and reference above has been assigned.
        monster.InitLevel();
        var health = m.AddComponent<EnemyHealth>();
        health.healthGuiMonster = bar;
        // There are two resistances: Stich is reduced by a flat 2, and Frost by 50 with inProzent
        // set.
        health.MonsterResistenzenList.Add(new Resistenz { Typ = SchadensartenEnum.Stich, Betrag = 2 });
        health.MonsterResistenzenList.Add(new Resistenz { Typ = SchadensartenEnum.Frost, Betrag = 50, inProzent = true });
        // The AttackBarM component and the monster share the same attack bar object.
        m.AddComponent<AttackBarM>().AttackGuiM = attackBar;
        var drop = m.AddComponent<MonsterDrop>();
        drop.WhatToDrop.Add(loot);
        // The gold drop is five per level, so 5 for the level 1 monster and 10 for the level 2
        // monster.
        drop.WieVielGoldDrop = 5 * level;
        drop.GoldCoinGameobjekt = coin;
        m.AddComponent<EffekteueberM>();
        return m;
    });

    static GameObject Canvas()
    {
        // Ui's two numbers are a position, not a size, so the canvas is placed at (960, 540).
        var canvas = Ui("Canvas", null, 960, 540);
        canvas.tag = "canvas";
        var inv = canvas.AddComponent<InventorySystem>();
        var spells = canvas.AddComponent<Spellsprefabslist>();

        // GUI_Manager's InventarArmor: the slot panels, shown while paused (ItemDragHandler orders them at indices 2-4).
        var panels = Ui("InventarArmor", canvas.transform, 1500, 600);
        Ui("InventarHintergrund", panels.transform, 1500, 600, typeof(Image));
        Ui("InventarRahmen", panels.transform, 1500, 600, typeof(Image));
        var left = Ui("LeftSlots", panels.transform, 1300, 600);
        var right = Ui("RightSlots", panels.transform, 1700, 600);
        var bag = Ui("BagbackSlots", panels.transform, 1500, 200);
        // Slots are numbered from 1. Slots 8 to 15 go to RightSlots, 36 to 40 to BagbackSlots, and
        // all others to LeftSlots. For example, slot 9 goes right and slot 16 goes left.
        for (int i = 1; i <= SlotCount; i++)
        {
            GameObject panel = i >= 36 ? bag : i >= 8 && i < 16 ? right : left;
            // Slots form rows of eight, 100 apart. For slot 36, x = 1100 + (35 % 8) * 100 = 1400
            // and y = 1000 - (35 / 8) * 100 = 600.
            var slot = Ui("Slot" + i, panel.transform, 1100 + ((i - 1) % 8) * 100, 1000 - ((i - 1) / 8) * 100, typeof(BoxCollider2D), typeof(Image));
            slot.tag = "slot";
            // An 80 by 80 collider inside the 100 spacing leaves a gap between neighbouring slots.
            slot.GetComponent<BoxCollider2D>().size = new Vector2(80, 80);
            // The item image sits at its slot's position and starts fully transparent, so an empty
            // slot shows nothing.
            var item = Ui("Item" + i, slot.transform, slot.transform.position.x, slot.transform.position.y, typeof(Image), typeof(ItemDragHandler));
            item.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            // These three lists grow in step, so index k of each belongs to slot k + 1.
            inv.SlotsUi.Add(item);
            inv.itemsinInventory.Add(null);
            inv.ArmorInventoryPrefabs.Add(null);
        }
        // The panels are hidden once built. Spieler's Teil still finds them, but Host.Find, which
        // only sees active objects, cannot click or drag a slot until the panels are shown.
        panels.SetActive(false);
        inv.SpellSlotUISelectedSprite = Art("SpellSlotAusgewaehlt");
        inv.SpellSlotUIBorderNormalSprite = Art("SpellSlotRahmen");
        inv.SpellSlotsUIBackground = Art("SpellSlotLeer");
        inv.none = Art("Leer");
        // Ten spell slots sit 90 apart, from x = 590 to 1400. Their key caption is i % 10, so the
        // slots read 1 to 9 and then 0.
        for (int i = 1; i <= 10; i++)
        {
            var slot = Ui("SpellSlot" + i, canvas.transform, 500 + i * 90, 60, typeof(Image));
            slot.GetComponent<Image>().sprite = inv.SpellSlotsUIBackground;
            Ui("SpellTaste" + i, slot.transform, 500 + i * 90, 60, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = (i % 10).ToString();
            // The cooldown image starts with no fill.
            Ui("SpellCooldown" + i, slot.transform, 500 + i * 90, 60, typeof(Image)).GetComponent<Image>().fillAmount = 0;
            inv.SpellSlotsUI.Add(slot);
            // The frame is a sibling on the canvas, not a child of the slot, placed at the same
            // position.
            var rahmen = Ui("SpellRahmen" + i, canvas.transform, 500 + i * 90, 60, typeof(Image));
            rahmen.GetComponent<Image>().sprite = inv.SpellSlotUIBorderNormalSprite;
            inv.SpellSlotsUISelected.Add(rahmen);
            // These three spell lists gain one entry per spell slot, so all of them end with ten
            // entries.
            inv.SpellsAblinkzeit.Add(0);
            inv.SpellsAblinkzeit_Max.Add(1);
            inv.SpellsLevelList.Add(0);
        }
        inv.GoldText = Ui("GoldText", canvas.transform, 1800, 1040, typeof(Text)).GetComponent<Text>();
        inv.BildItem = Ui("BildItem", canvas.transform, 1300, 150, typeof(Image)).GetComponent<Image>();
        inv.ItemInfoText = Label("ItemInfoText", canvas.transform, 1500, 150);

        // Spieler finds these bars and texts by name, so their names must not change.
        Ui("HealthBar", canvas.transform, 200, 1040, typeof(Image));
        Ui("HealthText", canvas.transform, 200, 1010, typeof(Text));
        Ui("ManaBar", canvas.transform, 200, 980, typeof(Image));
        Ui("ManaText", canvas.transform, 200, 950, typeof(Text));
        Ui("AusdauerBar", canvas.transform, 200, 920, typeof(Image));
        string[] labels = { "UiHandLinks", "UiHandRechts", "UiSlot1", "UiSlot2", "UiSlot3" };
        string[] captions = { "H", "J", "K", "Q", "E" };
        // The two arrays are paired by index, so "UiHandLinks" shows "H" and "UiSlot3" shows "E".
        for (int i = 0; i < labels.Length; i++) Ui(labels[i], canvas.transform, 100 + i * 60, 60, typeof(Text)).GetComponent<Text>().text = captions[i];
        Label("PanelGamePaused", canvas.transform, 960, 540, "Pause");
        Ui("ArmorInventar", canvas.transform, 1300, 600, typeof(Image));
        Ui("BackbagInventory", canvas.transform, 1500, 200, typeof(Image));

        // The order matters: the fireball must be the first entry, because Spieler uses
        // Spellprefabs[0] as the hero's fireball prefab.
        spells.Spellprefabs.Add(Engine.MakePrefab(() =>
        {
            var fireball = new GameObject("Fireball", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Fireball));
            fireball.GetComponent<CircleCollider2D>().isTrigger = true;
            fireball.GetComponent<CircleCollider2D>().radius = 0.3f;
            return fireball;
        }));
        spells.Spellprefabs.Add(Engine.MakePrefab(() =>
        {
            var ball = new GameObject("magic_FlightBall", typeof(SpriteRenderer), typeof(magic_FlightBall));
            ball.GetComponent<magic_FlightBall>().searchingRadius = 3;
            ball.GetComponent<magic_FlightBall>().moveSpeed = 4;
            ball.GetComponent<magic_FlightBall>().Zap = new GameObject("magic_FlightBallZap", typeof(SpriteRenderer), typeof(magic_FlightBallZap));
            return ball;
        }));
        spells.Spellprefabs.Add(Engine.MakePrefab(() =>
        {
            var rune = new GameObject("magic_Rune", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(magic_Rune));
            rune.GetComponent<CircleCollider2D>().isTrigger = true;
            rune.GetComponent<CircleCollider2D>().radius = 1;
            return rune;
        }));
        spells.Spellprefabs.Add(Engine.MakePrefab(() =>
        {
            var explosion = new GameObject("fire_explosion", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Animator), typeof(fire_explosion));
            explosion.GetComponent<CircleCollider2D>().isTrigger = true;
            // The animator plays "fire_explosion" for half a second, and the explosion script is
            // given that same animator.
            explosion.GetComponent<Animator>().stateName = "fire_explosion";
            explosion.GetComponent<Animator>().stateLength = 0.5f;
            explosion.GetComponent<fire_explosion>().anim = explosion.GetComponent<Animator>();
            return explosion;
        }));
        string[] icons = { "IconFireball", "IconHeilung", "IconIceSpike", "IconIceSpikeBurst3", "IconIceSpikeBurst360", "IconMagicArrows", "IconFlightBall", "IconRune", "IconFireExplosion", "IconFlash" };
        // The ten icon sprites are added in the order the names are listed.
        spells.SpellUIIcon.AddRange(icons.Select(Art));
        return canvas;
    }

    /// <summary>The hero, pointed at the canvas parts that its scripts use.</summary>
    static GameObject Spieler(GameObject canvas)
    {
        // Both components come from Canvas, so Canvas must already have run.
        var inv = canvas.GetComponent<InventorySystem>();
        var spells = canvas.GetComponent<Spellsprefabslist>();
        // Teil requires the object's root to be the canvas, so a name such as "HealthBar" matches
        // the canvas bar and not a monster's child of that name. First throws if no such object
        // exists.
        GameObject Teil(string name) => Engine.Objects.First(o => o.name == name && o.transform.root == canvas.transform);
        var spieler = new GameObject("Spieler", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator));
        spieler.tag = "Spieler";
        // The hero goes on the "Player" layer, while its ground check uses the "Grid" layer of the
        // wall.
        spieler.layer = LayerMask.NameToLayer("Player");
        spieler.GetComponent<SpriteRenderer>().sprite = Art("Held");
        spieler.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        // Kind creates an empty child at the given local offset, for example groundCheck half a
        // unit below the hero.
        GameObject Kind(string name, Transform parent, float x, float y)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }
        GameObject spawn = Kind("spawnPoint", spieler.transform, 0, 0);
        GameObject groundCheck = Kind("groundCheck", spieler.transform, 0, -0.5f);
        GameObject waffenrooter = Kind("Waffenrooter", spieler.transform, 0.3f, 0);
        GameObject partikel = Kind("PartikelSystemSpieler", spieler.transform, 0, 0);
        // The plain particle object starts inactive, while the turning one stays active.
        partikel.SetActive(false);
        GameObject drehen = Kind("PartikelSystemSpielerDrehen", spieler.transform, 0, 0);
        // Each emitter is a child of the turning particle object, with a burst count and spread
        // angle. For example, IceSpikeBurst3 fires 3 spread over 15.
        GameObject Emitter(string name, int count, float spread, params Type[] scripts)
        {
            GameObject e = Kind(name, drehen.transform, 0, 0);
            var ps = e.AddComponent<ParticleSystem>();
            ps.burstCount = count;
            ps.spreadAngle = spread;
            foreach (Type t in scripts) e.AddComponent(t);
            return e;
        }
        spells.PartikelSpielerSystem = partikel;
        spells.IceSpike = Emitter("IceSpike", 1, 0, typeof(IceSpikeScript));
        spells.IceSpikeBurst3 = Emitter("IceSpikeBurst3", 3, 15, typeof(IceSpikeScript));
        spells.FireMagicArrowMagenta1 = Emitter("FireMagicArrowMagenta1", 5, 8, typeof(MagicArrowMagenta1));
        // The healing emitter gets no script, only its particle settings.
        spells.HeilungsPartikel = Emitter("HeilungsPartikel", 8, 45);
        // The inventory and the controller below share the same spawn point transform.
        inv.spawnPoint = spawn.transform;

        var pc = spieler.AddComponent<Playercrontroller23>();
        pc.speed = 0.1f;
        pc.ManaGui = Teil("ManaBar").GetComponent<Image>();
        pc.ManaText = Teil("ManaText").GetComponent<Text>();
        pc.AusdauerGui = Teil("AusdauerBar").GetComponent<Image>();
        pc.spawnPoint = spawn.transform;
        pc.groundCheck = groundCheck.transform;
        // The mask has only the bit of the "Grid" layer set, which is the layer the wall tilemap
        // was given.
        pc.whatIsGround = 1 << LayerMask.NameToLayer("Grid");
        pc.Waffenrooter = waffenrooter;
        pc.PartikelSystemSpielerGameObject = partikel;
        pc.PartikelSystemSpielerGameObjectDrehen = drehen;
        // The controller receives the canvas GameObject that carries InventorySystem, not the
        // component itself.
        pc.InventorySystem = canvas;
        pc.waffenZeitReichweite = 0.06f;
        pc.waffenAttackSpeed = 0.1f;
        pc.waffenStatsDamage = 1;
        pc.NahkampfPrefab = Engine.MakePrefab(() =>
        {
            var hieb = new GameObject("Nahkampf", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Nahkampf));
            hieb.GetComponent<CircleCollider2D>().isTrigger = true;
            return hieb;
        });
        pc.fireballPrefab = spells.Spellprefabs[0];

        var hc = spieler.AddComponent<HealthController>();
        hc.healthGui = Teil("HealthBar").GetComponent<Image>();
        hc.HealthText = Teil("HealthText").GetComponent<Text>();

        // The GUI manager's fields are all found by name on the canvas, including the hidden
        // InventarArmor panel and its slot groups.
        var gui = spieler.AddComponent<GUI_Manager>();
        gui.UiHandLinks = Teil("UiHandLinks");
        gui.UiHandRechts = Teil("UiHandRechts");
        gui.UiSlot1 = Teil("UiSlot1");
        gui.UiSlot2 = Teil("UiSlot2");
        gui.UiSlot3 = Teil("UiSlot3");
        gui.PanelGamePaused = Teil("PanelGamePaused");
        gui.InventarArmor = Teil("InventarArmor");
        gui.ArmorInventar = Teil("ArmorInventar").GetComponent<Image>();
        gui.BackbagInventory = Teil("BackbagInventory");
        gui.LeftSlots = Teil("LeftSlots");
        gui.RightSlots = Teil("RightSlots");
        gui.BagbackSlots = Teil("BagbackSlots");
        return spieler;
    }

    /// <summary>The dungeon's tilemaps as characters: # wall, . ground, @ hero, M monster, i item, $ coin, E exit.
    /// It shows the largest connected piece of the map, the chain of rooms.</summary>
    public static string Map()
    {
        // Both lookups go by name, so in scenes without these tilemaps Map returns the "no dungeon
        // here" line.
        Tilemap ground = Engine.Objects.FirstOrDefault(o => o.name == "Ground")?.GetComponent<Tilemap>();
        Tilemap wall = Engine.Objects.FirstOrDefault(o => o.name == "Wall")?.GetComponent<Tilemap>();
        if (ground == null || wall == null) return "no dungeon here\n";
        // Wall and ground cells are merged into one set, so a tile that appears in both counts
        // once.
        var cells = new HashSet<Vector3Int>(ground.Cells.Concat(wall.Cells));
        var best = new List<Vector3Int>();
        var seen = new HashSet<Vector3Int>();
        foreach (Vector3Int c in cells)
        {
            // Cells are marked as seen when pushed, so each cell enters exactly one piece and is
            // never pushed twice.
            if (!seen.Add(c)) continue;
            var piece = new List<Vector3Int>();
            var todo = new Stack<Vector3Int>(new[] { c });
            while (todo.Count > 0)
            {
                Vector3Int p = todo.Pop();
                piece.Add(p);
                // Only the four side neighbours connect, so cells that touch only at a corner form
                // separate pieces.
                foreach (var n in new[] { new Vector3Int(p.x + 1, p.y), new Vector3Int(p.x - 1, p.y), new Vector3Int(p.x, p.y + 1), new Vector3Int(p.x, p.y - 1) })
                {
                    if (cells.Contains(n) && seen.Add(n)) todo.Push(n);
                }
            }
            // A strictly larger piece replaces the best one, so on a tie the piece found first is
            // kept.
            if (piece.Count > best.Count) best = piece;
        }
        if (best.Count == 0) return "no dungeon here\n";
        // The printed area is the bounding box of the largest piece. Cells inside that box but in
        // no tilemap print as spaces.
        int minX = best.Min(c => c.x), maxX = best.Max(c => c.x), minY = best.Min(c => c.y), maxY = best.Max(c => c.y);
        var marks = new Dictionary<(int, int), char>();
        void Mark(IEnumerable<GameObject> objects, char ch)
        {
            // Positions are floored to cells, so x = -0.5 falls in cell -1 and x = 2.9 in cell 2.
            // Later marks overwrite earlier ones in the same cell.
            foreach (GameObject o in objects) marks[((int)Math.Floor(o.transform.position.x), (int)Math.Floor(o.transform.position.y))] = ch;
        }
        // The order sets the priority: '@' beats 'E', which beats 'M', then '$', then 'i'.
        Mark(GameObject.FindGameObjectsWithTag("objekt"), 'i');
        Mark(GameObject.FindGameObjectsWithTag("Coin"), '$');
        Mark(GameObject.FindGameObjectsWithTag("Monster"), 'M');
        Mark(Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<DungeonExitScript>() != null), 'E');
        Mark(GameObject.FindGameObjectsWithTag("Spieler"), '@');
        var sb = new StringBuilder($"x {minX} to {maxX} (left to right), y {maxY} to {minY} (top to bottom)\n");
        for (int y = maxY; y >= minY; y--)
        {
            for (int x = minX; x <= maxX; x++)
            {
                var cell = new Vector3Int(x, y, 0);
                // In a cell, a mark beats a wall, and a wall beats ground.
                sb.Append(marks.TryGetValue((x, y), out char m) ? m : wall.GetTile(cell) != null ? '#' : ground.GetTile(cell) != null ? '.' : ' ');
            }
            sb.Append('\n');
        }
        return sb.ToString();
    }
}
