using UnityEngine;

/// <summary>
/// A straight line of floor that leaves its room from one side. The tile past its end, where the
/// next room stands, stays inside the board's margin.
/// </summary>
public class Corridor
{
    public int startXPos;                   // The x coordinate of the first tile of the corridor.
    public int startYPos;                   // The y coordinate of the first tile of the corridor.
    public int corridorLength;              // How many tiles long the corridor is.
    public Direction direction;             // The way the corridor goes from its room.

    public int EndPositionX
    {
        get
        {
            if (direction == Direction.East)
                return startXPos + corridorLength - 1;
            if (direction == Direction.West)
                return startXPos - corridorLength + 1;
            return startXPos;
        }
    }

    public int EndPositionY
    {
        get
        {
            if (direction == Direction.North)
                return startYPos + corridorLength - 1;
            if (direction == Direction.South)
                return startYPos - corridorLength + 1;
            return startYPos;
        }
    }

    /// <summary>
    /// A random direction, never back into the corridor that led into the room after the first one;
    /// a side with no space left gives way to the next direction. The length comes from its range,
    /// cut so the tile past the end stays inside the margin.
    /// </summary>
    public void SetupCorridor(Room room, IntRange length, IntRange roomWidth, IntRange roomHeight, int columns, int rows, bool firstCorridor)
    {
        Direction retour = (Direction)(((int)room.enteringCorridor + 2) % 4);
        direction = (Direction)Random.Range(0, 4);
        int maxLength = 0;
        while (true)
        {
            if (!firstCorridor && direction == retour)
            {
                direction = (Direction)(((int)direction + 1) % 4);
                continue;
            }
            switch (direction)
            {
                case Direction.North:
                    startXPos = Random.Range(room.xPos, room.xPos + room.roomWidth);
                    startYPos = room.yPos + room.roomHeight;
                    maxLength = rows - 2 - startYPos;
                    break;
                case Direction.East:
                    startXPos = room.xPos + room.roomWidth;
                    startYPos = Random.Range(room.yPos, room.yPos + room.roomHeight);
                    maxLength = columns - 2 - startXPos;
                    break;
                case Direction.South:
                    startXPos = Random.Range(room.xPos, room.xPos + room.roomWidth);
                    startYPos = room.yPos - 1;
                    maxLength = startYPos - 1;
                    break;
                case Direction.West:
                    startXPos = room.xPos - 1;
                    startYPos = Random.Range(room.yPos, room.yPos + room.roomHeight);
                    maxLength = startXPos - 1;
                    break;
            }
            if (maxLength >= 1)
            {
                break;
            }
            direction = (Direction)(((int)direction + 1) % 4);
        }
        corridorLength = Mathf.Clamp(length.Random, 1, maxLength);
    }
}
