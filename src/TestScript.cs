using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Tilemaps;
using Random = UnityEngine.Random;

/// <summary>
/// Builds one dungeon level per scene load: a chain of rooms on the ground tilemap, walls around
/// them, monsters and loot in every room but the first, an exit in the last room, and the player
/// moved into the first room.
/// </summary>
public class TestScript : MonoBehaviour
{
    private GameObject Spieler;
    public GameObject Exit;

    private int[,] terrainMap;
    private int[,] tempArray;

    public Vector3Int tmapSize;
    public Tilemap ground;
    public Tilemap wall;

    public Tile groundTile001;
    public List<TileTheme> TileThemes = new List<TileTheme>();
    private int randomTileThemeIndex = 0;
    public Tile WallTile001;
    private Vector2Int lastPlacedTilePosition;

    public int Width = 10;
    public int Height = 10;

    [Header("Räume")]
    public int AnzahlRäume = 30;
    public int RaumMinGroesse = 3;
    public int RaumMaxGroesse = 10;

    [Header("Monster")]
    public int DungeonLevel = 1;
    public List<MonsterChanceDungeon> MonsterChanceDungeonToSpawn = new();

    [Header("Loot")]
    public List<ItemChanceDungeon> ItemChanceDungeonToSpawn = new List<ItemChanceDungeon>();

    void Start()
    {
        // Depth is read from PlayerPrefs with a default of 1, so monster and item eligibility and
        // their levels follow the saved value.
        DungeonLevel = PlayerPrefs.GetInt("currentDungeonLevel", 1);

        Spieler = GameObject.FindGameObjectWithTag("Spieler");

        // The arrays are twice the level size and makeTilesRect offsets cells by half the size.
        // With Width 10, only cell x from -5 to 14 can be written; a room reaching outside that
        // range is not placed.
        terrainMap = new int[Width * 2, Height * 2];
        tempArray = new int[Width * 2, Height * 2];
        // Passing false keeps terrainMap, which makeTilesRect writes into during generation.
        clearMap(false);

        Vector3Int mittelZelle = new Vector3Int(Width / 2, Height / 2, 0);

        // This tile is painted before any room, so the overlap checks treat it as ground and
        // reject rooms that would cover it.
        ground.SetTile(mittelZelle, groundTile001);

        // The theme is chosen once per level, so every ground and wall tile of the level comes
        // from the same theme. TileThemes must not be empty.
        randomTileThemeIndex = Random.Range(0, TileThemes.Count);

        makeDungeonVariante2();

        Debug.Log(ground.GetCellCenterWorld(mittelZelle));
    }

    /// <summary>
    /// Weighted pick: each eligible entry is added about MonsterSpawnChance * 100 times. Chances
    /// 0.5 and 0.25 give 50 and 25 copies, so the first is picked 2 times in 3. A chance of 0 or
    /// less adds nothing. Returns -1 when no entry is eligible.
    /// </summary>
    private int getRandomSpawnRandomMonster()
    {
        List<int> listOfRandomSpawns = new List<int>();

        for (int i = 0; i < MonsterChanceDungeonToSpawn.Count; i++)
        {
            //Checkt erstmal ob die Monsterchance überhaupt einen prefab drin hat
            //dann muss das Monsterlevel kleiner/gleich dem Dungeonlevel sein
            if (MonsterChanceDungeonToSpawn[i].MonsterChancePrefab != null && MonsterChanceDungeonToSpawn[i].MonsterChancePrefab.GetComponent<StandardMonster>().Level <= DungeonLevel)
            {
                // The loop runs while j is below a float. A fractional chance rounds up, so 0.505
                // gives 51 copies.
                for (int j = 0; j < MonsterChanceDungeonToSpawn[i].MonsterSpawnChance * 100; j++)
                {
                    listOfRandomSpawns.Add(i);
                }
            }

        }
        //wenn die Liste nicht leer ist also halt nimmt einfach eins der Ergebnisse
        if (listOfRandomSpawns.Count != 0)
        {

            int randomIndex = Random.Range(0, listOfRandomSpawns.Count);
            return listOfRandomSpawns[randomIndex];
        }
        return -1;//sonst gibts halt den Index nicht
    }

