// The game's scenes, built in code as the engine would load them from scene files: the objects, tags
// and inspector values each script looks up. Art is blank sprites named as the scripts expect.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static partial class Scenes
{
    /// <summary>
    /// Races and RaceMerkmale are read with the same index, so both must keep ten entries in
    /// matching order.
    /// </summary>
    public static readonly string[] Races = { "Human", "Dwarf", "Elf", "Gnome", "Halfing", "Kobold", "Minotaur", "Ogre", "Spriggan", "Troll" };

    static readonly string[] RaceMerkmale =
    {
        "+5% Leben, +1 Lebensregeneration, +5% Mana, +1 Manaregeneration",
        "+5% Leben, +1 Lebensregeneration, 2% Resistenz gegen Wucht, Hitze und Feuer",
        "+5% Mana, +1 Manaregeneration, 2% Resistenz gegen Magie, Gleissend und Psychisch",
        "+5% Mana, +1 Manaregeneration, +5% Tempo, 2% Resistenz gegen Heiligen und Elektro",
        "+5% Leben, +1 Lebensregeneration, +3 Ausdauer, Resistenz gegen Frost und Magie",
        "+1 Ausdauer, +2 Ausdauerregeneration, Resistenz gegen Gift und Säure",
        "+5% Leben, +1 Lebensregeneration, +1 Ausdauer, Resistenz gegen Wucht, Hieb und Stich",
        "+10% Leben, +5 Lebensregeneration",
        "+6% Leben, Resistenz gegen Schall und Nektrotisch",
        "+6% Leben, +1 Lebensregeneration, 3% Resistenz gegen Frost"
    };

    /// <summary>
    /// The cache holds one sprite per name for the whole run, across all scene loads.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>A blank placeholder sprite with the name the scripts look for.</summary>
    public static Sprite Art(string name)
    {
        // The first request creates the sprite, and later requests return that same instance, so
        // two calls to Art("Held") give one object.
        if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite { name = name };
        return s;
    }

    public static void Register()
    {
        // These indices are the numbers used with Engine.LoadScene, with scene 0 loaded first by
        // Program.
        Engine.RegisterScene(0, "MainMenu", MainMenu);
        Engine.RegisterScene(1, "Laden", Laden);
        Engine.RegisterScene(2, "CharacterCreation", CharacterCreation);
        Engine.RegisterScene(3, "DMMenu", DungeonMenu);
        Engine.RegisterScene(4, "test", Dungeon.Build);
    }

    public static GameObject Ui(string name, Transform parent, float x, float y, params Type[] types)
    {
        // RectTransform is always the first component, followed by the requested types.
        var go = new GameObject(name, types.Prepend(typeof(RectTransform)).ToArray());
        // Without a parent, the object stays at the root of the scene.
        if (parent != null) go.transform.SetParent(parent);
        // The position is set after parenting, so x and y are world positions and not offsets from
        // the parent.
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Label(string name, Transform parent, float x, float y, string text = "")
    {
        GameObject go = Ui(name, parent, x, y, typeof(TextMeshProUGUI));
        go.GetComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    /// <summary>
    /// The caption is the button's label text, and the action is its only click listener.
    /// </summary>
    public static GameObject Knopf(string name, Transform parent, float x, float y, string caption, Action onClick)
    {
        GameObject go = Label(name, parent, x, y, caption);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static GameObject MainCamera()
    {
        var cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static void MainMenu()
    {
        MainCamera();
        var canvas = Ui("Canvas", null, 960, 540);
        var menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        menu.VersionText = Label("VersionText", canvas.transform, 1800, 40);
        Knopf("NeuesSpiel", canvas.transform, 960, 700, "Neues Spiel", menu.neuesSpiel);
        Knopf("Laden", canvas.transform, 960, 600, "Laden", menu.LadeSpiel);
        Knopf("Beenden", canvas.transform, 960, 500, "Beenden", menu.QuitGame);
        var resRef = new GameObject("ResRef");
        resRef.tag = "ResRef";
        // RaceSprites follows the order of Races, so index i is the art named after race i.
        resRef.AddComponent<ResourceReferencesScript>().RaceSprites = Races.Select(Art).ToList();
    }

    static void Laden()
    {
        MainCamera();
        var canvas = Ui("Canvas", null, 960, 540);
        var scrollView = Ui("Scroll View", canvas.transform, 960, 540, typeof(ScrollRect));
        var viewport = Ui("Viewport", scrollView.transform, 960, 540);
        var panel = Ui("GameSessionPanel", viewport.transform, 960, 540);
        // There is a single row under the panel, with name and race labels as its children.
        var row = Ui("GameSessionRow", panel.transform, 960, 540, typeof(Button));
        Label("HeroName", row.transform, 800, 540);
        Label("HeroRaceKlasse", row.transform, 1100, 540);
        var laden = new GameObject("LadenMenu").AddComponent<LadenMenuScript>();
        laden.GameSessionPanel = panel;
        Knopf("Zurueck", canvas.transform, 200, 100, "Zurück", laden.BackToMM);
    }

    static void CharacterCreation()
    {
        MainCamera();
        var canvas = Ui("Canvas", null, 960, 540);
        var cc = new GameObject("CCMenu").AddComponent<CCMenuScript>();
        cc.CCMenuPlayerImage = Ui("CCMenuPlayerImage", canvas.transform, 400, 540, typeof(Image));
        cc.CCMenuRaceText = Label("CCMenuRaceText", canvas.transform, 960, 800);
        cc.CCMenuRaceMerkmalText = Label("CCMenuRaceMerkmalText", canvas.transform, 960, 740);
        cc.CCMenuKlasseText = Label("CCMenuKlasseText", canvas.transform, 960, 500);
        cc.CCMenuKlasseMerkmalText = Label("CCMenuKlasseMerkmalText", canvas.transform, 960, 440);
        cc.CCMenuPlayerNameTextInput = Label("NameInput", canvas.transform, 960, 300);
        // Each race entry takes its name, its art and its text from the same index of the two
        // arrays.
        for (int i = 0; i < Races.Length; i++)
        {
            cc.CCRaceList.Add(new CCRace { RaceName = Races[i], RaceImage = Art(Races[i]), RaceMerkmale = RaceMerkmale[i] });
        }
        // Three classes are offered, in this order.
        cc.CCKlasseList.Add(new CCKlasse { KlasseName = "Krieger", KlasseMerkmal = "Kämpft mit Waffen im Nahkampf" });
        cc.CCKlasseList.Add(new CCKlasse { KlasseName = "Magier", KlasseMerkmal = "Wirkt Zauber aus der Ferne" });
        cc.CCKlasseList.Add(new CCKlasse { KlasseName = "Waldläufer", KlasseMerkmal = "Schnell und ausdauernd" });
        // The buttons' names are what the host's click command uses to find them.
        Knopf("PrevRace", canvas.transform, 700, 800, "<", cc.PrevRace);
        Knopf("NextRace", canvas.transform, 1220, 800, ">", cc.NextRace);
        Knopf("PrevKlasse", canvas.transform, 700, 500, "<", cc.PrevKlasse);
        Knopf("NextKlasse", canvas.transform, 1220, 500, ">", cc.NextKlasse);
        Knopf("Fertig", canvas.transform, 960, 150, "Fertig", cc.fertig);
    }

    static void DungeonMenu()
    {
        MainCamera();
        var canvas = Ui("Canvas", null, 960, 540);
        var dm = new GameObject("DMMenu").AddComponent<DMMenu>();
        dm.DMPLayerImageBody = Ui("DMPLayerImageBody", canvas.transform, 400, 540, typeof(Image));
        dm.DMCurrentDungeonLevelText = Label("DMCurrentDungeonLevelText", canvas.transform, 960, 700);
        Knopf("Minus", canvas.transform, 860, 700, "-", dm.RemoveDungeonLevel);
        Knopf("Plus", canvas.transform, 1060, 700, "+", dm.AddDungeonLevel);
        // The entry button is wired to entryDungeon.
        Knopf("Betreten", canvas.transform, 960, 500, "Betreten", dm.entryDungeon);
        Knopf("Speichern", canvas.transform, 960, 400, "Speichern", dm.SaveGame);
        Knopf("Zurueck", canvas.transform, 200, 100, "Zurück", dm.BackToMM);
    }
}
