/*
 * Drives the main menu through scripted clicks, typing and dropdown choices, then checks the
 * scenes, saves on disk and UI state that result. Each test starts from MainMenu, or from saves
 * written first with NewGame, and reads widgets through Get. Items and Bar format the item
 * inventory and quick bar as plain strings so other test classes can compare them after save and
 * load. Checks cover new-game validation, loading and deleting saves, achievements, panel
 * navigation, language choice, the tutorial and the Discord presence button.
 */
using System.IO;
using System.Linq;
using DiscordPresence;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Section A: the main menu.</summary>
public class MenuTests : GameTest
{
    /// <summary>The item inventory as "name x count", a star when equipped.</summary>
    public static string Items() => string.Join(" ", Board.invItem.inv.Select(o => o.item.name + "x" + o.quantite + (o.equiper ? "*" : "")));

    /// <summary>The quick bar's four counts as shown.</summary>
    public static string Bar() => string.Join(" ", Enumerable.Range(0, 4).Select(i => Get<Text>("Count" + i).text));

    private static Dropdown Saves => Get<Dropdown>("SaveList");

    [Fact]
    public void A1_new_game_writes_the_save_then_loads_the_game_with_that_seed()
    {
        Start("MainMenu");
        Do("click menu menuNouvellePartie", "wait 0.05");
        string seed = Get<InputField>("seedfield").text;
        // A freshly opened panel must offer a whole-number seed.
        Assert.True(int.TryParse(seed, out _));
        // Play stays disabled until a save name is typed.
        Assert.False(Get<Button>("Play").interactable);
        // With the toggle on, RefreshSeed must draw a new seed and the seed field must lock.
        Do("click menu RefreshSeed", "check Toggle on", "click menu toggleSeed");
        Assert.NotEqual(seed, Get<InputField>("seedfield").text);
        Assert.False(Get<InputField>("seedfield").interactable);
        Do("check Toggle off", "click menu toggleSeed", "type seedfield 12x", "type nomsave Ana", "wait 0.05");
        Assert.True(Get<InputField>("seedfield").interactable);
        Assert.True(Get<Button>("Play").interactable);

        // Both "12x" and 99999999999, which is too large for an int, must be rejected without
        // errors, without a save folder and without leaving the menu.
        Do("click menu play", "type seedfield 99999999999", "click menu play");
        Assert.Empty(Host.errors);
        Assert.False(Directory.Exists("Saves/Save_Ana"));
        Assert.Equal("MainMenu", Host.SceneName);

        Do("type seedfield 4321", "click menu play");
        // A valid seed first shows the loading bar; the scene only switches after the wait.
        Assert.NotNull(GameObject.Find("LoadingBar"));
        Do("wait 0.2");
        Assert.Equal("Tower_waves", Host.SceneName);
        Assert.Equal("4321", Get<Text>("Seed").text);
        Assert.Equal("1", Get<Text>("Area").text);
        Assert.Equal(0, Player.GetComponent<Player_stats>().xp);
        // A new game starts with these quick bar counts and four items, only the knife equipped.
        Assert.Equal("5 10 2 3", Bar());
        Assert.Equal("Knifex1* Capx1 ShortBowx1 WoodArrowsx1", Items());
        Assert.Contains("<seed>4321</seed>", File.ReadAllText("Saves/Save_Ana/Game.xml"));
        // A new save's chest file holds only -1.
        Assert.Equal("-1", File.ReadAllText("Saves/Save_Ana/Chest.data").Trim());
        Assert.True(File.Exists("Saves/Save_Ana/stats.data"));

        Start("MainMenu");
        Do("click menu menuNouvellePartie", "type nomsave Ana", "wait 0.05");
        // A save name already on disk disables Play again.
        Assert.False(Get<Button>("Play").interactable);
    }

