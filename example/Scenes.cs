/*
 * Builds each scene in code when the host loads it. Register adds the tags the game compares
 * against and maps scene names to builder methods. Each builder then creates the objects, prefabs
 * and field values the scripts read. Tower_waves and Tutorial both run Game, which sets up
 * engines, prefabs, HUD, menus, player and garage in an order chosen for when Start runs. For the
 * tutorial only, it then lays a fixed room and turns board generation off. Fields not assigned
 * directly are written by name through Host.Set.
 */
using System.Collections.Generic;
using DiscordPresence;
using DiscordRPC;
using Unitycoding.UIWidgets;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes, as Unity's scene files would hold them: only the objects, names, fields and prefabs
/// that the scripts look up or their jobs need. Missing art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>The game scene's BoardCreator.Survis, a scene setting: the example's "survival" option.</summary>
    public static bool Survis;

    public static void Register()
    {
        // The Mob, mur and exit tags are registered before any scene is built, since the prefabs
        // in Game take them.
        foreach (var tag in new[] { "Mob", "mur", "exit" }) Host.tags.Add(tag);
        Host.RegisterScene("MainMenu", MainMenu, "scene/mainmenu");
        // Both game scenes share one builder. The flag chooses the tutorial room, the Garage
        // button name and whether survival can apply.
        Host.RegisterScene("Tower_waves", () => Game(false));
        Host.RegisterScene("Tutorial", () => Game(true));
        Host.RegisterScene("Credits", Credits);
    }

    private static AudioSource Audio(GameObject go, string clip, float length)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = Assets.Sound(clip, length);
        return source;
    }

    private static void MenuScript(GameObject go)
    {
        // The AudioSource is added before Menu_Script, and MainMenu fetches that same source right
        // afterwards for the menu script.
        Audio(go, "click", 0.2f);
        go.AddComponent<Menu_Script>();
    }

    private static void MainMenu()
    {
        // The dictionary is loaded and stored in Build.dictionary first, so every keyed label made
        // in this build gets it. The language selector gets the same asset.
        var dictionary = Build.dictionary = Assets.Dictionary();
        var canvas = Go("Canvas");
        var language = Go("Language", canvas);
        var languages = language.AddComponent<Dropdown>();
        // The dropdown's caption is a child label, which Commands.Show prints together with the
        // option list.
        languages.captionText = Label("LanguageCaption", language);
        language.AddComponent<SelectLanguage>().dictionary = dictionary;

        var engine = Go("AchievementEngine").AddComponent<AchievementEngine>();
        // Both named fields are written through Host.Set: the dictionary asset and a fresh
        // achievement list from Assets.
        Host.Set(engine, "lessucces", dictionary);
        Host.Set(engine, "lessuccesAsset", Assets.AchievementList());

        var main = Go("MainPanel", canvas);
        // Each key names the dictionary entry that the button's caption label reads.
        Btn("Start_Button", main, "NewGame");
        Btn("LoadButton", main, "LoadGame");
        Btn("AchievementsButton", main, "AchievementsTitle");
        Btn("CreditsButton", main, "CreditsTitle");
        Btn("TutorialButton", main, "TutorialTitle");
        Btn("QuitButton", main, "QuitTitle");

        // Every panel except the main one starts inactive, so GameObject.Find and Commands.Target
        // skip it until it is shown.
        var newGame = Go("NewGamePanel", canvas, active: false);
        Go("seedfield", newGame).AddComponent<InputField>();
        Go("nomsave", newGame).AddComponent<InputField>();
        Btn("Play", newGame, "PlayTitle");
        Go("Toggle", newGame).AddComponent<Toggle>();
        Btn("RefreshSeed", newGame);
        Btn("BackNewGame", newGame, "BackTitle");

        var saves = Go("SaveList", canvas, active: false);
        saves.AddComponent<Dropdown>().captionText = Label("SaveCaption", saves);
        Btn("LoadSave", saves, "LoadTitle");
        Btn("BackSaves", saves, "BackTitle");
        Btn("DeleteSave", saves, "DeleteTitle");

        var credits = Go("CreditsPanel", canvas, active: false);
        Label("CreditsText", credits, "Scripts, scenes and stand-in engine by the developers.");
        Btn("BackCredits", credits, "BackTitle");

        var loading = Go("LoadingBar", canvas, active: false);
        var bar = Img("Bar", loading);
        var info = Label("Info", loading);

        // The achievement entry is a prefab. Its title, description, progress label and fill image
        // are children that the AchivementUI fields point at, and the scroll view below receives
        // it as prefabSucces.
        var entry = Prefab("Achievement");
        var ui = entry.AddComponent<AchivementUI>();
        ui.title = Label("Title", entry);
        ui.description = Label("Description", entry);
        ui.txt = Label("Progress", entry);
        Host.Set(ui, "ImgAvancement", Img("Fill", entry));

        var list = Go("AchievementList", canvas, active: false);
        var scroll = list.AddComponent<Scrollview>();
        scroll.content = Go("Content", list);
        Host.Set(scroll, "AE", engine);
        Host.Set(scroll, "prefabSucces", entry);
        Host.Set(scroll, "lesucces", dictionary);
        Btn("BackAchievements", list, "BackTitle");

        // The menu script gets each panel it switches between, the loading bar parts, and two
        // scene names that match the names passed to RegisterScene.
        var menuObject = Go("Menu", canvas);
        var m = menuObject.AddComponent<menu>();
        MenuScript(menuObject);
        // This finds the AudioSource that MenuScript added, so MenuScript must run first.
        m.ac = menuObject.GetComponent<AudioSource>();
        m.barre = bar;
        m.lemenuprincipale = main;
        m.labarredecharge = loading;
        m.infochargement = info;
        m.credits = credits;
        m.nomdelascene = "Tower_waves";
        m.nomDeLaSceneTuto = "Tutorial";
        m.listesauvegarde = saves;
        m.menunewgame = newGame;
        m.listeSucces = list;

        var presence = Go("PresenceManager").AddComponent<PresenceManager>();
        presence.applicationId = "000000000000000000";
        presence.presence = new RichPresence
        {
            Details = "Menu", State = "En jeu", Timestamps = new Timestamps(), Party = new Party { ID = "", Size = 1, Max = 1 },
            Assets = new DiscordRPC.Assets { LargeImageKey = "logo", LargeImageText = "Zombies" }, Secrets = new Secrets(),
        };
        Btn("DiscordButton", canvas).gameObject.AddComponent<Exemple>();
    }

    private static void Credits()
    {
        // The standalone credits scene holds only the text, a MenuButton, and a Menu object
        // carrying Menu_Script and its click sound.
        var canvas = Go("Canvas");
        Label("CreditsText", canvas, "Scripts, scenes and stand-in engine by the developers.");
        Btn("MenuButton", canvas);
        MenuScript(Go("Menu", canvas));
    }

    private static GameObject Mob(string name, System.Type ia, System.Type stats, GameObject pickup, GameObject loot, List<ItemAsset> items)
    {
        // Every monster prefab takes the Mob tag and layer 12; control.test in Game is the bit for
        // that layer.
        var mob = Prefab(name, "Mob", 12);
        mob.AddComponent<SpriteRenderer>().sprite = Assets.Art("z6_0019");
        Box(mob, 0.8f, false);
        Body(mob);
        mob.AddComponent<Animator>().Configure("idle1", ("atk", 0.5f, "idle1"), ("die", 1f, "New State"));
        Audio(mob, "hit", 0.3f);
        Go("MinimapIcon", mob);
        // The health canvas sits 0.6 above the monster's origin, and its bar starts inactive.
        var canvas = Go("HealthCanvas", mob, 0, 0.6f);
        canvas.AddComponent<Fix_UI>();
        var bar = Go("Bar", canvas, active: false);

        // The ia type must be Zombie_IA or derive from it, and the stats type likewise from
        // Zombie_Stats, because the added components are cast to them. Any other type throws
        // InvalidCastException.
        var brain = (Zombie_IA)mob.AddComponent(ia);
        brain.test = 1;
        brain.distanceAtk = 1;
        brain.degatsatk = 5;
        brain.vitessatk = 2;
        // AnimAtkName names the atk state configured on the Animator above.
        Host.Set(brain, "AnimAtkName", "atk");

        var life = (Zombie_Stats)mob.AddComponent(stats);
        life.barre_vie = Img("Fill", bar);
        life.vie_txt = Label("Value", bar);
        life.vie_max = 10;
        life.loot = pickup;
        life.lootItem = loot;
        // Each monster can drop entries 0, 3 and 2 of the list it is given, with chances 0.3, 0.2
        // and 0.1. With Assets.Items, these are Wood, Leather and Iron.
        life.item_dropables = new List<Zombie_Stats.ItemDropable>
        {
            new Zombie_Stats.ItemDropable { item = items[0], chance_poucentage = 0.3f },
            new Zombie_Stats.ItemDropable { item = items[3], chance_poucentage = 0.2f },
            new Zombie_Stats.ItemDropable { item = items[2], chance_poucentage = 0.1f },
        };
        return mob;
    }

    private static GameObject Shot(string name, System.Type script)
    {
        var shot = Prefab(name);
        shot.AddComponent<SpriteRenderer>();
        // Shots get a 0.3 trigger box and a body of mass 0.02.
        Box(shot, 0.3f, true);
        Body(shot, 0.02f);
        shot.AddComponent(script);
        return shot;
    }

    private static GameObject Pickup(string name, System.Type script)
    {
        var pickup = Prefab(name);
        pickup.AddComponent<SpriteRenderer>();
        Audio(pickup, "pickup", 0.3f);
        // Pickups carry two unit boxes, one trigger and one solid.
        Box(pickup, 1, true);
        Box(pickup, 1, false);
        pickup.AddComponent(script);
        return pickup;
    }

    /// <summary>
    /// Builds one quick-craft entry: its base recipe, the quick-bar slot it fills in posinv, and
    /// two upgrades, each with a new value and its own recipe.
    /// </summary>
    private static ObjetCraft QuickCraft(string name, GameObject parent, int slot, List<ItemCraftRecipe> recipe, float first, List<ItemCraftRecipe> firstRecipe, float second, List<ItemCraftRecipe> secondRecipe)
    {
        var entry = Go(name, parent);
        entry.AddComponent<Image>();
        entry.AddComponent<TooltipTrigger>();
        var craft = entry.AddComponent<ObjetCraft>();
        craft.recette = recipe;
        craft.posinv = slot;
        Host.Set(craft, "lesameliorations", new List<ObjetCraft.Amelioration>
        {
            new ObjetCraft.Amelioration { nouvelleValeur = first, recette = firstRecipe },
            new ObjetCraft.Amelioration { nouvelleValeur = second, recette = secondRecipe },
        });
        return craft;
    }

    /// <summary>The game scene, or the tutorial: the same player, HUD and menus on a fixed room of three monsters.</summary>
    private static void Game(bool tutorial)
    {
        // Like MainMenu, each game build loads its own dictionary and a fresh item list. That one
        // list feeds the BDD, the monster drops and the tutorial weapon.
        var dictionary = Build.dictionary = Assets.Dictionary();
        var items = Assets.Items();

        // Engines first: their Start comes before the board's.
        Go("ObjectEngine").AddComponent<ObjectTraductionEngine>().dictionary = dictionary;
        var bdd = Go("BDD").AddComponent<BDD_Asset_object>();
        // BDD gets the whole list, and BDDCraftable gets the entries with recipes, drawn from the
        // same item objects.
        Host.Set(bdd, "BDD", items);
        Host.Set(bdd, "BDDCraftable", Assets.Craftable(items));
        var engine = Go("AchievementEngine").AddComponent<AchievementEngine>();
        Host.Set(engine, "lessucces", dictionary);
        Host.Set(engine, "lessuccesAsset", Assets.AchievementList());

        // Prefabs.
        var floor = Prefab("Floor");
        floor.AddComponent<SpriteRenderer>();
        // Walls are tagged mur and put on layer 8 with a solid unit box. Commands.Map draws that
        // tag as #.
        var wall = Prefab("Wall", "mur", 8);
        wall.AddComponent<SpriteRenderer>();
        Box(wall, 1, false);
        // The exit tile is a unit trigger with the exit script and the exit tag, which Map draws
        // as E.
        var exitTile = Prefab("Exit", "exit");
        Box(exitTile, 1, true);
        exitTile.AddComponent<exit>();
        Go("MinimapIcon", exitTile);
        var popup = Prefab("DamagePop");
        popup.AddComponent<Text>();
        popup.AddComponent<Combat_pop>();
        var explosion = Prefab("Explosion");
        explosion.AddComponent<Animator>().Configure("explosion", ("explosion", 0.5f, "New State"));
        explosion.AddComponent<Explosion>();
        var bullet = Shot("Bullet", typeof(Bullet));
        // Only the bullet receives the explosion prefab.
        bullet.GetComponent<Bullet>().explosion = explosion;
        var knife = Shot("Knife", typeof(projectile));
        var arrow = Shot("Arrow", typeof(Arrow));
        var pickup = Pickup("Objet", typeof(Objet));
        // The four sprites follow the same order as the four quick crafts below, which fill slots
        // 0 to 3.
        pickup.GetComponent<Objet>().lesprites = new[] { Assets.Art("soin"), Assets.Art("couteau"), Assets.Art("antidote"), Assets.Art("pistolet") };
        var loot = Pickup("LootItem", typeof(lootItem));
        var tnt = Prefab("TntExplosion");
        tnt.AddComponent<Animator>().Configure("explosion", ("explosion", 0.5f, "New State"));
        Box(tnt, 3, true);
        tnt.AddComponent<TntExplosion>();

        // All three monsters share the pickup and loot prefabs and the same item list for their
        // drops.
        var zombie = Mob("Zombie", typeof(Zombie_IA), typeof(Zombie_Stats), pickup, loot, items);
        for (int i = 0; i < 34; i++) zombie.AddComponent<PolygonCollider2D>().enabled = false;
        zombie.AddComponent<PolygonAnimator>();
        var dog = Mob("Dog", typeof(Zombie_Dog_IA), typeof(DogZombie_Stats), pickup, loot, items);
        // GetComponent<Zombie_IA> finds the Zombie_Dog_IA script, since Mob already required that
        // type to be a Zombie_IA.
        dog.GetComponent<Zombie_IA>().vitesse = 2;
        // The dog's vision child sits on layer 2 with a 10-unit trigger box, like the player's
        // Vision below.
        var sight = Go("DogVision", dog, layer: 2);
        Box(sight, 10, true);
        sight.AddComponent<DogVision>();
        var kamikaze = Mob("Kamikaze", typeof(KamikazeZombie), typeof(Zombie_Stats), pickup, loot, items);
        // The kamikaze gets the TNT prefab and a detonation time of 1, and its attack damage is
        // raised from the 5 set in Mob to 20.
        Host.Set(kamikaze.GetComponent<KamikazeZombie>(), "tntexplosion", tnt);
        Host.Set(kamikaze.GetComponent<KamikazeZombie>(), "tmpdetonation", 1f);
        kamikaze.GetComponent<KamikazeZombie>().degatsatk = 20;

        var icon = Prefab("Item");
        icon.AddComponent<Image>();
        icon.AddComponent<Item>();
        icon.AddComponent<TooltipTrigger>();
        icon.AddComponent<Drag>();
        icon.AddComponent<CanvasGroup>();
        // The craft list's entry prefab has a tooltip and an Icon child that carries
        // ItemCraftSystem.
        var craftEntry = Prefab("CraftEntry");
        craftEntry.AddComponent<TooltipTrigger>();
        var craftIcon = Go("Icon", craftEntry);
        craftIcon.AddComponent<Image>();
        craftIcon.AddComponent<ItemCraftSystem>();

        // HUD.
        var canvas = Go("Canvas");
        var hud = Go("HUD", canvas);
        var areaText = Label("Area", hud, "1");
        var seedText = Label("Seed", hud);
        var health = Go("Health", hud);
        var healthBar = Img("HealthBar", health);
        var healthText = Label("HealthText", health);
        var experience = Go("Experience", hud);
        var xpBar = Img("XpBar", experience);
        var xpText = Label("XpText", experience);
        Label("lvl", hud, "1");
        var statsPanel = Go("Stats", hud);
        // Nine stat labels, each named Stat plus the matching entry of statNames. Player_stats
        // receives them in this order as lesstats_txt.
        var stats = new Text[9];
        string[] statNames = { "Heal", "Melee", "Knife", "Gun", "Completed", "Life", "Resistance", "Experience", "Speed" };
        for (int i = 0; i < 9; i++) stats[i] = Label("Stat" + statNames[i], statsPanel);
        var fps = Label("Fps", statsPanel);
        // The quick bar sits on the object named soin. Its icons, counts, nbobjets and
        // peutetreutiliser arrays all have length 4 and share indexes with the four quick-craft
        // slots.
        var quickBar = Go("soin", hud).AddComponent<inventaire>();
        quickBar.lestext = new Text[4];
        quickBar.lesimages = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            quickBar.lesimages[i] = Img("Icon" + i, quickBar.gameObject);
            quickBar.lestext[i] = Label("Count" + i, quickBar.gameObject, "0");
        }
        quickBar.nbobjets = new int[4];
        quickBar.peutetreutiliser = new[] { true, true, true, true };
        Label("DayTimer", hud).gameObject.AddComponent<DayTimer>();
        var notification = Label("Notification", hud);
        var notifications = notification.gameObject.AddComponent<NotificationSystem>();
        notifications.message = notification;
        notifications.tempsNotification = 2;
        var achievementNotice = Go("Achievement_notif", hud);
        achievementNotice.AddComponent<Animator>();
        Label("Title_achievement", achievementNotice);
        Label("Description_achievement", achievementNotice);
        // The time bar starts hidden, and SurvivalWave receives it as imgTemps.
        var timeBar = Img("TimeBar", hud, false);

        // The item inventory: its grid holds exactly the twelve slots.
        var inventory = Go("Inventory", canvas);
        Label("InventoryTitle", inventory, "", "InventoryTitle");
        var frame = Go("Frame", inventory);
        var grid = Go("Grid", frame);
        var slots = new List<GameObject>();
        for (int i = 0; i < 12; i++)
        {
            var slot = Go("Slot" + i, grid);
            slot.AddComponent<Image>();
            slot.AddComponent<Slot>();
            slots.Add(slot);
        }
        // Inventaire_Item sits on the grid itself and gets the twelve slots and the item icon
        // prefab. Its paging buttons start non-interactable.
        var items_ui = grid.AddComponent<Inventaire_Item>();
        items_ui.slots = slots;
        items_ui.obj = icon;
        Host.Set(items_ui, "pages_txt", Label("Pages", frame));
        items_ui.next_bt = Btn("Next", frame, null, false);
        items_ui.backbt = Btn("Back", frame, null, false);
        var tooltip = Go("Tooltip", canvas).AddComponent<Tooltip>();
        var tooltipCraft = Go("TooltipCraft", canvas).AddComponent<Tooltip>();

        // The craft panels.
        var craftPanel = Go("CraftPanel", canvas, active: false);
        Label("CraftTitle", craftPanel, "", "CraftTitle");
        var craftList = Go("CraftList", craftPanel);
        Audio(craftList, "craft", 0.5f);
        // The craft list gets its own craft sound, the BDD, the entry prefab and the inventory
        // grid, plus a description label and paging controls on the panel.
        var crafts = craftList.AddComponent<CraftSysteme>();
        craftList.AddComponent<CraftSystemGamepadControl>();
        crafts.bdd = bdd;
        crafts.prefab = craftEntry;
        crafts.descriptions = Label("Description", craftPanel);
        crafts.InvItem = grid;
        crafts.nbpagetxt = Label("CraftPages", craftPanel);
        crafts.page_suivante = Btn("CraftNext", craftPanel, null, false);
        crafts.page_precedente = Btn("CraftBack", craftPanel, null, false);
        Btn("CrafterButton", craftPanel, "CraftTitle", false);

        var objetsPanel = Go("ObjetsPanel", canvas, active: false);
        var objets = Go("ObjetsCraft", objetsPanel);
        var quickCrafts = objets.AddComponent<ObjetsCraftSystem>();
        quickCrafts.InvItem = grid;
        quickCrafts.bdd = bdd;
        quickCrafts.inv = quickBar;
        // Ids are positions in Assets.Items. The heal craft takes Bandage 21 and Herb 22, and its
        // second upgrade takes 4 Herbs and a Potion 38. The knife takes Iron 2 and Wood 0. The
        // antidote takes 2 Herbs, and its upgrades take Mushroom 39. The pistol takes 3 Iron and
        // Coal 24, and its last upgrade adds Gold 25.
        QuickCraft("CraftSoin", objets, 0, Assets.Recipe(21, 1, 22, 1), 35, Assets.Recipe(22, 2), 50, Assets.Recipe(22, 4, 38, 1));
        QuickCraft("CraftCouteau", objets, 1, Assets.Recipe(2, 1, 0, 1), 15, Assets.Recipe(2, 2), 20, Assets.Recipe(2, 4, 24, 1));
        QuickCraft("CraftAntidote", objets, 2, Assets.Recipe(22, 2), 2, Assets.Recipe(39, 1), 3, Assets.Recipe(39, 2));
        QuickCraft("CraftPistolet", objets, 3, Assets.Recipe(2, 3, 24, 1), 30, Assets.Recipe(2, 3), 40, Assets.Recipe(2, 5, 25, 1));
        Btn("CrafterButton", objetsPanel, "CraftTitle", false);
        // The objects panel has two crafter buttons, and only the first has a caption key.
        Btn("CrafterButton (1)", objetsPanel, null, false);

        // The chest's panel: each slot shows an item; its child takes the double-click.
        var chestPanel = Go("ChestPanel", canvas, active: false);
        Label("ChestTitle", chestPanel, "", "ChestTitle");
        var chestGrid = Go("ChestGrid", chestPanel);
        var chestSlots = new GameObject[8];
        // Eight chest slots match the eight-entry objetsOfChest array the chest gets below. Each
        // slot's Clic child carries DoubleClick.
        for (int i = 0; i < 8; i++)
        {
            chestSlots[i] = Go("ChestSlot" + i, chestGrid);
            chestSlots[i].AddComponent<Image>();
            chestSlots[i].AddComponent<TooltipTrigger>();
            Go("Clic", chestSlots[i]).AddComponent<DoubleClick>();
        }
        var loadingImage = Img("SaveLoading", canvas, false);

        // Menus.
        var pauseMenu = Go("PauseMenu", canvas, active: false);
        // The pause manager gets the Resume button's object as btstart and the stats panel, not
        // the whole HUD, as HUD.
        var resume = Btn("Resume", pauseMenu, "ResumeTitle");
        Btn("MainMenu", pauseMenu, "MenuTitle");
        Btn("Quit", pauseMenu, "QuitTitle");
        var controlToggle = Go("ControlToggle", pauseMenu).AddComponent<Toggle>();
        var hudToggle = Go("HudToggle", pauseMenu).AddComponent<Toggle>();
        // The HUD toggle starts on and the control toggle off. playerControl also reads the
        // control toggle.
        hudToggle.isOn = true;
        var pause = Go("PauseManager", canvas).AddComponent<menupause>();
        pause.menu = pauseMenu;
        pause.btstart = resume.gameObject;
        pause.controleron = controlToggle;
        pause.controleronDeux = hudToggle;
        pause.HUD = statsPanel;

        var deadMenu = Go("DeadMenu", canvas, active: false);
        Label("DeadText", deadMenu, "", "DeadTitle");
        Btn("TryAgain", deadMenu, "TryAgainTitle");
        var dead = deadMenu.AddComponent<dead_menu>();
        dead.menudead = deadMenu;

        // The next-area menu is an inactive child of an active parent that holds Next_Area_Menu,
        // so the script's object stays active while the menu is hidden.
        var nextArea = Go("parentsmenunextlvl", canvas);
        var nextMenu = Go("menunextarea", nextArea, active: false);
        Label("NextAreaText", nextMenu, "", "NextAreaTitle");
        // The tutorial names its yes button Garage instead of Yes; both versions use the YesTitle
        // caption.
        Btn(tutorial ? "Garage" : "Yes", nextMenu, "YesTitle");
        Btn("No", nextMenu, "NoTitle");
        nextArea.AddComponent<Next_Area_Menu>().menu = nextMenu;

        var console = Go("Console", canvas, active: false);
        console.AddComponent<InputField>();
        // The prompt label starts hidden, and every craft table gets it as infocommande.
        var prompt = Label("Prompt", canvas, active: false);

        // The player, with its camera and its field of vision.
        var player = Go("Player", tag: "Player");
        player.AddComponent<SpriteRenderer>();
        Box(player, 0.8f, false);
        var body = Body(player);
        player.AddComponent<Animator>().Configure("idle", ("atk", 0.25f, "idle"), ("dead", 1f, "New State"));
        player.AddComponent<AudioSource>();
        var playerStats = player.AddComponent<Player_stats>();
        var control = player.AddComponent<playerControl>();
        player.AddComponent<GamepadPlayerControl>();
        // As a child of the player, the main camera moves with it; the map camera is a separate
        // root object.
        Go("Main Camera", player, tag: "MainCamera").AddComponent<Camera>();
        var vision = Go("Vision", player, layer: 2);
        Box(vision, 10, true);
        vision.AddComponent<ChampsVision>();
        Go("MapCamera").AddComponent<camera_controler>();
        var sound = Go("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().lesclips = new[] { Assets.Sound("shot", 0.5f) };

        // Debug_Console sits on the inactive console object and gets the player and the item
        // inventory.
        var debug = console.AddComponent<Debug_Console>();
        debug.joueur = player;
        debug.inv = items_ui;
        dead.ps = playerStats;

        // The garage: craft spawn, craft tables, chest and teleporter; the survival arena above it.
        var spawnCraft = Go("SpawnCraft", null, 60, 5);
        // Each table gets its own 3-unit trigger box and the shared inventory, prompt and tooltip
        // objects; only the panel differs between tables.
        CraftTable Table(string name, float x, float y, GameObject panel)
        {
            var table = Go(name, null, x, y);
            Box(table, 3, true);
            var t = table.AddComponent<CraftTable>();
            t.UICrafttest = panel;
            t.inventory_UI = inventory;
            t.infocommande = prompt;
            t.tooltipcraft = tooltipCraft.gameObject;
            t.tooltipInv = tooltip.gameObject;
            return t;
        }
        Table("CraftTable", 63, 5, craftPanel);
        Table("ObjetsTable", 57, 5, objetsPanel);
        var chestObject = Go("chest", null, 60, 8);
        Box(chestObject, 3, true);
        chestObject.AddComponent<AudioSource>();
        chestObject.AddComponent<Animator>();
        var chest = chestObject.AddComponent<Chest>();
        Host.Set(chest, "lessons", new[] { Assets.Sound("open", 0.5f), Assets.Sound("close", 0.5f) });
        // objetsOfChest starts as eight default entries, one for each ChestSlot.
        Host.Set(chest, "objetsOfChest", new Chest.ObjetsChest[8]);
        Host.Set(chest, "leslot", chestSlots);
        chest.ChestUI = chestPanel;
        chest.inventory_UI = inventory;
        chest.loadimg = loadingImage.gameObject;
        chest.tooltipInv = tooltip.gameObject;
        var teleporter = Go("Teleporter", null, 60, 2);
        Box(teleporter, 1, true);
        teleporter.AddComponent<Teleporteur>().player = player;
        var spawnSurvis = Go("SpawnSurvis", null, 60, 20);
        var wave = Go("SurvivalWave").AddComponent<SurvivalWave>();
        // SurvivalWave gets three spawn points through Host.Set, and the zombie prefab directly.
        Host.Set(wave, "lesSpawns", new[] { Go("Spawn0", null, 56, 24), Go("Spawn1", null, 64, 24), Go("Spawn2", null, 60, 28) });
        wave.zombies = zombie;
        wave.imgTemps = timeBar.gameObject;

        // Health starts at its maximum of 100.
        playerStats.vie_max = playerStats.vie = 100;
        playerStats.xp_max = 100;
        playerStats.lesniveau = new List<double> { 0, 0, 100 };
        playerStats.tableaudegats = new float[] { 25, 10, 1, 20 };
        playerStats.fps = fps;
        playerStats.barre_vie = healthBar;
        playerStats.barre_xp = xpBar;
        playerStats.barreempoisonne = Assets.Art("poisoned");
        playerStats.vie_sprite = Assets.Art("health");
        playerStats.debgatspop = popup;
        playerStats.Ui = hud;
        playerStats.UIdead = deadMenu;
        playerStats.vie_txt = healthText;
        playerStats.xp_txt = xpText;
        playerStats.lesstats_txt = stats;
        playerStats.inv = quickBar;
        Host.Set(playerStats, "Inv_item", items_ui);
        control.rb = body;
        control.lesons = new List<AudioClip> { Assets.Sound("heal", 1), Assets.Sound("antidote", 1), Assets.Sound("hurt", 0.3f), Assets.Sound("death", 1) };
        control.leCouteau = knife;
        control.bullet = bullet;
        // 1 << 12 is 4096, the single bit for layer 12, which Mob gives every monster.
        control.test = 1 << 12;
        control.inv = quickBar;
        control.Ps = playerStats;
        control.SM = sound.GetComponent<SoundManager>();
        control.controleron = controlToggle;
        control.invenoty_UI = inventory;
        control.UICrafttest = craftPanel;
        control.tooltipInv = tooltip.gameObject;
        // arrow is written through Host.Set, while the other playerControl fields are assigned
        // directly.
        Host.Set(control, "arrow", arrow);

        // The board last: its Start opens the inventory once the inventory has set itself up.
        var board = Go("GameManager").AddComponent<BoardCreator>();
        Host.Set(board, "lesmobs", new[]
        {
            new BoardCreator.ApparitionMobs { lemob = zombie, zoneApparition = 1 },
            new BoardCreator.ApparitionMobs { lemob = dog, zoneApparition = 2 },
            new BoardCreator.ApparitionMobs { lemob = kamikaze, zoneApparition = 3 },
        });
        board.areaUI = areaText;
        board.columns = board.rows = 50;
        board.floorTiles = new[] { floor };
        board.wallTiles = new[] { wall };
        board.sortie = exitTile;
        board.player = player;
        board.console = console;
        board.zombie = zombie;
        board.seedtxt = seedText;
        board.spawnCraft = spawnCraft;
        board.spawnSurvis = spawnSurvis;
        board.invItem = items_ui;
        // Survival applies only outside the tutorial. With the survival option set and the
        // tutorial loaded, Survis is still false.
        board.Survis = Survis && !tutorial;
        playerStats.dj = board;
        // items[26] is the Knife. The cast holds because Weapon builds an Arme_Asset.
        if (tutorial) Tutorial(board, player, playerStats, spawnCraft, (Arme_Asset)items[26], floor, wall, exitTile, zombie, canvas);
    }

    /// <summary>A fixed room with three monsters and an exit, the tips and the panel that holds time until a key.</summary>
    private static void Tutorial(BoardCreator board, GameObject player, Player_stats stats, GameObject spawnCraft, Arme_Asset weapon,
        GameObject floor, GameObject wall, GameObject exitTile, GameObject zombie, GameObject canvas)
    {
        // Map generation and the garage start are both turned off before the room is placed by
        // hand below.
        board.GenererLaMap = false;
        board.debutgarage = false;
        // The room spans x 1 to 14 and y 1 to 8. The 40 border cells are walls and the 72 inside
        // cells are floor.
        for (int x = 1; x <= 14; x++)
            for (int y = 1; y <= 8; y++)
                Object.Instantiate(x == 1 || x == 14 || y == 1 || y == 8 ? wall : floor, new Vector3(x, y, 0), Quaternion.identity);
        // The exit lands on the floor tile at (13, 7), an inside corner, and Map shows E there
        // because E ranks above floor.
        Object.Instantiate(exitTile, new Vector3(13, 7, 0), Quaternion.identity);
        // Three zombies go on inside cells; the second tip asks the player to kill all three.
        foreach (var place in new[] { new Vector3(7, 4, 0), new Vector3(9, 6, 0), new Vector3(11, 3, 0) })
            Object.Instantiate(zombie, place, Quaternion.identity);
        player.transform.position = new Vector3(3, 3, 0);
        // equipementjoueur must already be non-null here, because the weapon is written into its
        // cac field.
        stats.equipementjoueur.cac = weapon;

        var tips = new List<GameObject>();
        string[] texts = { "Move with the arrows.", "Kill the three monsters.", "Go to the exit." };
        // The three tip labels start inactive and reach the script as lesinfos in this order.
        for (int i = 0; i < texts.Length; i++) tips.Add(Label("Tip" + i, canvas, texts[i], active: false).gameObject);
        var script = Go("TutoScript").AddComponent<tutoScript>();
        // positionStart is read after the player has been moved, so it holds (3, 3).
        script.positionStart = player.transform.position;
        script.player = player;
        script.lesinfos = tips;
        script.spawncraft = spawnCraft;
        script.t = weapon;
        Host.Set(script, "bc", board);
        // TutoPanel starts active, showing its Press any key text.
        var panel = Go("TutoPanel", canvas);
        Label("TutoText", panel, "Press any key.");
        panel.AddComponent<tuto>();
    }
}
