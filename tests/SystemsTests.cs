using System.IO;
using System.Linq;
using System.Reflection;
using Unitycoding.UIWidgets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenuTests;

/// <summary>Section E: the game systems, on the game scene.</summary>
public class SystemsTests : GameTest
{
    private static string Notice => Get<Text>("Notification").text;

    private static void Console(params string[] lines)
    {
        // Each line is typed and submitted with Return; the console must already be open, and the
        // caller closes it.
        foreach (var line in lines) Do("type Console " + line, "key Return");
    }

    [Fact]
    public void E1_a_save_brings_back_area_xp_quick_bar_equipped_items_seed_and_chest()
    {
        NewGame("Eve", 555);
        // Each slot is clicked twice before the console opens.
        Do("click Slot1/Item(Clone) click", "click Slot1/Item(Clone) click", "click Slot2/Item(Clone) click", "click Slot2/Item(Clone) click",
            "click Slot3/Item(Clone) click", "click Slot3/Item(Clone) click", "key I", "key Quote");
        Console("/getxp 50", "/get 3 4");
        Do("key Quote", "press Apres", "press Fire1");
        // Seven M presses reach area 8, where the game is saved, with seed 555 + 7 × 10 = 625.
        for (int i = 0; i < 7; i++) Do("key M");
        Do("axis Vertical 1", "wait 0.4", "axis Vertical 0", "key C", "click Slot4/Item(Clone) click", "click Slot4/Item(Clone) click", "key C");
        // Area, seed, xp and the four quick bar counts in one string, so a single mismatch shows
        // all values.
        Assert.Equal("8 625 50 5 9 2 3", Board.Area + " " + IntRange.seed + " " + Player.GetComponent<Player_stats>().xp + " " + Bar());
        string items = Items();
        Assert.Equal("Knifex1 Capx1* ShortBowx1* WoodArrowsx1*", items);

        Restart();
        Start("MainMenu");
        Do("click menu listePartie", "click menu changerSave", "click menu load", "wait 0.2");
        Assert.Equal("8 625 50 5 9 2 3", Get<Text>("Area").text + " " + Get<Text>("Seed").text + " " + Player.GetComponent<Player_stats>().xp + " " + Bar());
        Assert.Equal(items, Items());
        // The expected maximum health after loading is 105.
        Assert.Equal(105, Player.GetComponent<Player_stats>().vie_max);
        // Reads the chest's private objetsOfChest array by reflection; the Leather gained with
        // "/get 3 4" is expected in its first slot.
        var chest = (Chest.ObjetsChest[])typeof(Chest).GetField("objetsOfChest", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<Chest>("chest"));
        Assert.Equal(("Leather", 4), (chest[0].item.name, chest[0].quantite));
    }

    [Fact]
    public void E2_kills_count_from_the_saved_counters_and_unlock_an_achievement_once()
    {
        // With the counters written as shown, one more kill unlocks Slayer.
        File.WriteAllText("Saves/common/Achievement.data", "0\n19\n1\n0\n2\n0\n3\n0\n4\n0\n5\n0\n");
        NewGame();
        Assert.Equal("", Get<Text>("Title_achievement").text);
        Do("key I", "key Quote");
        Console("/tp Mob");
        Do("key Quote", "mouse 600 300", "axis Horizontal -1", "wait 0.2", "axis Horizontal 0");
        // Four Fire2 presses with 0.6 s gaps are given to bring down one mob; the kill count is
        // the gap between the two counters.
        for (int i = 0; i < 4; i++) Do("press Fire2", "wait 0.6");
        Assert.Equal(1, Board.NbmonstreTotal - Board.Nbmonstre);
        Assert.Equal("Achievement ! Slayer", Get<Text>("Title_achievement").text);
        Assert.Equal("Kill 20 monsters.", Get<Text>("Description_achievement").text);

        // The title is cleared by hand, so an empty title after the second kill shows the
        // achievement did not fire again.
        Get<Text>("Title_achievement").text = "";
        Do("key Quote");
        Console("/tp Mob");
        Do("key Quote", "axis Horizontal -1", "wait 0.2", "axis Horizontal 0");
        for (int i = 0; i < 4; i++) Do("press Fire2", "wait 0.6");
        Assert.Equal(2, Board.NbmonstreTotal - Board.Nbmonstre);
        Assert.Equal("", Get<Text>("Title_achievement").text);
    }