    [Fact]
    public void A2_the_chosen_save_loads()
    {
        NewGame("Ana", 11);
        NewGame("Bob", 22);
        Start("MainMenu");
        Do("click menu listePartie");
        // Sorted before comparing, since the dropdown order is not checked.
        Assert.Equal(new[] { "Save_Ana", "Save_Bob" }, Saves.options.Select(o => o.text).OrderBy(s => s));
        // The index is looked up by text rather than assumed, since the list order is not fixed.
        Do("choose SaveList " + Saves.options.FindIndex(o => o.text == "Save_Bob"), "click menu changerSave", "click menu load", "wait 0.2");
        Assert.Equal("Tower_waves", Host.SceneName);
        Assert.Equal("Save_Bob.xml", BoardCreator.Nomsave);
        Assert.Equal("22", Get<Text>("Seed").text);
        Assert.Equal("Knifex1* Capx1 ShortBowx1 WoodArrowsx1", Items());
    }

    [Fact]
    public void A3_deleting_saves_removes_folders_and_options_then_disables_the_buttons()
    {
        NewGame("Ana", 11);
        NewGame("Bob", 22);
        Start("MainMenu");
        // Chooses the second entry without assuming which save it is; the caption tells which one
        // will be deleted.
        Do("click menu listePartie", "choose SaveList 1", "click menu changerSave");
        string chosen = Saves.captionText.text;
        Do("click menu SupprimerPartie");
        Assert.False(Directory.Exists("Saves/" + chosen));
        string left = Assert.Single(Saves.options).text;
        // After a deletion the remaining save becomes the selection, and loading stays possible.
        Assert.Equal(left, Saves.captionText.text);
        Assert.True(Get<Button>("LoadSave").interactable);

        Do("click menu SupprimerPartie");
        // Only the shared "common" folder may remain once both saves are gone.
        Assert.Equal(new[] { "common" }, Directory.GetDirectories("Saves").Select(Path.GetFileName));
        Assert.Empty(Saves.options);
        Assert.False(Get<Button>("LoadSave").interactable);
        Assert.False(Get<Button>("DeleteSave").interactable);

        Start("MainMenu");
        Do("click menu listePartie");
        // The buttons must start disabled when the menu opens with no saves, not only right after
        // a deletion.
        Assert.False(Get<Button>("LoadSave").interactable);
        Assert.False(Get<Button>("DeleteSave").interactable);
    }

    [Fact]
    public void A4_the_list_shows_visible_achievements_and_hidden_ones_once_unlocked()
    {
        Start("MainMenu");
        Do("click menu afficherSucces", "wait 0.05");
        Assert.Contains("Title: First blood\nDescription: Kill a monster.\nProgress: 0%", Commands.Show());
        // A hidden achievement is absent from the list until unlocked.
        Assert.DoesNotContain("Slayer", Commands.Show());

        Restart();
        // With the counters written as shown, First blood and Slayer read 100% and Crafter 40%,
        // and Slayer becomes visible.
        File.WriteAllText("Saves/common/Achievement.data", "0\n20\n1\n0\n2\n2\n3\n0\n4\n0\n5\n0\n");
        Start("MainMenu");
        Do("click menu afficherSucces", "wait 0.05");
        string shown = Commands.Show();
        Assert.Contains("Title: First blood\nDescription: Kill a monster.\nProgress: 100%", shown);
        Assert.Contains("Title: Slayer\nDescription: Kill 20 monsters.\nProgress: 100%", shown);
        Assert.Contains("Title: Crafter\nDescription: Craft 5 items.\nProgress: 40%", shown);
    }

