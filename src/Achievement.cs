/*
 * Holds one runtime achievement built from an AchievementAsset. Name, description, type, hidden
 * flag and unlock target are fixed when it is constructed, and only IsUnlocked can change
 * afterwards. The class is serializable, so Unity serializes its fields the same way it does the
 * asset's.
 */
using UnityEngine;

[System.Serializable]
public class Achievement
{

    [SerializeField] private string name;
    [SerializeField] private T type;
    [SerializeField][Multiline(3)] private string description;
    [SerializeField] private bool isUnlocked;
    [SerializeField] private bool hidden;
    [SerializeField] private int countTounlock;

    /// <summary>
    /// Copies each field from the asset and starts locked, so unlocking is tracked on this object
    /// and the shared asset is left unchanged.
    /// </summary>
    public Achievement(AchievementAsset AA)
    {
        this.name = AA.Name;
        this.hidden = AA.Hidden;
        this.countTounlock = AA.CountToUnlock;
        this.isUnlocked = false;
        this.type = AA.Type;
        this.description = AA.Description;
       
    }

    public string Name
    {
        get
        {
            return name;
        }

    }
    public bool Hidden
    {
        get
        {
            return hidden;
        }
    }
    public string Description
    {
        get
        {
            return description;
        }

    }
    public int CountToUnlock
    {
        get
        {
            return countTounlock;
        }
    }

    public T Type
    {
        get
        {
            return type;
        }
    }

    public bool IsUnlocked
    {
        get
        {
            return isUnlocked;
        }
        set { isUnlocked = value; }
    }




}
