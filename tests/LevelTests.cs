using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Section B: the level, on the game scene.</summary>
public class LevelTests : GameTest
{
    private static Room[] Rooms => (Room[])typeof(BoardCreator).GetField("rooms", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Board);

    private static bool InRoom(Room r, Vector3 p) => p.x >= r.xPos && p.x < r.xPos + r.roomWidth && p.y >= r.yPos && p.y < r.yPos + r.roomHeight;

    private static List<GameObject> Tiles(string tag) =>
        Host.Objects.Where(o => o.transform.parent != null && o.transform.parent.gameObject.name == "BoardHolder" && o.tag == tag).ToList();

    [Fact]
    public void B1_a_seed_builds_one_enclosed_board_with_an_exit_and_mobs_in_every_room_but_the_first()
    {
        NewGame("Ana", 1234);
        string first = Commands.Map();
        Assert.Equal("1234", Get<UnityEngine.UI.Text>("Seed").text);
        Assert.Equal("1", Get<UnityEngine.UI.Text>("Area").text);

        var cells = Tiles("Untagged").Concat(Tiles("mur")).Concat(Tiles("exit"))
            .GroupBy(o => ((int)o.transform.position.x, (int)o.transform.position.y)).ToList();
        Assert.All(cells, c => Assert.Single(c));
        var taken = cells.Select(c => c.Key).ToHashSet();
        foreach (var floor in Tiles("Untagged").Concat(Tiles("exit")))
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                    Assert.Contains(((int)floor.transform.position.x + dx, (int)floor.transform.position.y + dy), taken);

        var exit = Assert.Single(Tiles("exit"));
        Assert.Contains(Rooms, r => InRoom(r, exit.transform.position));
        var mobs = Tiles("Mob");
        Assert.All(Rooms.Skip(1), r => Assert.Contains(mobs, m => InRoom(r, m.transform.position)));
        Assert.Equal(mobs.Count, Board.Nbmonstre);
        Assert.Equal(mobs.Count, Board.NbmonstreTotal);
        Assert.Equal(new Vector3(Rooms[0].xPos, Rooms[0].yPos, 0), Board.PlayerPos);
        Assert.Equal(GameObject.Find("SpawnCraft").transform.position, Player.transform.position);

        Restart();
        NewGame("Bob", 1234);
        Assert.Equal(first, Commands.Map());
    }
}
