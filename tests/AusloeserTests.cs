/*
 * Drives trigger, menu and face-highlight components through the test world. Each test builds
 * objects, advances time with RunFrame or Sekunden, and then checks which scene loaded, the health
 * text, a flag or a colour. Scene loads are seen through the static geladen, which the callbacks
 * registered by Szenen set to the index of the scene they run; -1 means nothing loaded. Tests that
 * read console output swap Console.Out for a StringWriter and restore standard output in finally,
 * so a failed assertion still leaves the console usable.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AusloeserTests : HeldWelt
{
    /// <summary>
    /// Shared by every test in this class; Szenen sets it back to -1, so a test sees only its own
    /// loads.
    /// </summary>
    static int geladen;

    void Szenen()
    {
        geladen = -1;
        Engine.RegisterScene(0, "start", () => geladen = 0);
        Engine.RegisterScene(3, "drei", () => geladen = 3);
        Engine.RegisterScene(4, "test", () => geladen = 4);
    }

    [Fact]
    public void TouchingALevelTriggerLoadsItsScene()
    {
        Szenen();
        GameObject held = Held();
        Ausloeser("Ziel", new Vector3(5, 0, 0)).AddComponent<nextlevel>().NächstesLevel = 3;
        Ausloeser("Tod", new Vector3(-5, 0, 0)).AddComponent<Neustart>();
        Engine.RunFrame();
        // At 10 units per second the hero covers the 5 units to Ziel in about 0.5 s of the 0.6 s
        // run, moving away from Tod at -5.
        held.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        Sekunden(0.6f);
        Assert.Equal(3, geladen);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void NeustartReloadsTestAndIgnoresOtherTags()
    {
        Szenen();
        Ausloeser("Tod", Vector3.zero).AddComponent<Neustart>();
        var fremder = new GameObject("Monster", typeof(Rigidbody2D), typeof(BoxCollider2D));
        Sekunden(0.2f);
        Assert.Equal(-1, geladen);
        // Tagging the object while it already overlaps Tod still loads nothing. Only leaving and
        // entering again with the tag set, in the next steps, makes Neustart load scene 4.
        fremder.tag = "Spieler";
        Sekunden(0.2f);
        Assert.Equal(-1, geladen);
        fremder.transform.position = new Vector3(9, 0, 0);
        Sekunden(0.1f);
        fremder.transform.position = Vector3.zero;
        Sekunden(0.1f);
        Assert.Equal(4, geladen);
    }

    [Fact]
    public void AClickReloadsTheFirstLoadedScene()
    {
        Szenen();
        Engine.LoadScene(3);
        var knopf = new GameObject("Reset").AddComponent<LevelReset>();
        knopf.OnPointerClick(new PointerEventData());
        // Cleared after the click, so the 3 seen below comes from the load the click leaves for
        // the next frame, not from the LoadScene call above.
        geladen = -1;
        Engine.RunFrame();
        Assert.Equal(3, geladen);
    }

    [Fact]
    public void TrapsHitOnEntryThenOncePerPeriodWhileTheHeroStays()
    {
        GameObject held = Held();
        var falle = Ausloeser("Falle", new Vector3(0.5f, 0, 0)).AddComponent<CollisionDamage>();
        falle.damage = 10;
        falle.Schadensart = SchadensartenEnum.Stich;
        falle.ZeitWiederholperiode = 1;
        Sekunden(0.1f);
        // 10 less the hero's 3 flat Stich resistance; the stay in the next step falls in the hero's
        // 0.1 s grace, and the first regeneration comes only 2 s after the start.
        Assert.Equal("(93/100)", held.GetComponent<HealthController>().HealthText.text);
        // At 0.9 s after entry the 1 s period has not run out, so health stays 93. By 1.2 s it
        // has, and one more 7-point hit gives 86.
        Sekunden(0.8f);
        Assert.Equal("(93/100)", held.GetComponent<HealthController>().HealthText.text);
        Sekunden(0.3f);
        Assert.Equal("(86/100)", held.GetComponent<HealthController>().HealthText.text);
        Assert.Contains("7 Schaden", GameObject.FindGameObjectWithTag("SpielLog").GetComponent<Text>().text);
    }

    [Fact]
    public void KnockbackPushesAndTheChestFlagFollowsWhatTouchesIt()
    {
        var kiste = Ausloeser("Kiste", Vector3.zero).AddComponent<Chest>();
        var stein = new GameObject("Stein", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(RückstossKomponent));
        stein.transform.position = new Vector3(3, 0, 0);
        Engine.RunFrame();
        Assert.False(kiste.SpielerAnChest);
        // The stone is pushed toward -x from x = 3 with strength 10. Within 0.3 s it is crossing
        // the chest at 0 and sets the flag, though it is no hero; 0.3 s later it is past -3 and
        // the flag is cleared again.
        stein.GetComponent<RückstossKomponent>().doRückstoss(new Vector3(-1, 0, 0), 10, false);
        Sekunden(0.3f);
        Assert.True(kiste.SpielerAnChest);
        Sekunden(0.3f);
        Assert.False(kiste.SpielerAnChest);
        Assert.True(stein.transform.position.x < -3);
    }
}

public class MenuHilfenTests : Welt
{
    [Fact]
    public void CameraSwitchShowsOneObjectAtATimeAndWrapsRound()
    {
        var label = new GameObject("Label", typeof(Text)).GetComponent<Text>();
        var a = new GameObject("A");
        var b = new GameObject("B");
        var host = new GameObject("Switch");
        // The host stays inactive while objects and text are assigned, so its activation sees both
        // fields; activating it shows A first.
        host.SetActive(false);
        var sw = host.AddComponent<CameraSwitch>();
        sw.objects = new[] { a, b };
        sw.text = label;
        host.SetActive(true);
        Assert.Equal("A", label.text);
        sw.NextCamera();
        Assert.Equal("B", label.text);
        Assert.False(a.activeSelf);
        // With two objects the second call wraps back to the first, showing A again and hiding B.
        sw.NextCamera();
        Assert.Equal("A", label.text);
        Assert.True(a.activeSelf);
        Assert.False(b.activeSelf);
    }

    [Fact]
    public void SceneLoaderTurnsThePauseMenuOffThenLoadsAndHandsUrlsOn()
    {
        int geladen = -1;
        Engine.RegisterScene(2, "Weiter", () => geladen = 2);
        var loader = new GameObject("Loader");
        // The loader starts inactive, so the PauseMenu child is in place before its component
        // activates.
        loader.SetActive(false);
        var menu = new GameObject("PauseMenu", typeof(PauseMenu));
        menu.transform.SetParent(loader.transform);
        var sl = loader.AddComponent<SceneAndURLLoader>();
        loader.SetActive(true);
        // Time is frozen first, so the check after SceneLoad shows that it sets timeScale back to
        // 1; the scene itself loads only on the next frame.
        Time.timeScale = 0;
        var ausgabe = new StringWriter();
        Console.SetOut(ausgabe);
        try
        {
            sl.SceneLoad("Weiter");
            Assert.False(menu.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Engine.RunFrame();
            Assert.Equal(2, geladen);
            sl.LoadURL("https://example.org/hilfe");
        }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        Assert.Contains("https://example.org/hilfe", ausgabe.ToString());
    }

    [Fact]
    public void MenuLoaderSpawnsTheMenuPrefabAndADropOutsideItsRectIsLogged()
    {
        GameObject prefab = Engine.MakePrefab(() => new GameObject("Menu"));
        var host = new GameObject("Loader");
        host.SetActive(false);
        host.AddComponent<MenuSceneLoader>().menuUI = prefab;
        host.SetActive(true);
        // Activation instantiates the prefab, and the copy takes the usual (Clone) suffix.
        Assert.NotNull(Finde("Menu(Clone)"));

        var feld = new GameObject("Feld", typeof(RectTransform), typeof(ItemDropHandler));
        feld.transform.position = new Vector3(100, 100, 0);
        var ausgabe = new StringWriter();
        Console.SetOut(ausgabe);
        try
        {
            // The mouse at (110, 100) counts as inside the field's rect placed at (100, 100), so a
            // drop there logs nothing. At (400, 100) it is outside, and the drop is logged.
            Input.SetMousePosition(new Vector3(110, 100, 0));
            Engine.RunFrame();
            feld.GetComponent<ItemDropHandler>().OnDrop(new PointerEventData());
            Assert.DoesNotContain("Drop Item", ausgabe.ToString());
            Input.SetMousePosition(new Vector3(400, 100, 0));
            Engine.RunFrame();
            feld.GetComponent<ItemDropHandler>().OnDrop(new PointerEventData());
        }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        Assert.Contains("Drop Item", ausgabe.ToString());
    }
}

public class FlaechenTests : Welt
{
    [Fact]
    public void TheFaceNearestTheWanderingPointIsBlueAndTheLastOneWhiteAgain()
    {
        var cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        var punkt = new GameObject("Punkt").AddComponent<HighlightNearestFace>();
        Engine.RunFrame();
        ProBuilder2.Common.pb_Object plane = Finde("Plane").GetComponent<ProBuilder2.Common.pb_Object>();
        // The Plane found after one frame has 26 × 26 = 676 faces.
        Assert.Equal(26 * 26, plane.faces.Length);
        Sekunden(5);
        var blau = Array.FindAll(plane.faces, f => f.color == Color.blue);
        Assert.Single(blau);
        Vector3 lokal = plane.transform.InverseTransformPoint(punkt.transform.position);
        // Takes a face's centre as the mean of its four distinct vertices in the plane's local
        // space, and measures in x and z only, so height plays no part.
        float Abstand(ProBuilder2.Common.pb_Face f)
        {
            Vector3 m = Vector3.zero;
            foreach (int i in f.distinctIndices) m = m + plane.vertices[i] / 4;
            return Vector3.Distance(new Vector3(m.x, 0, m.z), new Vector3(lokal.x, 0, lokal.z));
        }
        // The single blue face must be no farther than any other; the 1e-3 slack lets a tie
        // between neighbouring faces pass.
        foreach (var f in plane.faces) Assert.True(Abstand(blau[0]) <= Abstand(f) + 1e-3f);
    }
}
