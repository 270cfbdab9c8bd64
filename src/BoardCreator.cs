using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds one level: rooms and corridors on a tile grid, floor and wall objects under
/// "BoardHolder", the exit and the mobs. It also handles level-to-level flow, the console toggle
/// and saving.
/// </summary>
public class BoardCreator : MonoBehaviour
{
    public enum TileType
    {
        /// <summary>
        /// Wall is the first member, so a newly allocated tile array is all Wall until rooms and
        /// corridors mark tiles as Floor.
        /// </summary>
        Wall, Floor,
    }

    public enum GameControl
    {
        mouse,
        gamepad,
    }

    public enum Gamestatut
    {
        pause,
        encours,
        craft_inventaire,
        chest,
        InLife,
    }


    /// <summary>
    /// zoneApparition is the first area from which lemob may spawn.
    /// </summary>
    [System.Serializable]
    public struct ApparitionMobs
    {
        public GameObject lemob;
        public int zoneApparition;
    }

    [SerializeField]
    private ApparitionMobs[] lesmobs = new ApparitionMobs[2];

 
    [SerializeField]
    private List<GameObject> lesmobsquipeuventapparaitre = new List<GameObject>();


    public Text areaUI;

    public int columns = 100;                                 // The number of columns on the board (how wide it will be).
    public int rows = 100;                                    // The number of rows on the board (how tall it will be).
    public IntRange numRooms = new IntRange(15, 20);         // The range of the number of rooms there can be.
    public IntRange roomWidth = new IntRange(3, 10);         // The range of widths rooms can have.
    public IntRange roomHeight = new IntRange(3, 10);        // The range of heights rooms can have.
    public IntRange corridorLength = new IntRange(6, 10);    // The range of lengths corridors between rooms can have.
    public GameObject[] floorTiles;                           // An array of floor tile prefabs.
    public GameObject[] wallTiles;                            // An array of wall tile prefabs.
    public GameObject[] outerWallTiles;                       // An array of outer wall tile prefabs.
    public GameObject sortie;
    private TileType[][] tiles;                               // A jagged array of tile types representing the board, like a grid.


    public GameObject player;
    private Room[] rooms;                                     // All the rooms that are created for this board.
    private Corridor[] corridors;                             // All the corridors that connect the rooms.
    private GameObject boardHolder ;                                 // GameObject that acts as a container for all other tiles.
    private List<GameObject> lessols = new List<GameObject>();
    private List<List<int>> nbpositiongameobject = new List<List<int>>(100);
    private float nbmonstre = 0;
    private float nbmonstretotal = 0;
    private int area = 1;
    public int Area { get { return area; } }
    public bool autoGeneration = true;
    private bool activer = false;

    public GameObject console;


    public GameObject zombie;


    //tuto
    public GameObject tuto;


    //tst
    public bool Survis = false;

    //generation
    public bool debutgarage = true;
    public bool GenererLaMap = true;
    public int seedMap;
    public Text seedtxt;

    public GameObject spawnCraft;
    public GameObject spawnSurvis;

    /// <summary>
    /// Null means the game neither loads nor autosaves.
    /// </summary>
    public static string Nomsave;

    public static Gamestatut GT = Gamestatut.encours;
    public static GameControl gc = GameControl.mouse;

    public Inventaire_Item invItem;

    /// <summary>
    /// Must run after area changes. At least one entry has to qualify, or instancierMobs indexes an
    /// empty list and throws.
    /// </summary>
    private void MettreAjourLesMobsPossible()
    {
        lesmobsquipeuventapparaitre.Clear();
        for (int a = 0; a < lesmobs.Length; a++)
        {
            if (lesmobs[a].zoneApparition <= area)
            {
            lesmobsquipeuventapparaitre.Add(lesmobs[a].lemob);

            }

        }


    }


