/*
 * Builds new in-memory asset objects on every call, so each scene build gets its own sprites,
 * names and recipe lists, and no item object is shared between builds. Recipe turns flat id and
 * count pairs into recipe lists. The private builders wrap the item constructors with a fixed
 * description pattern and TypeItem, then Named copies the key into the object name. Items lists
 * the entries by position, and the recipes here and the drops and quick crafts in Scenes all refer
 * to items by those positions. Achievements are built the same way, with their counter written in
 * after construction.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// What Unity's asset files would hold: the item database (ids 0 to 43), the achievements, the
/// dictionary and blank placeholder art. Each scene build makes its own copies, as a fresh load would.
/// </summary>
public static class Assets
{
    /// <summary>
    /// Reads dictionary.xml relative to the working directory on each call and wraps its text in a
    /// new TextAsset; File.ReadAllText throws if the file is missing.
    /// </summary>
    public static TextAsset Dictionary() => new TextAsset(File.ReadAllText("dictionary.xml"));

    /// <summary>
    /// Each call returns a new Sprite that holds only the given name.
    /// </summary>
    public static Sprite Art(string name) => new Sprite { name = name };

    public static AudioClip Sound(string name, float length) => new AudioClip { name = name, length = length };

    /// <summary>
    /// Reads the arguments as id and count pairs. Recipe(3, 5) is one entry of 5 of item 3, and
    /// Recipe(2, 3, 0, 1) is 3 of item 2 followed by 1 of item 0. The argument count must be even,
    /// because with an odd count idAndCount[i + 1] runs past the end. No arguments give an empty
    /// list.
    /// </summary>
    public static List<ItemCraftRecipe> Recipe(params int[] idAndCount)
    {
        var recipe = new List<ItemCraftRecipe>();
        for (int i = 0; i < idAndCount.Length; i += 2)
            recipe.Add(new ItemCraftRecipe { Id_object = idAndCount[i], quantitee = idAndCount[i + 1] });
        return recipe;
    }

    /// <summary>
    /// Sets the object name to the key after construction and returns the same object, so each
    /// builder below stays a single expression.
    /// </summary>
    private static T Named<T>(T item, string key) where T : ItemAsset
    {
        item.name = key;
        return item;
    }

    /// <summary>
    /// Defaults to common rarity. Without a recipe it gets an empty list, which keeps the material
    /// out of Craftable. The level is fixed at 1.
    /// </summary>
    private static ItemAsset Material(string key, NiveauRare rare = NiveauRare.Commun, List<ItemCraftRecipe> recipe = null) =>
        Named(new ItemAsset(key, rare, key + ": a material.", Art(key), recipe ?? Recipe(), TypeItem.Construction, 1), key);

    /// <summary>
    /// Usable items get common rarity, the Construction type and the level passed in.
    /// </summary>
    private static UseItemAsset Usable(string key, int level, List<ItemCraftRecipe> recipe = null) =>
        Named(new UseItemAsset(key, NiveauRare.Commun, key + ": can be used.", Art(key), recipe ?? Recipe(), TypeItem.Construction, level), key);

    /// <summary>
    /// max and min reach the constructor in that order, right after the weapon type, which picks
    /// Epee, Hache or Lance. An omitted recipe becomes an empty list, not null.
    /// </summary>
    private static Arme_Asset Weapon(string key, Type_Arme type, float max, float min, float speed, int level, NiveauRare rare, List<ItemCraftRecipe> recipe = null) =>
        Named(new Arme_Asset(key, rare, key + ": a melee weapon.", type, max, min, speed, Art(key), recipe ?? Recipe(), TypeItem.Arme, level), key);

    /// <summary>
    /// Every bow is built as Type_Arme.Arc with TypeItem.Distance, and its distance goes in after
    /// the type.
    /// </summary>
    private static ArmeDistanceAsset Bow(string key, float damage, float speed, float distance, int level, NiveauRare rare, List<ItemCraftRecipe> recipe = null) =>
        Named(new ArmeDistanceAsset(key, rare, key + ": a bow.", Type_Arme.Arc, damage, speed, Art(key), recipe ?? Recipe(), TypeItem.Distance, distance, level), key);

    /// <summary>
    /// Arrows pass Piece_equipement.tete as their piece argument and TypeItem.Munitions as their
    /// type, always at common rarity.
    /// </summary>
    private static MunitionAsset Arrows(string key, int damage, int level, List<ItemCraftRecipe> recipe = null) =>
        Named(new MunitionAsset(key, NiveauRare.Commun, key + ": arrows.", Piece_equipement.tete, damage, Art(key), recipe ?? Recipe(), TypeItem.Munitions, level), key);

    private static Piece_Equipement_Asset Armour(string key, Piece_equipement piece, float defence, int life, float speed, int level, NiveauRare rare, List<ItemCraftRecipe> recipe = null)
    {
        var armour = Named(new Piece_Equipement_Asset(key, rare, key + ": armour.", piece, defence, life, Art(key), recipe ?? Recipe(), TypeItem.Piece_equipement, level), key);
        // speed is set after construction because the constructor call takes none. In Items, only
        // the boots and shoes get a nonzero value.
        armour.speed = speed;
        return armour;
    }

    /// <summary>The database, in id order: a new save starts with 26 (equipped), 41, 42 and 43.</summary>
    public static List<ItemAsset> Items() => new List<ItemAsset>
    {
        Material("Wood"), Material("Stone"), Material("Iron"), Material("Leather"), Material("Cloth"),
        Material("Rope", NiveauRare.Commun, Recipe(4, 2)),
        Material("Plank", NiveauRare.Commun, Recipe(0, 2)),
        Arrows("Arrows", 5, 1, Recipe(0, 1, 1, 1)),
        Bow("Bow", 10, 1, 10, 1, NiveauRare.Commun, Recipe(6, 2, 5, 1)),
        Armour("LeatherHelmet", Piece_equipement.tete, 0.05f, 10, 0, 1, NiveauRare.Commun, Recipe(3, 3)),
        Armour("LeatherVest", Piece_equipement.buste, 0.1f, 20, 0, 1, NiveauRare.Commun, Recipe(3, 5)),
        Armour("LeatherBoots", Piece_equipement.botte, 0.05f, 5, 0.1f, 1, NiveauRare.Commun, Recipe(3, 2)),
        Weapon("WoodenSword", Type_Arme.Epee, 6, 3, 0.5f, 1, NiveauRare.Commun, Recipe(0, 3)),
        Weapon("Axe", Type_Arme.Hache, 12, 6, 1, 2, NiveauRare.Commun, Recipe(0, 2, 2, 2)),
        Weapon("Spear", Type_Arme.Lance, 9, 5, 0.7f, 1, NiveauRare.Commun, Recipe(0, 2, 1, 1)),
        Weapon("IronSword", Type_Arme.Epee, 15, 8, 0.6f, 3, NiveauRare.Rare, Recipe(2, 3, 0, 1)),
        Armour("IronHelmet", Piece_equipement.tete, 0.1f, 20, 0, 3, NiveauRare.Rare, Recipe(2, 3)),
        Armour("IronArmour", Piece_equipement.buste, 0.2f, 40, 0, 3, NiveauRare.Rare, Recipe(2, 5)),
        Armour("IronBoots", Piece_equipement.botte, 0.1f, 10, 0.05f, 3, NiveauRare.Rare),
        Bow("LongBow", 20, 1.5f, 15, 4, NiveauRare.Epique),
        Arrows("IronArrows", 10, 3, Recipe(2, 1, 0, 1)),
        Usable("Bandage", 1, Recipe(4, 2)),
        Usable("Herb", 1), Usable("Meat", 1),
        Material("Coal"), Material("Gold", NiveauRare.Rare),
        Weapon("Knife", Type_Arme.Epee, 5, 2, 0.279f, 1, NiveauRare.Commun),
        Material("Diamond", NiveauRare.Legendaire), Material("Bone"), Material("Glass"),
        Weapon("GoldSword", Type_Arme.Epee, 25, 15, 0.5f, 8, NiveauRare.Legendaire),
        Weapon("Hammer", Type_Arme.Hache, 18, 10, 1.2f, 5, NiveauRare.Rare),
        Weapon("Pike", Type_Arme.Lance, 14, 8, 0.8f, 4, NiveauRare.Rare),
        Armour("Bandana", Piece_equipement.tete, 0.02f, 5, 0, 1, NiveauRare.Commun),
        Armour("ClothShirt", Piece_equipement.buste, 0.03f, 10, 0, 1, NiveauRare.Commun),
        Armour("ClothShoes", Piece_equipement.botte, 0.02f, 2, 0.05f, 1, NiveauRare.Commun),
        Bow("HuntingBow", 15, 1.2f, 12, 2, NiveauRare.Rare),
        Arrows("BoneArrows", 7, 1),
        Usable("Potion", 2), Usable("Mushroom", 1),
        Material("Nails"),
        Armour("Cap", Piece_equipement.tete, 0.02f, 5, 0, 1, NiveauRare.Commun),
        Bow("ShortBow", 8, 1, 8, 1, NiveauRare.Commun),
        Arrows("WoodArrows", 4, 1),
    };

    /// <summary>The items with a recipe, in id order.</summary>
    public static List<ItemAsset> Craftable(List<ItemAsset> items) => items.FindAll(i => i.larecette.Count > 0);

    private static AchievementAsset Succes(string name, Achievements.COUNTER type, int count, bool hidden)
    {
        // The description key is the name plus Desc, so Slayer reads SlayerDesc. hidden and count
        // pass straight to the constructor.
        var asset = new AchievementAsset(name, hidden, count, name + "Desc");
        // The constructor call takes no counter, so Host.Set writes the type field by name
        // afterwards.
        Host.Set(asset, "type", type);
        return asset;
    }

    /// <summary>KillMonster at two thresholds, the second hidden, and one for each other counter.</summary>
    public static List<AchievementAsset> AchievementList() => new List<AchievementAsset>
    {
        Succes("FirstBlood", Achievements.COUNTER.KillMonster, 1, false),
        Succes("Slayer", Achievements.COUNTER.KillMonster, 20, true),
        Succes("Treasure", Achievements.COUNTER.OpenChest, 1, false),
        Succes("Crafter", Achievements.COUNTER.CraftItem, 5, false),
        Succes("Veteran", Achievements.COUNTER.LevelUp, 5, false),
        Succes("Explorer", Achievements.COUNTER.NextArea, 8, false),
        Succes("Martyr", Achievements.COUNTER.Death, 1, false),
    };
}
