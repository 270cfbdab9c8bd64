/*
 * Defines an achievement template that designers create from the asset menu. Its serialized fields
 * can only be read from code through the getters, and Achievement copies them when it builds a
 * runtime entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewObject", menuName = "Mes Objets/Achievement")]
public class AchievementAsset : ScriptableObject
{

    [SerializeField] private string nameAsset;

    [SerializeField] private T type;

    [SerializeField][Multiline(3)] private string description;

    [SerializeField] private bool hidden;

    [SerializeField] private int countTounlock;

    /// <summary>
    /// Sets every serialized field except type, so an asset built through this constructor keeps
    /// the default value of Type.
    /// </summary>
    public AchievementAsset(string Name, bool Hidden, int CountToUnlock, string Description)
    {
        this.nameAsset = Name;
        this.hidden = Hidden;
        this.countTounlock = CountToUnlock;
        this.description = Description;
       
    }

    public string Name
    {
        get
        {
            return nameAsset;
        }

    }

    public string Description
    {
        get
        {
            return description;
        }

    }
    public bool Hidden
    {
        get
        {
            return hidden;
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

}