    /// <summary>
    /// Same weighted pick as for monsters, filtered by ItemLevel of the HeilungObjekte component,
    /// which every item prefab must carry.
    /// </summary>
    private int getRandomSpawnRandomItem()
    {
        List<int> listOfRandomSpawns = new List<int>();

        for (int i = 0; i < ItemChanceDungeonToSpawn.Count; i++)
        {
            //Checkt erstmal ob die Itemchance überhaupt einen prefab drin hat
            //dann muss das Itemlevel kleiner/gleich dem Dungeonlevel sein
            //Der ItemScript sucht sich dann das HeilungObjekt Script. Das ist ein Sonderscript nur für einen Teil vom alle dem was man verwendet werden kann
            // (macht aber auch sinn weil im HeilungObjekt hast du über eine Index auch welche Inventory ID das Item hat. Also im Grunde nutzt du es für alles was du in der Welt drop)
            if (ItemChanceDungeonToSpawn[i].ItemChancePrefab != null && ItemChanceDungeonToSpawn[i].ItemChancePrefab.GetComponent<HeilungObjekte>().ItemLevel <= DungeonLevel)
            {
                for (int j = 0; j < ItemChanceDungeonToSpawn[i].ItemSpawnChance * 100; j++)
                {
                    listOfRandomSpawns.Add(i);
                }
            }

        }
        //wenn die Liste nicht leer ist also halt nimmt einfach eins der Ergebnisse
        if (listOfRandomSpawns.Count != 0)
        {

            int randomIndex = Random.Range(0, listOfRandomSpawns.Count);
            return listOfRandomSpawns[randomIndex];
        }

        return -1;//sonst gibts halt den Index nicht
    }
    /// <summary>
    /// clear then generate a new map
    /// </summary>
    public void clearMap(bool complete)
    {
        ground.ClearAllTiles();
        wall.ClearAllTiles();
        if (complete)
        {
            terrainMap = null;
        }
    }

    private void makeDungeonVariante1() //Buggy
    {
        for (int i = 0; i < AnzahlRäume; i++)
        {
            makeRoomRect(new Vector2Int(Random.Range(0, Width), Random.Range(0, Height)), false);
        }

        makeWall();
    }

    int ausgangSeite = -1;



