/*
 * Round-trips objects through DataSaver's files. saveData writes under a subfolder, here data or
 * temp, of the test's Daten directory, and loadData reads the object back. getFilesCount and
 * deleteData report on the saved heroes.
 */
using System.IO;
using Xunit;

public class DataSaverTests : Welt
{
    [Fact]
    public void SavesLoadsCountsAndDeletesHeroFiles()
    {
        var held = new PlayerInfo { Name = "Thorin", Race = new CCRace { RaceName = "Dwarf", RaceImageString = "Dwarf" }, Klasse = new CCKlasse { KlasseName = "Krieger" } };
        DataSaver.saveData(held, held.Name, "data");
        Assert.True(File.Exists(Path.Combine(Daten, "data", "Thorin.txt")));
        PlayerInfo geladen = DataSaver.loadData<PlayerInfo>("Thorin", "data");
        Assert.Equal("Dwarf", geladen.Race.RaceImageString);
        Assert.Equal("Krieger", geladen.Klasse.KlasseName);
        // One saved hero counts as one file; deleting it returns true and brings the count back to
        // 0.
        Assert.Equal(1, DataSaver.getFilesCount());
        Assert.True(DataSaver.deleteData("Thorin"));
        Assert.Equal(0, DataSaver.getFilesCount());
    }

    [Fact]
    public void MissingFilesLoadAsNullAndDeleteReportsFalse()
    {
        Assert.Null(DataSaver.loadData<PlayerInfo>("Niemand", "data"));
        DataSaver.saveData(new PlayerInfo { Name = "A" }, "A", "data");
        // A file saved under another name does not make an unknown name load: it stays null, and
        // deleting it reports false.
        Assert.Null(DataSaver.loadData<PlayerInfo>("Niemand", "data"));
        Assert.False(DataSaver.deleteData("Niemand"));
    }

    [Fact]
    public void AnInventoryRecordKeepsItsSlotsAndSpellsThroughAFile()
    {
        var pis = new PlayerStatsInventorySystem { GoldCoins = 12 };
        pis.itemsinInventoryGameobject.Add("Schwert");
        // The null entry must come back as null and the second slot stays empty, so gaps in the
        // inventory keep their positions.
        pis.itemsinInventoryGameobject.Add(null);
        var slot = new PSISItemsInInventory();
        slot.heilungsObjekteToSave.Add(new heilungsObjekteToSave { ItemLevel = 3, Halbarkeit = 7, ItemSpells = { Spells.Fireball, Spells.flash } });
        pis.itemsinInventory.Add(slot);
        pis.itemsinInventory.Add(new PSISItemsInInventory());
        DataSaver.saveData(pis, "test", "temp");
        var back = DataSaver.loadData<PlayerStatsInventorySystem>("test", "temp");
        Assert.Equal(12, back.GoldCoins);
        Assert.Equal(new[] { "Schwert", null }, back.itemsinInventoryGameobject);
        Assert.Equal(new[] { Spells.Fireball, Spells.flash }, back.itemsinInventory[0].heilungsObjekteToSave[0].ItemSpells);
        Assert.Equal(7, back.itemsinInventory[0].heilungsObjekteToSave[0].Halbarkeit);
    }
}