    /// <summary>
    /// Removes objects stacked on one cell, since the wall passes can place several walls on the
    /// same tile. Children are counted per truncated (x, y), and at each cell only the last one in
    /// child order is kept. An "exit" is never removed but still counts, so other objects on its
    /// cell are removed. The grid is fixed at 100x100, so a child with x or y outside 0..99 throws.
    /// </summary>
    public IEnumerator Trouverlesdoublons()
    {
        nbpositiongameobject = new List<List<int>>();

        for (int a = 0; a < 100; a++)
        {
            nbpositiongameobject.Add(new List<int>());
            for (int b = 0; b < 100; b++)
            {
                nbpositiongameobject[a].Add(0);

            }

        }




        // Nothing is yielded before the end, so StartCoroutine runs all of this at once. Mobs
        // spawned afterwards are not counted.
        for (int a = 0; a < GameObject.Find("BoardHolder").transform.childCount; a++)
        {
            GameObject enfant = GameObject.Find("BoardHolder").transform.GetChild(a).gameObject;

            nbpositiongameobject[(int)enfant.transform.position.x][(int)enfant.transform.position.y]++;
        }



        for (int a = 0; a < GameObject.Find("BoardHolder").transform.childCount; a++)
        {
            GameObject enfant = GameObject.Find("BoardHolder").transform.GetChild(a).gameObject;
            if (enfant.tag != "exit")
            {
                if (nbpositiongameobject[(int)enfant.transform.position.x][(int)enfant.transform.position.y] > 1)
                {
                    nbpositiongameobject[(int)enfant.transform.position.x][(int)enfant.transform.position.y]--;
                    Destroy(enfant);
                }
            }

        }

        yield return null;
    }
    public Vector3 PlayerPos { get { return playerPos; } }
    private Vector3 playerPos;

    // Update is called once per frame
    void Update()
    {
        if (GenererLaMap)
        {
            if (Input.GetKeyDown(KeyCode.G) && GT == Gamestatut.encours)
            {
                clearmap();
                generermap();
            }
        }
        // Nbmonstre can be set from outside, and negative values are clamped back to 0 once per
        // frame.
        if (nbmonstre < 0)
        {
            nbmonstre = 0;
        }
        // The quote key toggles the console. activer mirrors its visibility, and the game stays
        // paused while the console is open, which also blocks the G and M keys.
        if (Input.GetKeyDown(KeyCode.Quote))
        {
            console.SetActive(!activer);
            activer = !activer;
            if (activer)
            {
                GT = Gamestatut.pause;
                console.GetComponent<InputField>().Select();
            }
            else
            {
                GT = Gamestatut.encours;
            }
        }


        // Skips to the next level. Mobs die without loot before the board is cleared.
        if (Input.GetKeyDown(KeyCode.M) && GT == Gamestatut.encours)
        {
            tuerToutlesMob();
            clearmap();
            generermapsuivante();
        }





    }

    public void tuerToutlesMob()
    {
        // Only direct children of BoardHolder are checked.
        for (int a = 0; a < GameObject.Find("BoardHolder").transform.childCount; a++)
        {
            if (GameObject.Find("BoardHolder").transform.GetChild(a).GetComponent<Zombie_Stats>() != null)
            {
                GameObject.Find("BoardHolder").transform.GetChild(a).GetComponent<Zombie_Stats>().ApplydommageSansLoot(100000);

            }

        }

    }


    public static GameControl Gc { get { return gc; } set { gc = value; } }

    public float Nbmonstre { get { return nbmonstre; } set { nbmonstre = value; } }

    public float NbmonstreTotal { get { return nbmonstretotal; } set { nbmonstretotal = value; } }



    /// <summary>
    /// Appends the current seed to SeedError.txt in the working directory and creates the file if
    /// needed.
    /// </summary>
    public void signaler()
    {
        using (StreamWriter outputFile = new StreamWriter("SeedError.txt", true))
        {
            outputFile.WriteLine(IntRange.seed.ToString());
        }
    }