    //Nur für TestZwecke
    private void makeDungeonVariante2()
    {
        //Startraum
        Vector2Int theRoomPosition = new Vector2Int(Random.Range(0, 0), Random.Range(0, Height));
        Vector3Int SpielerStartZelle = new Vector3Int(theRoomPosition.x + 1, theRoomPosition.y + 1, 0);
        Vector3 SpielerStartPosition = ground.CellToWorld(SpielerStartZelle);

        Vector2Int roomSize = makeRoomRect(theRoomPosition, true);
        // A start room that would cover the tile at the level center or leave the map is rolled
        // again.
        while (roomSize.x == 0)
        {
            theRoomPosition = new Vector2Int(Random.Range(0, 0), Random.Range(0, Height));
            SpielerStartPosition = ground.CellToWorld(new Vector3Int(theRoomPosition.x + 1, theRoomPosition.y + 1, 0));
            roomSize = makeRoomRect(theRoomPosition, true);
        }


        //Hier wird der erste Raum und dessen Ausgang angepasst.(Roomsize sind Größe vom letztem raum und getRandomRoomAusgang ist der Ausgang vom letzten Raum)
        Vector2Int roomAusgang = getRandomRoomAusgang(roomSize);

        //Hier ist jetzt alles was zwischen dem ersten Raum und dem letzten Raum betrifft

        Vector2Int letzterRoomsize;
        Vector2Int letzteRoomPosition;

        for (int i = 0; i < Random.Range(0, 6); i++)
        {

        }

        //immer wenn die Funktion erfolgreich durchgelaufen ist wird die danach neu gemacht.
        //ist so gewählt, dass wenn 4 mal hintereinander kein Raum platziert werden kann der alte Raum bleibt

        letzteRoomPosition = theRoomPosition;
        letzterRoomsize = roomSize;


        // The loop places AnzahlRäume - 1 rooms after the start room. Each room is attached to the
        // exit of the last room that was placed.
        for (int i = 0; i < AnzahlRäume - 1; i++)
        {
            int failsCount = 0;
            // Retries while failsCount is between 1 and 4. It stops at 0 after a success, or at 5
            // after five failed attempts in a row. Each retry rolls a new exit side at the bottom
            // of the loop.
            do
            {
                // ######
                //  ###
                //     ######
                //      ####
                // -->Raum-->Raum

                Vector2Int weitermachenkasten = new Vector2Int(0, 0);
                // Every attempt starts again from the last room that was placed, so a failed
                // attempt leaves no offset behind.
                theRoomPosition = letzteRoomPosition;
                roomSize = letzterRoomsize;

                //Das temporary muss wegen setTile gehen genau so wie ausgangTemporary
                //zwei Variablen, da eins Nachkommazahlen hat zum Center ermittlen und das andere nicht

                switch (ausgangSeite)
                {
                    //Oben
                    case 0:
                        //zurücksetzen für die nacheinander ausgeführten if statements
                        weitermachenkasten = new Vector2Int(0, 0);

                        // Moves the exit offset, which is measured from the room origin, to a
                        // tilemap cell. The room is then shifted by its own width so that it sits
                        // next to this cell.
                        theRoomPosition = (roomAusgang - new Vector2Int(1, 1)) + theRoomPosition;
                        Vector2Int ausgangOben = theRoomPosition;
                        theRoomPosition = theRoomPosition + weitermachenkasten + new Vector2Int(0, -1);

                        int raumBreiteOben = Random.Range(RaumMinGroesse, RaumMaxGroesse);
                        int raumHoeheOben = Random.Range(RaumMinGroesse, RaumMaxGroesse);

                        theRoomPosition -= new Vector2Int(raumBreiteOben, 0);

                        roomSize = makeRoomRectWithSize(theRoomPosition, raumBreiteOben, raumHoeheOben);

                        // A size of (0,0) means the rectangle overlapped existing ground and
                        // nothing was painted.
                        if (roomSize.x == 0)
                        {
                            failsCount++;
                        }
                        else
                        {
                            failsCount = 0;
                            // The two exit cells are painted only after a success, so a failed
                            // attempt leaves no opening in the wall.
                            ground.SetTile(new Vector3Int(ausgangOben.x, ausgangOben.y, 0), getRandomGroundTileFromTileTheme());
                            ground.SetTile(new Vector3Int(ausgangOben.x, 1 + ausgangOben.y, 0), getRandomGroundTileFromTileTheme());
                        }

                        break;
                    //Rechts
                    case 1:
                        weitermachenkasten = new Vector2Int(1, 0);

                        theRoomPosition = (roomAusgang - new Vector2Int(1, 1)) + theRoomPosition;
                        Vector2Int ausgangRechts = theRoomPosition;
                        theRoomPosition = theRoomPosition + weitermachenkasten + new Vector2Int(0, -1);

                        roomSize = makeRoomRect(theRoomPosition, true);

                        if (roomSize.x == 0)
                        {
                            failsCount++;
                        }
                        else
                        {
                            failsCount = 0;
                            ground.SetTile(new Vector3Int(ausgangRechts.x, ausgangRechts.y, 0), getRandomGroundTileFromTileTheme());
                            ground.SetTile(new Vector3Int(ausgangRechts.x, 1 + ausgangRechts.y, 0), getRandomGroundTileFromTileTheme());
                        }

                        break;
                    //Unten
                    case 2:
                        weitermachenkasten = new Vector2Int(0, 0);

                        theRoomPosition = (roomAusgang - new Vector2Int(1, 1)) + theRoomPosition;
                        Vector2Int ausgangUnten = theRoomPosition;
                        theRoomPosition = theRoomPosition + weitermachenkasten + new Vector2Int(-1, 0);

                        int raumBreiteUnten = Random.Range(RaumMinGroesse, RaumMaxGroesse);
                        int raumHoeheUnten = Random.Range(RaumMinGroesse, RaumMaxGroesse);

                        // Shifts by the new room's height, so the room extends away from the exit
                        // cell instead of over the last room.
                        theRoomPosition -= new Vector2Int(0, raumHoeheUnten);

                        roomSize = makeRoomRectWithSize(theRoomPosition, raumBreiteUnten, raumHoeheUnten);

                        if (roomSize.x == 0)
                        {
                            failsCount++;
                        }
                        else
                        {
                            failsCount = 0;
                            ground.SetTile(new Vector3Int(ausgangUnten.x, ausgangUnten.y, 0), getRandomGroundTileFromTileTheme());
                            ground.SetTile(new Vector3Int(1 + ausgangUnten.x, ausgangUnten.y, 0), getRandomGroundTileFromTileTheme());
                        }

                        break;
                    //links
                    case 3:
                        weitermachenkasten = new Vector2Int(-1, 1);

                        theRoomPosition = (roomAusgang - new Vector2Int(0, 1)) + theRoomPosition;
                        Vector2Int ausgangLinks = theRoomPosition;
                        theRoomPosition += weitermachenkasten;

                        roomSize = makeRoomRect(theRoomPosition, true);

                        if (roomSize.x == 0)
                        {
                            failsCount++;
                        }
                        else
                        {
                            failsCount = 0;
                            ground.SetTile(new Vector3Int(ausgangLinks.x, ausgangLinks.y, 0), getRandomGroundTileFromTileTheme());
                            ground.SetTile(new Vector3Int(1 + ausgangLinks.x, ausgangLinks.y, 0), getRandomGroundTileFromTileTheme());
                        }

                        break;
                    default:
                        Debug.LogWarning("Default");
                        break;
                }

                //Hier wird der Ausgang so gesetzt, dass auch wieder als gegeben ist wo der Ausgang raus kommt und reinkommt.
                // After a failed attempt the next exit is rolled on the last room that was placed.
                roomAusgang = getRandomRoomAusgang(letzterRoomsize);

            }
            while (failsCount >= 1 && failsCount <= 4);

            Vector3Int raumZelle = new Vector3Int(theRoomPosition.x, theRoomPosition.y, 0);
            Vector3 raumWeltPosition = ground.CellToWorld(raumZelle);
            // Five failures in a row: the chain continues from the last room that was placed, and
            // no spawns happen for the room that failed.
            if (failsCount >= 4)
            {
                theRoomPosition = letzteRoomPosition;
                roomSize = letzterRoomsize;
            }
            else
            {
                //RandomMonsterSpawn wirkt auf alle Räume, außer den ersten Raum
                placeRandomMonsterInARoom(raumWeltPosition, roomSize);
                placeRandomItemsInARoom(raumWeltPosition, roomSize);
            }


            letzteRoomPosition = theRoomPosition;
            letzterRoomsize = roomSize;

            // Getter setter von Ausgangsbreite muss im for loop spätestens aufgerufen werden vor dem wird es beim ersten verwendet
            roomAusgang = getRandomRoomAusgang(roomSize);


            //Erster Raum ->Raum ->Raum
        }

        //Damit das der Spieler außerhalb vom ausgangstore spawnt mit toter texture
        int exitZelleX = Random.Range(theRoomPosition.x + 1, theRoomPosition.x + roomSize.x);
        int exitZelleY = Random.Range(theRoomPosition.y + 1, theRoomPosition.y + roomSize.y);

        Vector3Int ExitZelle = new Vector3Int(exitZelleX, exitZelleY, 0);
        Vector3 ExitWeltPosition = ground.CellToWorld(ExitZelle);

        Instantiate(Exit, new Vector3(ExitWeltPosition.x, ExitWeltPosition.y, 0), Quaternion.identity);

        Debug.Log(exitZelleX + "sadas" + exitZelleY);


        // Walls are built only after all rooms and exit openings exist, so the openings are not
        // walled over.
        makeWall();

        // The position was computed before generation, at cell (1,1) inside the start room.
        GameObject.FindGameObjectWithTag("Spieler").transform.position = SpielerStartPosition;

    }


