using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rectangle of floor on the board. Every tile stays inside the board with a margin of one,
/// since the wall passes write the first and last lines.
/// </summary>
public class Room
{
    public int xPos;                        // The x coordinate of the lower left tile of the room.
    public int yPos;                        // The y coordinate of the lower left tile of the room.
    public int roomWidth;                   // How many tiles wide the room is.
    public int roomHeight;                  // How many tiles high the room is.
    public Direction enteringCorridor;      // The direction of the corridor that enters this room.

    /// <summary>
    /// The first room: a random size, anywhere on the board.
    /// </summary>
    public void SetupRoom(IntRange widthRange, IntRange heightRange, int columns, int rows)
    {
        roomWidth = widthRange.Random;
        roomHeight = heightRange.Random;
        xPos = Random.Range(1, columns - roomWidth);
        yPos = Random.Range(1, rows - roomHeight);
    }

    /// <summary>
    /// A next room: a random size, placed so that it holds the tile past the end of the corridor,
    /// then pushed back inside the margin, which keeps that tile in it.
    /// </summary>
    public void SetupRoom(IntRange widthRange, IntRange heightRange, int columns, int rows, Corridor corridor)
    {
        enteringCorridor = corridor.direction;
        roomWidth = widthRange.Random;
        roomHeight = heightRange.Random;
        int x = corridor.EndPositionX;
        int y = corridor.EndPositionY;

        switch (corridor.direction)
        {
            case Direction.North:
                xPos = Random.Range(x - roomWidth + 1, x + 1);
                yPos = y + 1;
                break;
            case Direction.East:
                xPos = x + 1;
                yPos = Random.Range(y - roomHeight + 1, y + 1);
                break;
            case Direction.South:
                xPos = Random.Range(x - roomWidth + 1, x + 1);
                yPos = y - roomHeight;
                break;
            case Direction.West:
                xPos = x - roomWidth;
                yPos = Random.Range(y - roomHeight + 1, y + 1);
                break;
        }
        xPos = Mathf.Clamp(xPos, 1, columns - 1 - roomWidth);
        yPos = Mathf.Clamp(yPos, 1, rows - 1 - roomHeight);
    }

    /// <summary>
    /// Puts one to three of the mob on distinct random tiles of the room, under the board holder,
    /// and adds them to the total.
    /// </summary>
    public void InstancierZombie(GameObject mob, ref float total, GameObject boardHolder)
    {
        int nombre = Random.Range(1, 4);
        List<Vector3> places = new List<Vector3>();
        while (places.Count < nombre)
        {
            Vector3 place = new Vector3(Random.Range(xPos, xPos + roomWidth), Random.Range(yPos, yPos + roomHeight), 0);
            if (!places.Contains(place))
            {
                places.Add(place);
            }
        }
        foreach (Vector3 place in places)
        {
            GameObject zombie = Object.Instantiate(mob, place, Quaternion.identity);
            zombie.transform.SetParent(boardHolder.transform);
            total++;
        }
    }
}
