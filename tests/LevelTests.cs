/*
 * Drives the game scene through scripted input and checks the generated level: board layout,
 * seeds, area changes, the exit, the survival wave, the day timer and which mob kinds appear.
 * AssertBoard is the shared board check, built on Rooms, InRoom and OnBoard, and it runs again
 * after each new board. Rooms reads the board's private room list by reflection at each call, so
 * the checks follow the board as it stands at that moment. Tests start play with NewGame or Start,
 * advance it with Do commands, and read on-screen values through Text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Section B: the level, on the game scene.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Reflection on the private field "rooms" of the current Board; if that field is renamed,
    /// GetField returns null and every test using Rooms fails with a NullReferenceException.
    /// </summary>
    private static Room[] Rooms => (Room[])typeof(BoardCreator).GetField("rooms", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Board);

    /// <summary>
    /// Half-open bounds on both axes: a room with xPos 3 and roomWidth 4 holds x from 3 up to but
    /// not including 7.
    /// </summary>
    private static bool InRoom(Room r, Vector3 p) => p.x >= r.xPos && p.x < r.xPos + r.roomWidth && p.y >= r.yPos && p.y < r.yPos + r.roomHeight;

    /// <summary>
    /// Counts only objects whose direct parent is named BoardHolder, so objects parented elsewhere
    /// or unparented are left out.
    /// </summary>
    private static List<GameObject> OnBoard(string tag) =>
        Host.Objects.Where(o => o.transform.parent != null && o.transform.parent.gameObject.name == "BoardHolder" && o.tag == tag).ToList();

    private static string Text(string name) => Get<Text>(name).text;

    /// <summary>
    /// Opens the console with Quote, submits one command with Return, then closes it with a second
    /// Quote so play resumes.
    /// </summary>
    private static void Console(string command) => Do("key Quote", "type Console " + command, "key Return", "key Quote");

    /// <summary>
    /// One object a cell, every room tile a floor, floors inside the margin and enclosed by walls,
    /// one exit on a room tile, mobs in every room but the first and counted.
    /// </summary>
    private static void AssertBoard()
    {
        // Exit tiles count as floor, so the exit cell must also meet the margin and enclosure
        // checks below.
        var floors = OnBoard("Untagged").Concat(OnBoard("exit")).ToList();
        // Cells are keyed by positions cast to int, which truncates toward zero, so two objects in
        // the same whole-number cell collide here.
        var cells = floors.Concat(OnBoard("mur")).GroupBy(o => ((int)o.transform.position.x, (int)o.transform.position.y)).ToList();
        Assert.All(cells, c => Assert.Single(c));
        var taken = cells.Select(c => c.Key).ToHashSet();
        var floorCells = floors.Select(f => ((int)f.transform.position.x, (int)f.transform.position.y)).ToHashSet();
        foreach (var r in Rooms)
            for (int x = r.xPos; x < r.xPos + r.roomWidth; x++)
                for (int y = r.yPos; y < r.yPos + r.roomHeight; y++)
                    Assert.Contains((x, y), floorCells);
        // Each floor must keep one column or row of margin, and all eight neighbours plus its own
        // cell must hold a floor, exit or wall, so no floor touches an empty cell.
        foreach (var p in floors.Select(f => f.transform.position))
        {
            Assert.InRange(p.x, 1, Board.columns - 2);
            Assert.InRange(p.y, 1, Board.rows - 2);
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                    Assert.Contains(((int)p.x + dx, (int)p.y + dy), taken);
        }
        var exit = Assert.Single(OnBoard("exit"));
        Assert.Contains(Rooms, r => InRoom(r, exit.transform.position));
        var mobs = OnBoard("Mob");
        // The first room is skipped, so it may hold no mob while every later room holds at least
        // one.
        Assert.All(Rooms.Skip(1), r => Assert.Contains(mobs, m => InRoom(r, m.transform.position)));
        // Both counters must equal the mobs on the board, since nothing has been killed yet.
        Assert.Equal(mobs.Count, Board.Nbmonstre);
        Assert.Equal(mobs.Count, Board.NbmonstreTotal);
    }

    [Fact]
    public void B1_a_seed_builds_one_board_with_the_player_at_the_craft_spawn()
    {
        NewGame("Ana", 1234);
        string first = Commands.Map();
        AssertBoard();
        Assert.Equal("1234", Text("Seed"));
        Assert.Equal("1", Text("Area"));
        // PlayerPos is the first room's corner, while the player itself starts at SpawnCraft, not
        // on that spot.
        Assert.Equal(new Vector3(Rooms[0].xPos, Rooms[0].yPos, 0), Board.PlayerPos);
        Assert.Equal(GameObject.Find("SpawnCraft").transform.position, Player.transform.position);

        // Restart followed by the same seed under another name must rebuild the identical map, so
        // generation depends on the seed and not on the save name.
        Restart();
        NewGame("Bob", 1234);
        Assert.Equal(first, Commands.Map());
    }

    [Fact]
    public void Boards_of_many_seeds_keep_the_rules_and_start_the_player_in_the_first_room()
    {
        Start("Tower_waves");
        // With autoGeneration off, the G key builds a board from the columns, rows and seedMap set
        // by hand.
        Board.autoGeneration = false;
        for (int seed = 1; seed <= 16; seed++)
        {
            // The last boards are 100 wide, the script's own size.
            if (seed > 12) Board.columns = Board.rows = 100;
            // Sixteen seeds from 7919 to 126704 in steps of 7919.
            Board.seedMap = seed * 7919;
            Do("key G");
            AssertBoard();
            Assert.Equal(Board.PlayerPos, Player.transform.position);
        }
    }

    [Fact]
    public void B2_G_builds_a_new_board_M_the_next_area_and_every_eighth_saves_at_the_craft_spawn()
    {
        NewGame("Ana", 1234);
        var exit = GameObject.FindGameObjectWithTag("exit").transform.position;
        Do("key G");
        AssertBoard();
        // G rerolls the board, so the exit is expected to move; this relies on the new board
        // differing from the old one.
        Assert.NotEqual(exit, GameObject.FindGameObjectWithTag("exit").transform.position);

        Do("key M");
        AssertBoard();
        // The seed is expected to grow by 10 per area: 1234 becomes 1244 in area 2.
        Assert.Equal(("2", "1244"), (Text("Area"), Text("Seed")));
        Assert.Equal(0, Player.GetComponent<Player_stats>().xp);
        // Moving to a new area must clear all objects carrying Objet or lootItem components.
        Assert.DoesNotContain(Host.Objects, o => o.GetComponent<Objet>() != null || o.GetComponent<lootItem>() != null);
        Assert.Equal(Board.PlayerPos, Player.transform.position);

        for (int area = 3; area <= 8; area++) Do("key M");
        // Six more M presses reach area 8 with seed 1234 + 7 × 10 = 1304; at that area the player
        // goes to SpawnCraft instead of PlayerPos and the game is saved.
        Assert.Equal(("8", "1304"), (Text("Area"), Text("Seed")));
        Assert.Equal(GameObject.Find("SpawnCraft").transform.position, Player.transform.position);
        string save = File.ReadAllText("Saves/Save_Ana/Game.xml");
        Assert.Contains("<Area>8</Area>", save);
        Assert.Contains("<seed>1304</seed>", save);
    }

    [Fact]
    public void G_and_M_wait_while_the_console_pauses_the_game()
    {
        NewGame();
        // Quote leaves the console open, so M and G arrive while the game is paused and must
        // change neither area nor position.
        Do("key Quote", "key M", "key G");
        Assert.Equal(BoardCreator.Gamestatut.pause, BoardCreator.GT);
        Assert.Equal(1, Board.Area);
        Assert.Equal(GameObject.Find("SpawnCraft").transform.position, Player.transform.position);
    }

    [Fact]
    public void B3_the_exit_tells_of_live_mobs_then_opens_the_next_area_menu()
    {
        NewGame();
        Console("/tp exit");
        Do("wait 0.1");
        // The exit only warns while mobs are alive.
        Assert.Contains("Notification: tout les zombies ne sont pas mort", Commands.Show());

        // Teleporting onto a wall first moves the player off the exit, so the next teleport to the
        // exit is a fresh arrival.
        Console("/tp mur");
        Console("/killall");
        Console("/tp exit");
        Do("wait 0.1");
        Assert.True(GameObject.Find("menunextarea").activeSelf);
        // The next-area menu stops time until one of its buttons is chosen.
        Assert.Equal(0, Time.timeScale);
        Do("click Next_Area_Menu No");
        Assert.Null(GameObject.Find("menunextarea"));
        Assert.Equal(1, Time.timeScale);

        // Leaving and returning to the exit reopens the menu after No closed it.
        Console("/tp mur");
        Console("/tp exit");
        Do("wait 0.1", "click Next_Area_Menu Yes");
        Assert.Equal(2, Board.Area);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Board.PlayerPos, Player.transform.position);
    }

    [Fact]
    public void B4_signaler_appends_the_seed_to_SeedError()
    {
        NewGame("Ana", 1234);
        Do("click GameManager signaler", "key M", "click GameManager signaler");
        // Each click adds one line to the file, in click order, holding the seed at the time of
        // that click.
        Assert.Equal(new[] { "1234", "1244" }, File.ReadAllLines("SeedError.txt"));
    }

    [Fact]
    public void B5_the_teleporter_puts_the_player_on_the_first_room()
    {
        NewGame();
        Do("key I", "axis Vertical -1", "wait 0.5", "axis Vertical 0");
        var p = Player.transform.position;
        Assert.Equal(Board.PlayerPos.x, p.x);
        // After the teleporter the player has walked downward for 0.5 s, so y may sit up to 0.5
        // below the first room's corner while x stays equal.
        Assert.InRange(Board.PlayerPos.y - p.y, 0, 0.5f);
    }

    [Fact]
    public void B6_a_survival_wave_brings_zombies_for_30_seconds_then_the_next_area()
    {
        Scenes.Survis = true;
        NewGame();
        Assert.Equal(GameObject.Find("SpawnSurvis").transform.position, Player.transform.position);
        // Only unparented zombies count, which leaves the board's own mobs under BoardHolder out
        // of the wave.
        Func<int> wave = () => Host.Objects.Count(o => o.name == "Zombie(Clone)" && o.transform.parent == null);
        Do("wait 15");
        Assert.InRange(wave(), 7, 30);
        // A bar half full at 15 s fits a 30 s wave.
        Assert.InRange(Get<Image>("TimeBar").fillAmount, 0.45f, 0.55f);
        // At 33 s the wave is over and cleared, yet the area only changes by 39 s, so a delay
        // follows the wave.
        Do("wait 18");
        Assert.Equal(0, wave());
        Assert.Equal(1, Board.Area);
        Do("wait 6");
        Assert.Equal(2, Board.Area);
        Assert.False(Board.Survis);
        Assert.Null(GameObject.Find("TimeBar"));
        AssertBoard();
    }

    [Fact]
    public void B7_the_day_timer_counts_game_minutes_and_stops()
    {
        NewGame();
        Do("wait 3.05");
        // One real second advances one game minute: 3.05 s shows 00h03m.
        Assert.Equal("Day 1\n00h03m", Text("DayTimer"));
        DayTimer.hours = 23;
        DayTimer.minutes = 59;
        Do("wait 1");
        // From 23h59m one more minute rolls over to the next day at 00h00m.
        Assert.Equal("Day 2\n00h00m", Text("DayTimer"));
        DayTimer.STOP();
        Do("wait 3");
        // After STOP the clock moves one more minute and then halts, so three seconds show only
        // 00h01m.
        Assert.Equal("Day 2\n00h01m", Text("DayTimer"));
    }

    [Fact]
    public void B8_mobs_appear_from_their_area_on()
    {
        NewGame();
        // Distinct names, sorted, so the result ignores mob counts and spawn order.
        string Kinds() => string.Join(",", OnBoard("Mob").Select(m => m.name).Distinct().OrderBy(n => n));
        Assert.Equal("Zombie(Clone)", Kinds());
        Do("key M");
        // Dogs join from area 2 and kamikazes from area 3; area 4 brings no new kind.
        Assert.Equal("Dog(Clone),Zombie(Clone)", Kinds());
        Do("key M");
        Assert.Equal("Dog(Clone),Kamikaze(Clone),Zombie(Clone)", Kinds());
        Do("key M");
        Assert.Equal("Dog(Clone),Kamikaze(Clone),Zombie(Clone)", Kinds());
    }
}
