global using T = Achievements.COUNTER;

/// <summary>
/// What the achievements count. The scripts name the same enum T, through the alias above.
/// </summary>
public class Achievements
{
    /// <summary>
    /// Numbered 0 to 5: Achievement.data and the achievement list walk them by number. The game
    /// counts KillMonster.
    /// </summary>
    public enum COUNTER
    {
        KillMonster = 0,
        OpenChest = 1,
        CraftItem = 2,
        LevelUp = 3,
        NextArea = 4,
        Death = 5,
    }
}