    /// <summary>
    /// 
    /// </summary>
    /// <param name="startPosition">Da wo der RaumSpawn sein soll</param>
    /// <param name="mitWall">Legt fest ob ein drumherum aus Wand sein soll. Falls Raum nicht in einem geschlossenen Dungeon ist kann man mit false gut einen Raum generierne der einfach nur in der Tilemap rumschwebt</param>
    /// <returns>Falls erfolgreich platziert -> Size vom Raum | Falls exception tritt -> (0;0)</returns>
    Vector2Int makeRoomRect(Vector2Int startPosition, bool mitWall)
    {

        int sizeX = Random.Range(RaumMinGroesse, RaumMaxGroesse);
        int sizeY = Random.Range(RaumMinGroesse, RaumMaxGroesse);

        int randomExitsRaum = Random.Range(0, sizeX - 1);

        bool istNochGroundVonDavor = false;
        // Setting x and y to 1000 ends both loops at the first cell that already holds ground or
        // lies outside terrainMap.
        for (int x = 0; x < sizeX; x++)
        {
            for (int y = 0; y < sizeY; y++)
            {
                if (ground.GetTile(new Vector3Int(x + startPosition.x, y + startPosition.y, 0)) != null || istAusserhalbDerMap(x + startPosition.x, y + startPosition.y))
                {
                    istNochGroundVonDavor = true;
                    y = x = 1000;
                }
            }
        }

        Vector2Int retVal = new Vector2Int(sizeX, sizeY);

        if (mitWall == false)
        {
            if (istNochGroundVonDavor)
            {
                makeTilesRect(ground, new Vector2Int(startPosition.x, startPosition.y), new Vector2Int(sizeX, sizeY), getRandomGroundTileFromTileTheme(), groundTile001);
            }
            else
            {
                makeRoomRect(new Vector2Int(Random.Range(0, Width), Random.Range(0, Height)), false);
            }
        }

        if (mitWall)
        {
            if (istNochGroundVonDavor == false)
            {
                makeTilesRect(ground, new Vector2Int(startPosition.x, startPosition.y), new Vector2Int(sizeY, sizeX), getRandomGroundTileFromTileTheme(), groundTile001);
            }
            else
            {
                retVal = new Vector2Int(0, 0);
            }
        }
        return retVal;
    }