    void Start()
    {
        // Layers 12 and 13 stop colliding with each other for the whole session.
        Physics2D.IgnoreLayerCollision(12, 13, true);
        float xpp = 0;
        // With a save name, the area, XP, inventories and seed come from the save. Otherwise area
        // stays 1, XP stays 0 and generermap picks the seed.
        if(Nomsave != null)
        {
            Sauvegarde.Charger(Nomsave, ref area,ref xpp, ref player.GetComponent<Player_stats>().inv,ref invItem, ref IntRange.seed);

        }
        // Reseeding right after loading makes the saved level rebuild with the same layout.
        IntRange.setSeed();
        player.GetComponent<Player_stats>().donnerXp(xpp);
        
        // Zero XP, as in a new game, opens the inventory at start.
        if (xpp == 0)
        {
            player.GetComponent<playerControl>().openInventory();
        }

        // Must exist before generermap, which parents the tiles and the exit to it and hands it to
        // the mob spawner.
        boardHolder = new GameObject("BoardHolder");
        if (GenererLaMap)
        {

        generermap();

        }
        GT = Gamestatut.encours;

    }

    /// <summary>
    /// Each next level adds 10 to the seed, so the run is reproducible: seed 1000 at area 7 becomes
    /// 1010 at area 8. area rises before MettreAjourLesMobsPossible so the new zone's mobs are
    /// included.
    /// </summary>
    public void generermapsuivante()
    {
        IntRange.seed += 10;
        seedtxt.text = IntRange.seed.ToString();
        IntRange.setSeed();
        area++;
        areaUI.text = area.ToString();

        MettreAjourLesMobsPossible();
        SetupTilesArray();
        CreateRoomsAndCorridors();
        SetTilesValuesForRooms();
        SetTilesValuesForCorridors();
        InstantiateTiles();
        StartCoroutine(Trouverlesdoublons());
        instancierMobs();
        // Every 8th area (8, 16, ...) saves after the level is built, storing that level's seed so
        // loading rebuilds it. debutgarage then sends the player to the craft spawn.
        if(Area %8 == 0)
        {
            debutgarage = true;
            if (Nomsave != null)
            {
                Sauvegarde.Save(Nomsave, area, player.GetComponent<Player_stats>().xp, player.GetComponent<Player_stats>().inv, invItem, IntRange.seed);

            }

        }
        if (debutgarage)
        {
            player.transform.position = spawnCraft.transform.position;
        }
        // Checked last, so spawnSurvis wins over spawnCraft and over the first-room spawn.
        if (Survis)
        {
            player.transform.position = spawnSurvis.transform.position;

        }
        seedtxt.text = IntRange.seed.ToString();
    }


    public float poucentageCompleted()
    {
        // Share of mobs killed, from 0 to 100: a total of 20 with 5 left gives 75. A total of 0
        // gives NaN.
        float result = ((nbmonstretotal- nbmonstre) / nbmonstretotal) * 100;

        return result;
    }

    public void save()
    {
        Sauvegarde.Save(Nomsave, area, player.GetComponent<Player_stats>().xp,player.GetComponent<Player_stats>().inv, invItem, IntRange.seed);
        
    }


    public void generermap()
    {

        MettreAjourLesMobsPossible();
        areaUI.text = area.ToString();

        // A loaded save already set the seed in Start, so the seed is kept here.
        if(Nomsave == null)
        {

        if (autoGeneration)
        {
            // The time text has one-second resolution, so two maps built in the same second get
            // the same seed.
            IntRange.seed = Mathf.Abs(DateTime.Now.ToString().GetHashCode());
            
        }
        else
        {
            IntRange.seed = seedMap;
        }
        IntRange.setSeed();
        }
        seedtxt.text = IntRange.seed.ToString();
        SetupTilesArray();
        CreateRoomsAndCorridors();
        SetTilesValuesForRooms();
        SetTilesValuesForCorridors();
        InstantiateTiles();
        StartCoroutine(Trouverlesdoublons());
        instancierMobs();

        if (debutgarage)
        {
            player.transform.position = spawnCraft.transform.position;
        }
        if (Survis)
        {
            player.transform.position = spawnSurvis.transform.position;

        }


    }


