/// <summary>
/// The way a corridor leaves its room.
/// </summary>
public enum Direction
{
    North,
    East,
    South,
    West,
}