    [Fact]
    public void A5_credits_and_the_back_buttons_switch_panels_and_quit_ends()
    {
        Start("MainMenu");
        // Each tuple is the open button, its back button and the panel that should show in place
        // of MainPanel.
        foreach (var (open, back, panel) in new[] { ("credit", "back", "CreditsPanel"), ("menuNouvellePartie", "backmenuprincipaledeux", "NewGamePanel"),
            ("listePartie", "backmenuprincipale", "SaveList"), ("afficherSucces", "backmenuPrincipale3", "AchievementList") })
        {
            Do("click menu " + open);
            Assert.Null(GameObject.Find("MainPanel"));
            Assert.NotNull(GameObject.Find(panel));
            Do("click menu " + back);
            Assert.NotNull(GameObject.Find("MainPanel"));
            Assert.Null(GameObject.Find(panel));
        }
        // QuitRequested records the quit request so the run can check it.
        Do("click menu Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void A6_the_language_comes_from_the_dictionary_and_a_choice_survives_a_restart()
    {
        Start("MainMenu");
        Assert.Equal(new[] { "English", "Français" }, Get<Dropdown>("Language").options.Select(o => o.text));
        // With no stored choice the language saved under "langues" reads English.
        Assert.Equal("English", PlayerPrefs.GetString("langues"));
        Do("choose Language 1", "click SelectLanguage changerlangue", "wait 0.05");
        Assert.Contains("[Start_Button] Nouvelle partie", Commands.Show());

        Restart();
        Start("MainMenu");
        Do("wait 0.05");
        // After Restart the French choice is read back and applied without any click.
        Assert.Contains("[Language] Français", Commands.Show());
        Assert.Contains("[QuitButton] Quitter", Commands.Show());
    }

    [Fact]
    public void A7_menu_script_hides_the_cursor_selects_start_and_its_buttons_load_scenes()
    {
        Start("MainMenu");
        Assert.False(Cursor.visible);
        Assert.Equal("Start_Button", EventSystem.current.currentSelectedGameObject.name);
        // Buttons are clicked in this order within one run, each clicked in whatever scene the
        // previous click loaded.
        foreach (var (button, scene) in new[] { ("CreditButton", "Credits"), ("MenuButton", "MainMenu"), ("StartButton", "Tower_waves") })
        {
            Do("click Menu " + button);
            Assert.Equal(scene, Host.SceneName);
        }
    }

    [Fact]
    public void A8_the_tutorial_steps_through_its_tips_and_sends_the_player_to_the_garage()
    {
        Start("MainMenu");
        Do("click menu tutorial", "wait 0.2");
        Assert.Equal("Tutorial", Host.SceneName);
        Do("wait 1");
        // The first tip stops time until Space dismisses it.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Tip0: Move with the arrows.", Commands.Show());
        Do("key Space");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("TutoPanel"));

        // Moving right after the first tip reaches the second one, which pauses play through GT
        // rather than timeScale.
        Do("mouse 600 300", "click tutoScript neplusafficher", "key I", "axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
        Assert.Contains("Tip1: Kill the three monsters.", Commands.Show());
        Assert.Equal(BoardCreator.Gamestatut.pause, BoardCreator.GT);
        Do("click tutoScript neplusafficher");
        foreach (var mob in Host.Objects.Where(o => o.tag == "Mob").ToList())
        {
            // Placing the player one unit left of each mob puts it in reach of the Fire2 attack;
            // the list is copied first since kills change Host.Objects.
            Player.transform.position = mob.transform.position + new Vector3(-1, 0, 0);
            Do("press Fire2", "wait 0.5");
        }
        Assert.Contains("Tip2: Go to the exit.", Commands.Show());
        Do("click tutoScript neplusafficher", "axis Horizontal 1", "axis Vertical 1", "wait 1", "axis Horizontal 0", "axis Vertical 0");
        Assert.NotNull(GameObject.Find("menunextarea"));
        // teleporterCraft must move the player to SpawnCraft and close the next-area menu.
        Do("click tutoScript teleporterCraft");
        Assert.Equal(GameObject.Find("SpawnCraft").transform.position, Player.transform.position);
        Assert.Null(GameObject.Find("menunextarea"));
    }

    [Fact]
    public void A9_the_discord_button_changes_only_the_details()
    {
        Start("MainMenu");
        Do("click DiscordButton Click");
        var p = PresenceManager.Current;
        // Only Details changes; the other presence fields keep their values.
        Assert.Equal("Rich presence mis à jour", p.Details);
        Assert.Equal(("En jeu", "logo", "Zombies", 1, 1), (p.State, p.Assets.LargeImageKey, p.Assets.LargeImageText, p.Party.Size, p.Party.Max));
    }
}