    /// <summary>
    /// Each object leaves the board before its deferred Destroy, so a board built in the same frame
    /// does not count it among its own tiles. debutgarage is cleared so the next map starts the
    /// player in the first room unless a save level sets it again.
    /// </summary>
    public void clearmap()
    {
        debutgarage = false;
        lessols.Clear();

        for (int a = boardHolder.transform.childCount - 1; a >= 0; a--)
        {
            GameObject ancien = boardHolder.transform.GetChild(a).gameObject;
            ancien.transform.SetParent(null);
            Destroy(ancien);
        }

    }

    private void SetupTilesArray()
    {
        // Set the tiles jagged array to the correct width.
        tiles = new TileType[columns][];

        // Go through all the tile arrays...
        for (int i = 0; i < tiles.Length; i++)
        {
            // ... and set each tile array is the correct height.
            tiles[i] = new TileType[rows];
        }
    }


    /// <summary>
    /// numRooms must give at least 2 rooms; with one room the corridor array is empty and
    /// corridors[0] throws. Each room after the first hangs off the previous corridor, forming a
    /// chain, and the last room has no outgoing corridor.
    /// </summary>
    private void CreateRoomsAndCorridors()
    {
        // Create the rooms array with a random size.
        rooms = new Room[numRooms.Random];

        // There should be one less corridor than there is rooms.
        corridors = new Corridor[rooms.Length - 1];

        // Create the first room and corridor.
        rooms[0] = new Room();
        corridors[0] = new Corridor();

        // Setup the first room, there is no previous corridor so we do not use one.
        rooms[0].SetupRoom(roomWidth, roomHeight, columns, rows);

        // Setup the first corridor using the first room.
        corridors[0].SetupCorridor(rooms[0], corridorLength, roomWidth, roomHeight, columns, rows, true);

        for (int i = 1; i < rooms.Length; i++)
        {
            // Create a room.
            rooms[i] = new Room();

            // Setup the room based on the previous corridor.
            rooms[i].SetupRoom(roomWidth, roomHeight, columns, rows, corridors[i - 1]);

            // If we haven't reached the end of the corridors array...
            if (i < corridors.Length)
            {
                // ... create a corridor.
                corridors[i] = new Corridor();

                // Setup the corridor based on the room that was just created.
                corridors[i].SetupCorridor(rooms[i], corridorLength, roomWidth, roomHeight, columns, rows, false);

            }
        }

        // The player starts on the first room's lower-left tile. The spawn flags may move the
        // player later.
        playerPos = new Vector3(rooms[0].xPos, rooms[0].yPos, 0);
        player.transform.position = playerPos;
        // The exit goes on a random tile of a random room, possibly the first. Integer
        // Random.Range excludes the max, so x stays within xPos..xPos+roomWidth-1.
        int salleSortie = UnityEngine.Random.Range(0, rooms.Length);
        int x = UnityEngine.Random.Range(rooms[salleSortie].xPos, rooms[salleSortie].xPos + rooms[salleSortie].roomWidth);
        int y = UnityEngine.Random.Range(rooms[salleSortie].yPos, rooms[salleSortie].yPos + rooms[salleSortie].roomHeight);

        GameObject laSortie = Instantiate(sortie);
        laSortie.transform.position = new Vector3(x, y, 0);

        laSortie.transform.SetParent(boardHolder.transform);

    }

    /// <summary>
    /// Every room must lie inside columns x rows, or the tile write throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void SetTilesValuesForRooms()
    {

        for (int i = 0; i < rooms.Length; i++)
        {
            Room currentRoom = rooms[i];


            // Go through all the tiles in the current room.
            for (int j = 0; j < currentRoom.roomWidth; j++)
            {
                int xCoord = currentRoom.xPos + j;

                for (int k = 0; k < currentRoom.roomHeight; k++)
                {
                    int yCoord = currentRoom.yPos + k;

                    // The coordinates in the jagged array are based on the room's position and it's width and height.
                    tiles[xCoord][yCoord] = TileType.Floor;
                }
            }
        }
    }