    /// <summary>
    /// Same as makeRoomRect, but with a size given by the caller. Returns (w,h) on success and
    /// (0,0) if any cell in the w×h area already holds ground or lies outside terrainMap.
    /// </summary>
    Vector2Int makeRoomRectWithSize(Vector2Int startPosition, int w, int h)
    {
        bool istNochGroundVonDavor = false;
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++)
            {
                if (ground.GetTile(new Vector3Int(x + startPosition.x, y + startPosition.y, 0)) != null || istAusserhalbDerMap(x + startPosition.x, y + startPosition.y))
                {
                    istNochGroundVonDavor = true;
                    y = x = 1000;
                }
            }
        }
        Vector2Int retVal = new Vector2Int(w, h);

        if (istNochGroundVonDavor == false)
        {
            makeTilesRect(ground, new Vector2Int(startPosition.x, startPosition.y), new Vector2Int(h, w), getRandomGroundTileFromTileTheme(), groundTile001);
        }
        else
        {
            retVal = new Vector2Int(0, 0);
        }

        return retVal;
    }

    /// <summary>
    /// True for a cell that terrainMap cannot hold, since makeTilesRect offsets cells by half the
    /// level size.
    /// </summary>
    bool istAusserhalbDerMap(int x, int y)
    {
        return x + Width / 2 < 0 || x + Width / 2 >= Width * 2 || y + Height / 2 < 0 || y + Height / 2 >= Height * 2;
    }

    /// <summary>
    /// Paints a rectangle in one SetTiles call and marks each cell with 1 in terrainMap. tileA and
    /// tileB are not used; every tile is rolled from the theme.
    /// </summary>
    void makeTilesRect(Tilemap tilemap, Vector2Int startPosition, Vector2Int size, TileBase tileA, TileBase tileB)
    {
        //Für SetTiles(TILEPOSITIONS, TILEARRAY)
        Vector3Int[] positions = new Vector3Int[size.x * size.y];
        TileBase[] tiles = new TileBase[positions.Length];

        for (int i = 0; i < positions.Length; i++)
        {
            // size.y is the column count. With size (3,4), 12 cells are painted, and i = 5 lands
            // at x 1, y 1 from the start.
            positions[i] = new Vector3Int(i % size.y + startPosition.x, i / size.y + startPosition.y, 0);

            tiles[i] = getRandomGroundTileFromTileTheme();
            terrainMap[positions[i].x + Width / 2, positions[i].y + Height / 2] = 1;
            lastPlacedTilePosition = new Vector2Int(positions[i].x, positions[i].y);
        }

        tilemap.SetTiles(positions, tiles);
    }

    /// <summary>
    /// Scans the cells of terrainMap, from -Width/2 to 2*Width-Width/2-1 and likewise for Height,
    /// and the ring around them, so every room gets its walls.
    /// </summary>
    void makeWall()
    {
        List<Vector3Int> wandPositionen = new List<Vector3Int>();
        for (int x = -Width / 2 - 1; x <= Width * 2 - Width / 2; x++)
        {
            for (int y = -Height / 2 - 1; y <= Height * 2 - Height / 2; y++)
            {

                if (ground.GetTile(new Vector3Int(x, y, 0)) == null)//wenn der bodentile leer ist eine wand darauf setzen.
                {
                    // All eight neighbours are checked, so diagonal corners of rooms are closed as
                    // well.
                    if (ground.GetTile(new Vector3Int(x + 1, y, 0)) != null || ground.GetTile(new Vector3Int(x - 1, y, 0)) != null || ground.GetTile(new Vector3Int(x, y + 1, 0)) != null || ground.GetTile(new Vector3Int(x, y - 1, 0)) != null || ground.GetTile(new Vector3Int(x + 1, y - 1, 0)) != null || ground.GetTile(new Vector3Int(x - 1, y + 1, 0)) != null || ground.GetTile(new Vector3Int(x + 1, y + 1, 0)) != null || ground.GetTile(new Vector3Int(x - 1, y - 1, 0)) != null)//zwei bedingungen damit auch die ecken berücksichtigt werden vom terrainTile
                    {
                        wall.SetTile(new Vector3Int(x, y, 0), getRandomWallTileFromTileTheme());
                        wandPositionen.Add(new Vector3Int(x, y, 0));
                    }
                }
            }
        }

        // Ground goes under the walls only after the scan. Painting it during the scan would make
        // the new ground spawn walls of its own.
        foreach (Vector3Int vector in wandPositionen)
        {
            ground.SetTile(vector, getRandomGroundTileFromTileTheme());
        }
    }

    /// <summary>
    /// Picks a side from 0 to 3 and returns an offset from the room origin. Side 0 has x 0 and side
    /// 2 has y 0. Side 1 is at size.x + 1 and side 3 at size.y + 1. The side is stored in
    /// ausgangSeite as well.
    /// </summary>
    Vector2Int getRandomRoomAusgang(Vector2Int roomSize)
    {
        int randomZahlForAusgang = Random.Range(0, 4);
        Vector2Int ausgang = new Vector2Int(0, 0);
        if (randomZahlForAusgang == 0)
        {
            //Langseite ist 0
            ausgang = (new Vector2Int(0, Random.Range(1, roomSize.y)));//Index out of the bounds fehler hier vorher gesehen
        }
        else if (randomZahlForAusgang == 1)
        {
            ausgang = (new Vector2Int(roomSize.x + 1, Random.Range(1, roomSize.y)));
        }
        else if (randomZahlForAusgang == 2)
        {
            ausgang = (new Vector2Int(Random.Range(1, roomSize.x), 0));
        }
        else if (randomZahlForAusgang == 3)
        {
            ausgang = (new Vector2Int(Random.Range(1, roomSize.x), roomSize.y + 1));
        }
        ausgangSeite = randomZahlForAusgang;
        return ausgang;
    }

    private void placeRandomMonsterInARoom(Vector3 roomPos, Vector2Int roomSize)
    {
        // Works out to half the shorter side. A 4×7 room gives 28 / 14 = 2, so 0 to 2 spawns.
        int groesse = 0;
        if (roomSize.x < roomSize.y)
        {
            groesse = roomSize.x * roomSize.y / (roomSize.y * 2);
        }
        else
        {
            groesse = roomSize.x * roomSize.y / (roomSize.x * 2);
        }
        int randomAnzahlHowManySpawns = Random.Range(0, groesse + 1);

        for (int i = 0; i < randomAnzahlHowManySpawns; i++)
        {
            // The float Random.Range includes both ends.
            float randomWorldPositionX = Random.Range(roomPos.x + 1, roomPos.x + roomSize.x);
            float randomWorldPositionY = Random.Range(roomPos.y + 1, roomPos.y + roomSize.y);


            int randomIndex = getRandomSpawnRandomMonster();
            if (randomIndex < 0)
            {
                // With no eligible prefab, no further attempts are made.
                break;
            }

            GameObject GOmonster = Instantiate(MonsterChanceDungeonToSpawn[randomIndex].MonsterChancePrefab, new Vector3(randomWorldPositionX, randomWorldPositionY, 0), Quaternion.identity);
            // The level must be set before InitLevel, which works from it.
            GOmonster.GetComponent<StandardMonster>().Level = DungeonLevel;
            GOmonster.GetComponent<StandardMonster>().InitLevel();
        }
    }

    private void placeRandomItemsInARoom(Vector3 roomPos, Vector2Int roomSize)
    {
        int groesse = 0;
        if (roomSize.x < roomSize.y)
        {
            groesse = roomSize.x * roomSize.y / (roomSize.y * 2);
        }
        else
        {
            groesse = roomSize.x * roomSize.y / (roomSize.x * 2);
        }
        int randomAnzahlHowManySpawns = Random.Range(0, groesse + 1);

        for (int i = 0; i < randomAnzahlHowManySpawns; i++)
        {
            float randomWorldPositionX = Random.Range(roomPos.x + 1, roomPos.x + roomSize.x);
            float randomWorldPositionY = Random.Range(roomPos.y + 1, roomPos.y + roomSize.y);


            int randomIndex = getRandomSpawnRandomItem();
            if (randomIndex < 0)
            {
                break;
            }

            GameObject GOheilung = Instantiate(ItemChanceDungeonToSpawn[randomIndex].ItemChancePrefab, new Vector3(randomWorldPositionX, randomWorldPositionY, 0), Quaternion.identity);
            GOheilung.GetComponent<HeilungObjekte>().ItemLevel = DungeonLevel;
            GOheilung.GetComponent<HeilungObjekte>().InitItemLevel();

            // Weapon drops need the player's melee prefab and spawn point. Spieler is resolved in
            // Start, so this runs only after Start.
            if (GOheilung.GetComponent<WaffenStats>() != null)
            {
                GOheilung.GetComponent<WaffenStats>().NahkampfGeschossPrefab = Spieler.GetComponent<Playercrontroller23>().NahkampfPrefab;
                GOheilung.GetComponent<WaffenStats>().spawnPoint = Spieler.GetComponent<Playercrontroller23>().spawnPoint;
            }

        }
    }

    Tile getRandomGroundTileFromTileTheme()
    {
        int Result = Random.Range(0, TileThemes[randomTileThemeIndex].GroundTilesList.Count);
        return TileThemes[randomTileThemeIndex].GroundTilesList[Result];
    }

    Tile getRandomWallTileFromTileTheme()
    {
        int Result = Random.Range(0, TileThemes[randomTileThemeIndex].WallTilesList.Count);
        return TileThemes[randomTileThemeIndex].WallTilesList[Result];
    }


    /// <summary>
    /// Writes only the first Width × Height entries, relative to the process working directory.
    /// Each row is one first index.
    /// </summary>
    public void SaveGame(int[,] terrainMap2)
    {
        using (StreamWriter outputFile = new StreamWriter("outputText.txt"))
        {
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    outputFile.Write(terrainMap2[i, j] + " ");
                }
                outputFile.Write("\n");
            }

            outputFile.Flush();
            outputFile.Close();
        }
        using (StreamWriter outputFile = new StreamWriter("outputText2.txt"))
        {
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    outputFile.Write(tempArray[i, j] + " ");
                }
                outputFile.Write("\n");
            }
            outputFile.Flush();
            outputFile.Close();
        }
    }
}

[System.Serializable]
public class MonsterChanceDungeon
{
    public float MonsterSpawnChance;
    public GameObject MonsterChancePrefab;
}

[System.Serializable]
public class ItemChanceDungeon
{
    public float ItemSpawnChance;
    public GameObject ItemChancePrefab;
}


[System.Serializable]
public class TileTheme
{
    public string Name;
    public List<Tile> GroundTilesList = new List<Tile>();
    public List<Tile> WallTilesList = new List<Tile>();

}