    [Fact]
    public void E3_notifications_show_one_at_a_time_and_drop_a_repeat_of_the_last()
    {
        NewGame();
        Do("key I", "key Quote");
        // Leather, Leather, Cloth, Leather: the second Leather repeats the one before it and is
        // dropped, leaving three notices.
        Console("/get 3 1", "/get 3 1", "/get 4 1", "/get 3 1");
        Do("key Quote");
        var shown = new System.Collections.Generic.List<string>();
        // Sampled every 2 s, the notices show one by one and then clear.
        for (int i = 0; i < 4; i++) { shown.Add(Notice); Do("wait 2"); }
        Assert.Equal(new[] { "Leather was added", "Cloth was added", "Leather was added", "" }, shown);
    }

    [Fact]
    public void E4_pause_menu_pauses_resumes_switches_controls_and_hud_and_leaves()
    {
        NewGame();
        Do("key I", "key Escape");
        Assert.Equal(BoardCreator.Gamestatut.pause, BoardCreator.GT);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        // Escape toggles the pause menu both ways, as does Start with resume.
        Do("key Escape");
        Assert.Equal(BoardCreator.Gamestatut.encours, BoardCreator.GT);
        Assert.Null(GameObject.Find("PauseMenu"));
        Do("press Start", "click menupause resume");
        Assert.Equal(BoardCreator.Gamestatut.encours, BoardCreator.GT);
        Assert.Null(GameObject.Find("PauseMenu"));

        // The toggles take effect only through their menu buttons: gamepad control and a hidden
        // Stats panel.
        Do("press Start", "check ControlToggle on", "click menupause changerModControle", "check HudToggle off", "click menupause extraHUD");
        Assert.Equal(BoardCreator.GameControl.gamepad, BoardCreator.Gc);
        Assert.Null(GameObject.Find("Stats"));
        Do("click menupause quitGame");
        Assert.True(Host.QuitRequested);
        Do("click menupause mainmenu");
        Assert.Equal("MainMenu", Host.SceneName);
    }

    [Fact]
    public void E5_the_console_pauses_and_runs_its_commands()
    {
        NewGame();
        Do("key I", "key Quote");
        Assert.Equal(BoardCreator.Gamestatut.pause, BoardCreator.GT);
        // "/get 3 4" and "/get 3 2" stack into one Leather entry of 6.
        Console("/tp exit", "/get 3 4", "/get 3 2", "/getxp 50", "/killall");
        Assert.Equal(GameObject.FindGameObjectWithTag("exit").transform.position, Player.transform.position);
        Assert.Contains("Leatherx6", Items());
        Assert.Equal("Leather was added", Notice);
        Assert.Equal(50, Player.GetComponent<Player_stats>().xp);
        Assert.Equal(0, Board.Nbmonstre);
        Do("key L", "key Quote");
        // Four starting items plus 13 after L.
        Assert.Equal(4 + 13, Board.invItem.inv.Count);
        Assert.Equal(BoardCreator.Gamestatut.encours, BoardCreator.GT);
        Assert.Null(GameObject.Find("Console"));
    }

    [Fact]
    public void Console_mistakes_print_their_error_and_change_nothing()
    {
        NewGame();
        Do("key I", "key Quote");
        Console("/tp", "/tp nothing", "/get 3", "/get x 1", "/getxp", "/getxp x", "/killall now");
        string said = printed.ToString();
        foreach (var error in new[] { "tp n'a que 1 argument", "le gameobject n'existe pas", "get has 2 arguments", "getxp has 1 arguments", "killall has not argument" })
            Assert.Contains(error, said);
        // Splitting on the message and subtracting one counts its occurrences: both non-numeric
        // arguments, in "/get x 1" and "/getxp x", must raise it.
        Assert.Equal(2, said.Split("FormatException: The input string 'x'").Length - 1);
        // The player stays at its starting position, as "/tp" with a missing or unknown target
        // moves nothing.
        Assert.Equal(new Vector3(60, 5, 0), Player.transform.position);
        Assert.Equal("Knifex1* Capx1 ShortBowx1 WoodArrowsx1", Items());
        Assert.Equal(0, Player.GetComponent<Player_stats>().xp);
        Assert.NotEqual(0, Board.Nbmonstre);
    }

    [Fact]
    public void E6_texts_and_item_tooltips_are_in_the_chosen_language()
    {
        Start("MainMenu");
        Do("choose Language 1", "click SelectLanguage changerlangue");
        NewGame();
        // Opening the first slot's item sets its tooltip text, which is read after a short wait.
        Do("click Slot0/Item(Clone) activer", "wait 0.05");
        Assert.Equal("Inventaire", Get<Text>("InventoryTitle").text);
        string tip = Get<TooltipTrigger>("Slot0/Item(Clone)").tooltip;
        Assert.StartsWith("<b><color=#000000ff>Couteau</color></b>\n<color=#000000ff>Une lame courte.</color>\n<color=#000000ff>Rarete: Commun", tip);
        Assert.Contains("Degats min: 2", tip);
    }
}