    private void SetTilesValuesForCorridors()
    {

        for (int i = 0; i < corridors.Length; i++)
        {
            Corridor currentCorridor = corridors[i];

            // j = 0 marks the start tile itself, so a northward length of 6 fills
            // startY..startY+5.
            for (int j = 0; j < currentCorridor.corridorLength; j++)
            {
                int xCoord = currentCorridor.startXPos;
                int yCoord = currentCorridor.startYPos;



                switch (currentCorridor.direction)
                {
                    case Direction.North:

                        yCoord += j;
                        break;
                    case Direction.East:

                        xCoord += j;
                        break;
                    case Direction.South:

                        yCoord -= j;
                        break;
                    case Direction.West:

                        xCoord -= j;
                        break;
                }
                tiles[xCoord][yCoord] = TileType.Floor;

            }

        }
    }


    /// <summary>
    /// Room 0 is the player's start, so it gets no mobs. Each other room uses one randomly chosen
    /// eligible prefab. nbmonstretotal is summed by ref and copied to nbmonstre as the count still
    /// alive.
    /// </summary>
    private void instancierMobs()
    {
        nbmonstretotal = 0;


        for (int a = 1; a < rooms.Length; a++)
        {

            rooms[a].InstancierZombie(lesmobsquipeuventapparaitre[UnityEngine.Random.Range(0, lesmobsquipeuventapparaitre.Count)],ref nbmonstretotal, boardHolder);


        }
        nbmonstre = nbmonstretotal;

    }

    /// <summary>
    /// Floors go through the recording overload so they land in lessols. The edge passes put walls
    /// on the board's first and last lines next to floor on the lines just inside them. One cell
    /// can get walls from several checks, and Trouverlesdoublons removes the extras.
    /// </summary>
    private void InstantiateTiles()
    {

        for (int i = 0; i < tiles.Length; i++)
        {
            for (int j = 0; j < tiles[i].Length; j++)
            {
                if (tiles[i][j] == TileType.Floor)
                {
                    InstantiateFromArray(floorTiles, i, j, true);

                }
            }
        }

        // gauche bordure
        for (int j = 0; j < tiles[0].Length; j++)
        {
            if (tiles[1][j] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, 0, j);

            }
        }

