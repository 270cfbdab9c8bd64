/*
 * Drives the game scene's inventory, equipment, craft tables and chest through the host's command
 * strings, then checks the components it finds by name. Each test begins with NewGame, so it runs
 * in a fresh folder with first static values. The helpers read three things: the grid's entry
 * list, the twelve visible slot icons and the tooltip texts. Expected numbers come from the
 * assertions themselves rather than being computed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Unitycoding.UIWidgets;
using Xunit;
using GT = BoardCreator.Gamestatut;

/// <summary>Section D: inventory, crafting and chest, on the game scene.</summary>
public class InventoryTests : GameTest
{
    /// <summary>
    /// The grid's inv list holds the entries in order, while slots holds the twelve slot objects
    /// shown for the current page.
    /// </summary>
    private static Inventaire_Item Inv => Get<Inventaire_Item>("Grid");
    private static Player_stats Stats => Player.GetComponent<Player_stats>();
    private static ItemAsset Asset(int id) => Get<BDD_Asset_object>("BDD").getItem(id);
    /// <summary>
    /// A slot shows an item only when it has a child, and that first child carries the Item
    /// component, so an empty slot yields null; AssertPage filters these out and D3 asserts on
    /// them.
    /// </summary>
    private static Item Icon(int slot) => Inv.slots[slot].transform.childCount > 0 ? Inv.slots[slot].transform.GetChild(0).GetComponent<Item>() : null;
    private static string Text(string name) => Get<Text>(name).text;
    private static string Tip(string name) => Get<TooltipTrigger>(name).tooltip;
    /// <summary>
    /// Equipped icons are tinted orange (red 1, green 0.5, blue 0). Equals compares exact
    /// components, so any other tint fails, such as the white of an unequipped icon.
    /// </summary>
    private static bool Orange(int slot) => Icon(slot).GetComponent<Image>().color.Equals(new Color(1f, 0.5f, 0f));

    /// <summary>Through the console. The first I closes the inventory that a new game opens, so the player can walk.</summary>
    private static void Give(params int[] idAndCount)
    {
        Do("key I", "key Quote");
        // Arguments come in id and count pairs: Give(9, 1, 30, 1) sends /get 9 1 and then /get 30
        // 1.
        for (int i = 0; i < idAndCount.Length; i += 2) Do("type Console /get " + idAndCount[i] + " " + idAndCount[i + 1], "key Return");
        Do("key Quote");
    }

    /// <summary>
    /// Holds the axis for 0.3 s and then releases it; tests walk right to the craft table, left to
    /// the quick craft table and up to the chest.
    /// </summary>
    private static void Walk(string axis, float value) => Do("axis " + axis + " " + value, "wait 0.3", "axis " + axis + " 0", "wait 0.1");

    /// <summary>Past the last click's half second, then two clicks.</summary>
    private static void DoubleClick(string target) => Do("wait 0.6", "click " + target + " click", "click " + target + " click");

    /// <summary>
    /// Checks the pages label, and that the non-empty slots show inv's slice starting at from, of
    /// length count. For example, 30 entries put entries 24 to 29 on page 3, so from is 24 and
    /// count is 6.
    /// </summary>
    private static void AssertPage(string text, int from, int count)
    {
        Assert.Equal(text, Text("Pages"));
        // Slot indices are mapped to icons in order, so entries must fill the slots in list order
        // for the sequences to match.
        Assert.Equal(Inv.inv.Skip(from).Take(count).Select(e => e.item), Enumerable.Range(0, 12).Select(Icon).Where(i => i != null).Select(i => i.Items.item));
    }

    [Fact]
    public void D1_I_toggles_the_inventory_and_pages_show_twelve_items_each_way()
    {
        NewGame();
        var panel = GameObject.Find("Inventory");
        Do("key I");
        Assert.False(panel.activeSelf);
        Assert.Equal(GT.encours, BoardCreator.GT);
        Do("key I");
        Assert.Equal(GT.craft_inventaire, BoardCreator.GT);
        // Slot 2 holds the starting short bow, and its tooltip ends with the stack count.
        Assert.Contains("Short bow", Icon(2).GetComponent<TooltipTrigger>().tooltip);
        Assert.EndsWith("<i>x1</i></color>", Icon(2).GetComponent<TooltipTrigger>().tooltip);

        // Three L presses in the console, plus the one item from Give, bring inv to 30 entries.
        // That is 12 + 12 + 6, hence three pages.
        Do("key Quote", "key L", "key L", "key L", "key Quote");
        Give(30, 1);
        Do("key I");
        Assert.Equal(30, Inv.inv.Count);
        AssertPage("Page 1/3", 0, 12);
        Do("click Inventaire_Item next");
        AssertPage("Page 2/3", 12, 12);
        Do("click Inventaire_Item next");
        AssertPage("Page 3/3", 24, 6);
        // Next is disabled on the last page, and Back on the first.
        Assert.False(Get<Button>("Next").interactable);
        Do("click Inventaire_Item back");
        AssertPage("Page 2/3", 12, 12);
        Do("click Inventaire_Item back");
        AssertPage("Page 1/3", 0, 12);
        Assert.False(Get<Button>("Back").interactable);
    }

    [Fact]
    public void D2_a_double_click_equips_and_unequips_weapons_armour_bow_and_arrows()
    {
        NewGame();
        Give(9, 1, 30, 1, 12, 1); // leather helmet, gold sword (level 8), wooden sword
        Do("key I");
        // Slots 4 to 6 hold the given items in order, so slot 6 is the wooden sword. Equipping it
        // sets cac and a melee delay of 0.5, and unequips the starting knife at entry 0.
        DoubleClick("Slot6/Item(Clone)");
        Assert.Equal(Asset(12), Stats.equipementjoueur.cac);
        Assert.Equal(0.5f, Player.GetComponent<playerControl>().vitesseatk);
        Assert.False(Inv.inv[0].equiper);
        Assert.True(Orange(6));

        DoubleClick("Slot1/Item(Clone)"); // cap: head, life 5
        DoubleClick("Slot4/Item(Clone)"); // leather helmet replaces it: life 10, 5%
        Assert.Equal(Asset(9), Stats.equipementjoueur.tete);
        Assert.False(Inv.inv[1].equiper);
        // Base life 100 plus the helmet's 10 makes 110, not 115, because the cap's 5 is removed
        // when the helmet replaces it.
        Assert.Equal(110, Stats.vie_max);
        Assert.Equal(110, Stats.vie);
        Assert.Equal(0.05f, Stats.ResistanceEmpoisonement, 4);

        // Equipping the bow and then the arrows clears the melee weapon and fills the quiver with
        // one arrow.
        DoubleClick("Slot2/Item(Clone)");
        DoubleClick("Slot3/Item(Clone)");
        Assert.Null(Stats.equipementjoueur.cac);
        Assert.Equal(Asset(42), Stats.equipementjoueur.carquois.arc);
        Assert.Equal(Asset(43), Stats.equipementjoueur.carquois.fleches);
        Assert.Equal(1, Stats.equipementjoueur.carquois.nbfleche);
        Assert.True(Orange(2) && Orange(3));

        // Slot 5 is the level 8 gold sword, and the double click leaves it unequipped.
        DoubleClick("Slot5/Item(Clone)");
        Assert.False(Inv.inv[5].equiper);
        // A second double click on the equipped helmet removes it: life max returns to 100 and the
        // tint returns to white.
        DoubleClick("Slot4/Item(Clone)");
        Assert.Null(Stats.equipementjoueur.tete);
        Assert.Equal(100, Stats.vie_max);
        Assert.Equal(Color.white, Icon(4).GetComponent<Image>().color);
    }

    [Fact]
    public void D3_dragging_swaps_with_an_icon_moves_to_an_empty_slot_and_snaps_back_elsewhere()
    {
        NewGame();
        // The icon components are kept so that the test checks the same objects moved between
        // slots.
        Item cap = Icon(1), bow = Icon(2), arrows = Icon(3), knife = Icon(0);
        // A drag runs begin, drag, drop on the target slot, then end on the icon at its new place.
        // Dropping on an occupied slot swaps the two, so the cap and the bow trade slots.
        Do("click Slot1/Item(Clone) OnBeginDrag", "mouse 300 200", "click Slot1/Item(Clone) OnDrag", "click Slot2 OnDrop", "click Slot2/Item(Clone) OnEndDrag");
        Assert.Equal(cap, Icon(2));
        Assert.Equal(bow, Icon(1));
        // Slot 8 is empty, so the arrows move there and slot 3 is left empty.
        Do("click Slot3/Item(Clone) OnBeginDrag", "click Slot8 OnDrop", "click Slot8/Item(Clone) OnEndDrag");
        Assert.Equal(arrows, Icon(8));
        Assert.Null(Icon(3));
        // Equipping from the new slots shows that the entries followed their icons: the cap (asset
        // 41) gives life 105.
        DoubleClick("Slot2/Item(Clone)");
        DoubleClick("Slot8/Item(Clone)");
        Assert.Equal(Asset(41), Stats.equipementjoueur.tete);
        Assert.Equal(105, Stats.vie_max);
        Assert.Equal(Asset(43), Stats.equipementjoueur.carquois.fleches);
        DoubleClick("Slot8/Item(Clone)");
        Assert.Null(Stats.equipementjoueur.carquois.fleches);
        var start = knife.transform.position;
        // Ending the drag over its own slot puts the knife back in slot 0 at its exact starting
        // position.
        Do("click Slot0/Item(Clone) OnBeginDrag", "click Slot0/Item(Clone) OnDrag", "click Slot0/Item(Clone) OnEndDrag");
        Assert.Equal(knife, Icon(0));
        Assert.Equal(start, knife.transform.position);
    }

    [Fact]
    public void D4_a_picked_up_item_goes_into_the_inventory_with_a_notice()
    {
        NewGame();
        // A mob's loot prefab is placed on the player so the pickup happens within the next
        // frames; changersprite makes it carry asset 3.
        var drop = Object.Instantiate(Host.Objects.First(o => o.tag == "Mob").GetComponent<Zombie_Stats>().lootItem, Player.transform.position, Quaternion.identity);
        drop.GetComponent<lootItem>().changersprite(Asset(3).spr, Asset(3));
        Do("wait 0.2");
        // A new kind takes the next entry, which is index 4 after the four starting entries.
        Assert.Equal(Asset(3), Inv.inv[4].item);
        Assert.Equal("Leather added", Text("Notification"));
    }

    [Fact]
    public void D5_the_craft_table_lists_recipes_and_crafts_while_the_ingredients_last()
    {
        NewGame();
        Give(4, 4); // cloth: rope takes two
        // Away from the craft table, C opens nothing.
        Do("key C");
        Assert.False(GameObject.Find("Inventory"));
        Walk("Horizontal", 1);
        Assert.Equal("Press C", Text("Prompt"));
        Do("key C", "wait 0.1");
        Assert.True(GameObject.Find("CraftPanel") && GameObject.Find("Inventory"));
        Assert.Equal(GT.craft_inventaire, BoardCreator.GT);
        Assert.Equal("1/2", Text("CraftPages"));
        var list = GameObject.Find("CraftList").transform;
        // The first recipe page lists ten entries, and the second lists five.
        Assert.Equal(10, list.childCount);
        // An ingredient count is green when it is enough and red when it is not, with the needed
        // amount after the slash.
        Assert.Contains("<color=#00FF00FF>Cloth: 4</color>/2", list.GetChild(0).GetComponent<TooltipTrigger>().tooltip);
        Assert.Contains("<color=#FF0000FF>Wood: 0</color>/2", list.GetChild(1).GetComponent<TooltipTrigger>().tooltip);

        Do("click CraftEntry(Clone)/Icon selectionner");
        Assert.Contains("Rope: a material.", Text("Description"));
        Assert.True(Get<Button>("CrafterButton").interactable);
        // Each craft takes two cloth and adds one rope: cloth goes 4, 2, 0 and rope goes 1, 2.
        // With no cloth left, the crafter button turns off.
        Do("click CraftSysteme creerobjet");
        Assert.Equal(2, Inv.QuantiteeItem(Asset(4)));
        Assert.Equal(1, Inv.QuantiteeItem(Asset(5)));
        Assert.True(Get<AudioSource>("CraftList").isPlaying);
        Do("click CraftSysteme creerobjet");
        Assert.Equal(0, Inv.QuantiteeItem(Asset(4)));
        Assert.Equal(2, Inv.QuantiteeItem(Asset(5)));
        Assert.False(Get<Button>("CrafterButton").interactable);

        Do("click CraftSysteme next");
        Assert.Equal("2/2", Text("CraftPages"));
        Assert.Equal(5, list.childCount);
        Do("key C");
        Assert.False(GameObject.Find("CraftPanel") || GameObject.Find("Inventory"));
        Assert.Equal(GT.encours, BoardCreator.GT);
    }

    [Fact]
    public void D6_the_quick_craft_table_makes_quick_bar_items_and_upgrades_them_to_the_last_level()
    {
        NewGame();
        Give(21, 1, 22, 7, 38, 1); // bandage, herbs, potion
        Walk("Horizontal", -1);
        // Crafting the heal item uses the bandage and one herb, taking herbs from 7 to 6. The
        // quick bar count becomes 6.
        Do("key C", "click CraftSoin selectionner", "click ObjetsCraftSystem creerobjet");
        Assert.Equal(6, Get<inventaire>("soin").nbobjets[0]);
        Assert.Equal(0, Inv.QuantiteeItem(Asset(21)));
        Assert.Equal(6, Inv.QuantiteeItem(Asset(22)));
        Assert.Contains("lvl: 0\n25", Tip("CraftSoin"));
        // The first upgrade, level 0 to 1, raises the value from 25 to 35 and takes two herbs (6
        // to 4). The second takes the last four herbs and gives 50, the maximum.
        Do("click CraftSoin selectionner", "click ObjetsCraftSystem AmeliorerObjet");
        Assert.Equal(35, Stats.Tableaudegats[0]);
        Assert.Equal(1, Get<ObjetCraft>("CraftSoin").LvlObjet);
        Assert.Equal(4, Inv.QuantiteeItem(Asset(22)));
        Do("click ObjetsCraftSystem AmeliorerObjet");
        Assert.Equal(50, Stats.Tableaudegats[0]);
        Assert.Contains("lvl: 2(Max)\n50", Tip("CraftSoin"));
        Assert.Equal(0, Inv.QuantiteeItem(Asset(22)));
    }

    [Fact]
    public void D7_the_chest_takes_and_gives_back_stacks_saves_on_closing_and_reloads()
    {
        NewGame();
        Walk("Vertical", 1);
        Do("key C", "key I");
        Assert.True(GameObject.Find("ChestPanel") && GameObject.Find("Inventory"));
        Assert.Equal(GT.chest, BoardCreator.GT);
        // With the chest open, a double click on an inventory slot moves that stack to the first
        // chest slot and removes its entry.
        DoubleClick("Slot1/Item(Clone)");
        Assert.Contains("Cap", Tip("ChestSlot0"));
        Assert.DoesNotContain(Inv.inv, e => e.item == Asset(41));
        // Double clicking a chest slot's Clic child gives the stack back as a new entry. Here that
        // is index 3, after the knife, bow and arrows.
        DoubleClick("ChestSlot0/Clic");
        Assert.Equal("Emplacement vide", Tip("ChestSlot0"));
        Assert.Equal(Asset(41), Inv.inv[3].item);
        // The bow, now in slot 1, goes into the chest. Closing with C writes Chest.data as id and
        // count, here 42 1 (42 being the bow asset from D2).
        DoubleClick("Slot1/Item(Clone)");
        Do("key C");
        Assert.True(GameObject.Find("SaveLoading"));
        Assert.Equal("42 1", File.ReadAllText("Saves/Save_Ana/Chest.data").Trim());
        // The saving notice is gone after a little over a second.
        Do("wait 1.1");
        Assert.False(GameObject.Find("SaveLoading"));

        // Restart resets the statics but keeps the working folder, so the saved game and its chest
        // are read back from disk.
        Restart();
        Start("MainMenu");
        Do("click menu listePartie", "choose SaveList 0", "click menu changerSave", "click menu load", "wait 0.3");
        Walk("Vertical", 1);
        Do("key C");
        Assert.Contains("Short bow", Tip("ChestSlot0"));
        Assert.Equal("Emplacement vide", Tip("ChestSlot1"));
    }

    [Fact]
    public void D8_with_the_gamepad_the_inventory_toggles_and_the_stick_steps_through_recipes()
    {
        NewGame();
        Give(4, 2);
        // The pause menu switches the control mode to the gamepad; after that, press commands
        // stand for controller buttons.
        Do("key Escape", "check ControlToggle on", "click PauseManager changerModControle", "key Escape");
        Do("press inventaire");
        Assert.Equal(GT.craft_inventaire, BoardCreator.GT);
        Do("press inventaire");
        Assert.False(GameObject.Find("Inventory"));
        // Sens -1 faces the player left, which flips the sprite, and the trigger pull starts the
        // atk animation.
        Do("axis Sens -1", "axis X360_Triggers -1", "wait 0.1", "axis X360_Triggers 0");
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("atk"));
        Walk("Horizontal", 1);
        // In gamepad mode, the prompt names the X button.
        Assert.Equal("Press <color=#0000ffff>X</color>", Text("Prompt"));
        Do("press craft", "wait 0.1");
        Assert.StartsWith("<color=#000000ff>Rope", Text("Description"));
        // Moving the right stick one way steps one recipe, and it is released between moves.
        Do("axis Horizontal2 -1", "wait 0.1", "axis Horizontal2 0", "wait 0.1");
        Assert.StartsWith("<color=#000000ff>Spear", Text("Description"));
        // Stepping back to the rope and pressing ok crafts one, using the two cloth given.
        Do("axis Horizontal2 1", "wait 0.1", "axis Horizontal2 0", "wait 0.1", "press ok");
        Assert.Equal(1, Inv.QuantiteeItem(Asset(5)));
    }

    [Fact]
    public void Entries_stack_by_kind_and_a_new_entry_from_a_pickup_or_a_craft_opens_a_page()
    {
        NewGame();
        // Ids 0 and 43 stack into one entry each, while a second cap (41) gets its own entry, so
        // the entry counts are 1, 1 and 2.
        Inv.ajouter(Asset(0));
        Inv.ajouter(Asset(0));
        Inv.ajouter(Asset(43));
        Inv.ajouter(Asset(41));
        Assert.Equal(new[] { 1, 1, 2 }, new[] { 0, 43, 41 }.Select(id => Inv.inv.Count(e => e.item == Asset(id))));
        Assert.Equal(2, Inv.QuantiteeItem(Asset(43)));
        Assert.True(Inv.EnPossedeAssez(Asset(0), 2));
        Assert.False(Inv.EnPossedeAssez(Asset(0), 3));
        // Taking the last one removes the wood entry, leaving five entries; the seven added later
        // make exactly 12.
        Inv.retirer(Asset(0), 1);
        Assert.Equal(1, Inv.QuantiteeItem(Asset(0)));
        Inv.retirer(Asset(0), 1);
        Assert.False(Inv.EnPossedeAssez(Asset(0), 1));

        foreach (int id in new[] { 8, 9, 10, 11, 12, 13, 14 }) Inv.ajouter(Asset(id));
        Assert.Equal(12, Inv.inv.Count);
        // Twelve entries fill one page, so Next stays off; the thirteenth entry opens a second
        // page.
        Assert.False(Get<Button>("Next").interactable);
        Inv.ajouter(Asset(15));
        Assert.Equal("Page 1/2", Text("Pages"));
        Assert.True(Get<Button>("Next").interactable);
        Do("click Inventaire_Item next");
        AssertPage("Page 2/2", 12, 1);
        // An entry passed in directly while page 2 is showing appears after the inventory is
        // closed and reopened.
        Inv.ajouter(new Inventaire_Item.Inventory_objet { item = Asset(16), quantite = 1 });
        Do("key I", "key I");
        AssertPage("Page 2/2", 12, 2);
    }

    [Fact]
    public void Equipping_from_a_later_page_takes_that_entry_and_a_slow_double_click_does_nothing()
    {
        NewGame();
        // One L press, plus the wooden sword, places entry 17 on page 2 in slot 5 (12 + 5).
        Do("key Quote", "key L", "key Quote");
        Give(12, 1);
        Do("key I", "click Inventaire_Item next");
        // Two clicks 0.6 s apart are too slow to count as a double click, so cac stays the knife
        // (asset 26).
        Do("click Slot5/Item(Clone) click", "wait 0.6", "click Slot5/Item(Clone) click");
        Assert.Equal(Asset(26), Stats.equipementjoueur.cac);
        DoubleClick("Slot5/Item(Clone)");
        Assert.Equal(Asset(12), Stats.equipementjoueur.cac);
        Assert.True(Inv.inv[17].equiper);
        Do("click Inventaire_Item back");
        // Back on page 1, slot 0 is the knife, and equipping it unequips the sword at entry 17.
        DoubleClick("Slot0/Item(Clone)");
        Assert.Equal(Asset(26), Stats.equipementjoueur.cac);
        Assert.False(Inv.inv[17].equiper);
    }

    [Fact]
    public void Armour_keeps_the_health_ratio_and_arrows_leave_the_melee_delay_alone()
    {
        NewGame();
        Give(10, 1);
        Do("key I");
        // At life 50 of 100, a vest adding 20 keeps the half ratio, giving 60 of 120. Removing it
        // returns to 50 of 100.
        Stats.vie = 50;
        DoubleClick("Slot4/Item(Clone)"); // leather vest: life 20
        Assert.Equal(60, Stats.vie);
        Assert.Equal(120, Stats.vie_max);
        DoubleClick("Slot4/Item(Clone)");
        Assert.Equal(50, Stats.vie);
        // Equipping the arrows in slot 3 leaves the melee delay at 0.279.
        DoubleClick("Slot3/Item(Clone)");
        Assert.Equal(0.279f, Player.GetComponent<playerControl>().vitesseatk);
    }

    [Fact]
    public void A_quick_craft_entry_follows_the_inventory_and_an_upgrade_that_leaves_it_short_drops_the_selection()
    {
        NewGame();
        // C is pressed twice before Give and again after it, so the table is open while the items
        // are held.
        Walk("Horizontal", -1);
        Do("key C", "key C");
        Give(2, 1, 0, 1, 22, 6, 38, 1); // iron and wood for a knife; herbs and a potion
        Do("key C", "click CraftCouteau selectionner");
        Assert.True(Get<Button>("CrafterButton").interactable);
        // The two upgrades reach level 2. The second leaves too few herbs for the selection, so
        // itemSelect becomes null and that button is disabled.
        Do("click CraftSoin selectionner", "click ObjetsCraftSystem AmeliorerObjet", "click ObjetsCraftSystem AmeliorerObjet");
        Assert.Equal(2, Get<ObjetCraft>("CraftSoin").LvlObjet);
        Assert.Null(ObjetCraft.itemSelect);
        Assert.False(Get<Button>("CrafterButton (1)").interactable);
        // Another upgrade at the maximum level leaves the herbs at 0.
        Do("click CraftSoin selectionner", "click ObjetsCraftSystem AmeliorerObjet");
        Assert.Equal(0, Inv.QuantiteeItem(Asset(22)));
    }

    [Fact]
    public void The_chest_shows_what_follows_an_emptied_slot_ignores_a_double_click_on_an_empty_one_and_leaves_the_equipped_weapon()
    {
        NewGame();
        Walk("Vertical", 1);
        Do("key C");
        // Two double clicks on slot 1 send the cap, and then the bow that moved up into slot 1, to
        // chest slots 0 and 1. Empty slot 5 ignores its double click.
        DoubleClick("Slot1/Item(Clone)");
        DoubleClick("Slot1/Item(Clone)");
        DoubleClick("ChestSlot0/Clic");
        DoubleClick("ChestSlot5/Clic");
        // Closing and reopening the chest redraws it: slot 0 is empty and the bow is still in slot
        // 1.
        Do("key C", "key C");
        Assert.Equal("Emplacement vide", Tip("ChestSlot0"));
        Assert.Contains("Short bow", Tip("ChestSlot1"));
        Assert.Equal(3, Inv.inv.Count);

        // A sword that is not equipped goes into the chest; the knife stays equipped.
        Inv.ajouter(Asset(12));
        // After reopening, the inventory holds the sword added directly, as entry 3 after the
        // knife, the arrows and the returned cap.
        Do("key C", "key C");
        DoubleClick("Slot3/Item(Clone)");
        Assert.Contains("Wooden", Tip("ChestSlot0"));
        Assert.Equal(Asset(26), Stats.equipementjoueur.cac);
        Assert.True(Inv.inv[0].equiper);
    }
}
