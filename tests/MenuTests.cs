/*
 * Walks through the menu scenes, clicking buttons by object name and checking scene indices, shown
 * text and saved data. The asserted loadedLevel values show that scene 0 is the main menu, 1 the
 * load list, 2 hero creation and 3 the dungeon menu. Heroes are stored through DataSaver files
 * keyed by hero name. The current hero and the dungeon level are kept in PlayerPrefs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SpielWelt
{
    [Fact]
    public void MainMenuShowsTheVersionAndItsButtonsOpenTheirScenesOrEndTheProgram()
    {
        Assert.Equal("Version: " + Application.version, Text("VersionText"));
        Klick("NeuesSpiel");
        Assert.Equal(2, Application.loadedLevel);
        // Reloading scene 0 and running one frame returns to the main menu so the next button can
        // be tried.
        Engine.LoadScene(0);
        Engine.RunFrame();
        Klick("Laden");
        Assert.Equal(1, Application.loadedLevel);
        // With no saved heroes the load list shows no rows.
        Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("GameSessionRow"));
        Klick("Zurueck");
        Klick("Beenden");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CreatingAHeroStepsRacesAndClassesWithWrapAroundAndWritesItsFile()
    {
        Klick("NeuesSpiel");
        Assert.Equal("Human", Text("CCMenuRaceText"));
        // Races wrap around: stepping back from Human gives Troll. From Troll, three steps forward
        // and one back (two forward in effect) end on Dwarf.
        Klick("PrevRace");
        Assert.Equal("Troll", Text("CCMenuRaceText"));
        Assert.Equal("Troll", Host.Find("CCMenuPlayerImage").GetComponent<Image>().sprite.name);
        Klick("NextRace");
        Klick("NextRace");
        Klick("NextRace");
        Klick("PrevRace");
        Assert.Equal("Dwarf", Text("CCMenuRaceText"));
        Assert.Contains("Wucht", Text("CCMenuRaceMerkmalText"));
        // Classes wrap the same way: back from the first class gives Waldläufer, and two steps
        // forward from there give Magier.
        Klick("PrevKlasse");
        Assert.Equal("Waldläufer", Text("CCMenuKlasseText"));
        Klick("NextKlasse");
        Klick("NextKlasse");
        Assert.Equal("Magier", Text("CCMenuKlasseText"));
        Host.Run("type NameInput Thorin");
        // The saved file stores the race under both RaceName and RaceImageString. Finishing also
        // makes the new hero the current session and opens the dungeon menu.
        Klick("Fertig");
        PlayerInfo held = DataSaver.loadData<PlayerInfo>("Thorin", "data");
        Assert.Equal(("Thorin", "Dwarf", "Dwarf", "Magier"), (held.Name, held.Race.RaceName, held.Race.RaceImageString, held.Klasse.KlasseName));
        Assert.Equal("Thorin", PlayerPrefs.GetString("currentGameSession"));
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void LoadingListsOneRowPerHeroAndARowOpensThatHero()
    {
        NeuerHeld("Thorin", 1);
        Klick("Zurueck");
        NeuerHeld("Aragorn");
        Klick("Zurueck");
        Klick("Laden");
        var zeilen = Engine.Objects.Where(o => o.name == "GameSessionRow(Clone)").ToList();
        Assert.Equal(2, zeilen.Count);
        // Rows list Aragorn before Thorin, each showing the name and then race and class.
        Assert.Equal(new[] { "Aragorn", "Human Krieger", "Thorin", "Dwarf Krieger" },
            zeilen.SelectMany(z => new[] { 0, 1 }.Select(i => z.transform.GetChild(i).GetComponent<TMPro.TextMeshProUGUI>().text)));
        // Clicking the second row selects Thorin, matching the listed order.
        Klick("GameSessionRow(Clone)", 2);
        Assert.Equal("Thorin", PlayerPrefs.GetString("currentGameSession"));
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("Dwarf", Host.Find("DMPLayerImageBody").GetComponent<Image>().sprite.name);
        Engine.LoadScene(1);
        Engine.RunFrame();
        // Zurueck on the load list returns to the main menu.
        Klick("Zurueck");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void DungeonMenuKeepsTheLevelAtOneOrMoreAndSavesTheLastDungeonRun()
    {
        NeuerHeld("Thorin", 1);
        Assert.Equal("Dwarf", Host.Find("DMPLayerImageBody").GetComponent<Image>().sprite.name);
        Assert.Equal("1", Text("DMCurrentDungeonLevelText"));
        // Minus at level 1 changes nothing, so the level never drops below 1. Plus, Plus, Minus
        // then reaches 2.
        Klick("Minus");
        Assert.Equal("1", Text("DMCurrentDungeonLevelText"));
        Klick("Plus");
        Klick("Plus");
        Klick("Minus");
        Assert.Equal("2", Text("DMCurrentDungeonLevelText"));

        DataSaver.saveData(new PlayerStatsInventorySystem { GoldCoins = 5 }, "Thorin", "playerStats");
        // The first Speichern leaves the stored 5 coins. Once the test/temp file holds 6 coins,
        // Speichern writes them into Thorin's playerStats.
        Klick("Speichern");
        Assert.Equal(5, DataSaver.loadData<PlayerStatsInventorySystem>("Thorin", "playerStats").GoldCoins);
        DataSaver.saveData(new PlayerStatsInventorySystem { GoldCoins = 6 }, "test", "temp");
        Klick("Speichern");
        Assert.Equal(6, DataSaver.loadData<PlayerStatsInventorySystem>("Thorin", "playerStats").GoldCoins);

        // Resetting the engine while keeping the data path acts as a restart. The chosen level 2
        // survives in PlayerPrefs and the dungeon menu shows it again.
        Engine.Reset();
        Engine.PersistentDataPath = Daten;
        Assert.Equal(2, PlayerPrefs.GetInt("currentDungeonLevel", 1));
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.RunFrame();
        Engine.LoadScene(3);
        Engine.RunFrame();
        Assert.Equal("2", Text("DMCurrentDungeonLevelText"));
        Klick("Zurueck");
        Assert.Equal(0, Application.loadedLevel);
    }
}