        // droite bordure
        for (int i = 0; i < tiles.Length; i++)
        {
            if (tiles[i][rows - 2] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, i, rows - 1);
            }
        }
        //haut bordure
        for (int a = 0; a < tiles[0].Length; a++)
        {
            if (tiles[columns - 2][a] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, columns - 1, a);
            }
        }

        //bas bordure
        for (int i = 0; i < tiles.Length; i++)
        {
            if (tiles[i][1] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, i, 0);
            }
        }
        if (tiles[1][rows - 2] == TileType.Floor && tiles[0][rows - 1] != TileType.Floor)
        {
            InstantiateFromArray(wallTiles, 0, rows - 1);

        }
        if (tiles[1][1] == TileType.Floor && tiles[0][0] != TileType.Floor)
        {
            InstantiateFromArray(wallTiles, 0, 0);

        }

        if (tiles[columns - 2][rows - 2] == TileType.Floor && tiles[columns - 1][rows - 1] != TileType.Floor)
        {
            InstantiateFromArray(wallTiles, columns - 1, rows - 1);

        }
        if (tiles[columns - 2][1] == TileType.Floor && tiles[columns - 1][0] != TileType.Floor)
        {
            InstantiateFromArray(wallTiles, columns - 1, 0);

        }


        // Loop bounds of 1..Length-2 keep the ±1 neighbour indexes in range.
        for (int a = 1; a < tiles[0].Length - 1; a++)
        {
            if (tiles[1][a + 1] == TileType.Floor || tiles[1][a - 1] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, 0, a);

            }
        }
        for (int i = 1; i < tiles.Length - 1; i++)
        {
            if (tiles[i - 1][rows - 2] == TileType.Floor || tiles[i + 1][rows - 2] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, i, rows - 1);
            }
        }
        for (int a = 1; a < tiles[0].Length - 1; a++)
        {
            if (tiles[columns - 2][a + 1] == TileType.Floor || tiles[columns - 2][a - 1] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, columns - 1, a);
            }
        }
        for (int i = 1; i < tiles.Length - 1; i++)
        {
            if (tiles[i + 1][1] == TileType.Floor || tiles[i - 1][1] == TileType.Floor)
            {
                InstantiateFromArray(wallTiles, i, 0);

            }
        }
        // Every non-floor cell with a floor among its eight neighbours gets one wall per matching
        // neighbour, so up to eight walls can stack on it. The outer row and column are skipped so
        // i ± 1 and j ± 1 stay in range.
        for (int i = 1; i < tiles.Length - 1; i++)
        {
            for (int j = 1; j < tiles[i].Length - 1; j++)
            {
                if (tiles[i + 1][j] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);
                }
                if (tiles[i][j - 1] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);

                }
                if (tiles[i - 1][j] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);

                }
                if (tiles[i][j + 1] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);

                }
                if (tiles[i + 1][j - 1] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);

                }
                if (tiles[i + 1][j + 1] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);

                }
                if (tiles[i - 1][j - 1] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);


                }
                if (tiles[i - 1][j + 1] == TileType.Floor && tiles[i][j] != TileType.Floor)
                {
                    InstantiateFromArray(wallTiles, i, j);

                }
            }
        }



    }



    void InstantiateOuterWalls()
    {
        // The outer walls are one unit left, right, up and down from the board.
        float leftEdgeX = -1f;
        float rightEdgeX = columns + 0f;
        float bottomEdgeY = -1f;
        float topEdgeY = rows + 0f;

        // Instantiate both vertical walls (one on each side).
        InstantiateVerticalOuterWall(leftEdgeX, bottomEdgeY, topEdgeY);
        InstantiateVerticalOuterWall(rightEdgeX, bottomEdgeY, topEdgeY);

        // Instantiate both horizontal walls, these are one in left and right from the outer walls.
        InstantiateHorizontalOuterWall(leftEdgeX + 1f, rightEdgeX - 1f, bottomEdgeY);
        InstantiateHorizontalOuterWall(leftEdgeX + 1f, rightEdgeX - 1f, topEdgeY);
    }


    void InstantiateVerticalOuterWall(float xCoord, float startingY, float endingY)
    {
        // Start the loop at the starting value for Y.
        float currentY = startingY;

        // While the value for Y is less than the end value...
        while (currentY <= endingY)
        {
            // ... instantiate an outer wall tile at the x coordinate and the current y coordinate.
            InstantiateFromArray(outerWallTiles, xCoord, currentY);

            currentY++;
        }
    }


    void InstantiateHorizontalOuterWall(float startingX, float endingX, float yCoord)
    {
        // Start the loop at the starting value for X.
        float currentX = startingX;

        // While the value for X is less than the end value...
        while (currentX <= endingX)
        {
            // ... instantiate an outer wall tile at the y coordinate and the current x coordinate.
            InstantiateFromArray(outerWallTiles, currentX, yCoord);

            currentX++;
        }
    }


    /// <summary>
    /// An empty prefab array throws, because Random.Range(0, 0) returns 0.
    /// </summary>
    void InstantiateFromArray(GameObject[] prefabs, float xCoord, float yCoord)
    {
        int randomIndex = UnityEngine.Random.Range(0, prefabs.Length);
        Vector3 position = new Vector3(xCoord, yCoord, 0f);

        GameObject tileInstance = Instantiate(prefabs[randomIndex], position, Quaternion.identity);

        tileInstance.transform.parent = boardHolder.transform;
    }

    /// <summary>
    /// The bool is never read. It only selects this overload, which also records the tile in
    /// lessols.
    /// </summary>
    void InstantiateFromArray(GameObject[] prefabs, float xCoord, float yCoord, bool estSol)
    {
        int randomIndex = UnityEngine.Random.Range(0, prefabs.Length);
        Vector3 position = new Vector3(xCoord, yCoord, 0f);

        GameObject tileInstance = Instantiate(prefabs[randomIndex], position, Quaternion.identity);
        lessols.Add(tileInstance);
        tileInstance.transform.parent = boardHolder.transform;
    }





}
