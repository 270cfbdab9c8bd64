/*
 * Drives the game scene through the base class's Do command strings and checks stats, quick bar
 * counts, mobs and UI texts after each step. Play starts every test, then Take and Beside place a
 * mob at (80, 5, 0) with the player a given distance from it, facing it or not. Console types
 * commands, Until waits frame by frame, and Clone finds spawned copies by their "(Clone)" names.
 * Many steps are timed, so the waits between commands are part of what each test checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Section C: the player and combat, on the game scene.</summary>
public class CombatTests : GameTest
{
    private static Player_stats Stats => Player.GetComponent<Player_stats>();

    private static inventaire Bar => Get<inventaire>("soin");

    private static string Shown(string name) => Get<Text>(name).text;

    /// <summary>
    /// Gives the first match, or null when none exists, so tests use it both to reach a spawned
    /// object and to assert that nothing was spawned.
    /// </summary>
    private static GameObject Clone(string name) => Host.Objects.FirstOrDefault(o => o.name == name + "(Clone)");

    /// <summary>A new game with the inventory closed, at that area (M builds the next one).</summary>
    private static void Play(int area = 1)
    {
        NewGame();
        Do("key I");
        // The loop presses M area - 1 times: Play(3) presses it twice, and the default Play()
        // never does.
        for (int i = 1; i < area; i++) Do("key M");
        Do("wait 0.3");
    }

    /// <summary>The level's first mob of that kind, taken to an empty spot beside the garage.</summary>
    private static GameObject Take(string kind)
    {
        var mob = Clone(kind);
        mob.transform.position = new Vector3(80, 5, 0);
        return mob;
    }

    /// <summary>The player dx units right of the mob, facing it or not, for one frame.</summary>
    private static void Beside(GameObject mob, float dx, bool facing = true)
    {
        Player.transform.position = mob.transform.position + new Vector3(dx, 0, 0);
        // The mouse x picks the facing: with dx = -1 and facing true, (true == true) gives 700,
        // the side C1 shows unflipped, so the player faces right toward the mob; with facing false
        // it gives 100 and the player faces away.
        Do("mouse " + ((dx < 0) == facing ? 700 : 100) + " 300", "wait 0.02");
    }

    private static void Console(string line) => Do("key Quote", "type Console " + line, "key Return", "key Quote");

    /// <summary>Frames until the condition holds, for ten seconds at most.</summary>
    private static void Until(System.Func<bool> done)
    {
        // The loop runs at most 600 waits of 0.02 s and ends without failing when the condition
        // never holds, so the assertion after each call is what catches a timeout.
        for (int i = 0; i < 600 && !done(); i++) Do("wait 0.02");
    }

    /// <summary>A bow (8) and ten arrows (7) from the console, equipped by double-clicks in the inventory.</summary>
    private static void EquipBow()
    {
        Console("/get 8 1");
        Console("/get 7 10");
        Do("key I", "click Slot4/Item(Clone) click", "click Slot4/Item(Clone) click", "click Slot5/Item(Clone) click", "click Slot5/Item(Clone) click", "key I");
    }

    [Fact]
    public void C1_the_axes_move_the_player_at_five_times_speed_facing_the_mouse_and_pan_the_map_camera()
    {
        Play();
        Do("mouse 100 300", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
        // Mouse x 100 flips the sprite and 700 unflips it, which is the pairing Beside relies on
        // to face a mob.
        Assert.Equal(65, Player.transform.position.x, 3);
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(20, GameObject.Find("MapCamera").transform.position.x, 1);
        Do("mouse 700 300", "axis Vertical -1", "wait 0.5", "axis Vertical 0");
        Assert.Equal(2.5f, Player.transform.position.y, 3);
        Assert.False(Player.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void C2_the_quick_bar_wraps_and_uses_medkit_knife_antidote_and_gun_each_taking_one_and_recharging_and_a_pickup_adds_one()
    {
        Play();
        Stats.subirDegats(30);
        Do("press Fire1", "wait 0.5");
        // Health 100 less 30 gives 70, and one medkit brings it to 95, so it heals 25; the count
        // falls from the 5 seen in the next test to 4.
        Assert.Equal(95, Stats.vie);
        Assert.Equal("4", Shown("Count0"));
        // A wheel step of -1 moves the bar from slot 0 to slot 1, the knife, whose count starts at
        // 10.
        Do("axis Mouse ScrollWheel -1", "wait 0.02", "axis Mouse ScrollWheel 0", "press Fire1");
        Assert.NotNull(Clone("Knife"));
        Assert.Equal("9", Shown("Count1"));
        Stats.empoisonne();
        Do("press Apres", "wait 0.3", "press Fire1");
        Assert.False(Stats.estempoisonne());
        Assert.Equal("1", Shown("Count2"));
        Do("press Apres", "wait 0.3", "press Fire1");
        Assert.NotNull(Clone("Bullet"));
        Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("2", Shown("Count3"));
        Assert.False(Bar.peutetreutiliser[3]);
        // From the gun in slot 3, Apres wraps to slot 0, and Avant from 0 wraps back to 3.
        Do("press Apres");
        Assert.Equal(0, Bar.getpos());
        // The six-second wait lets the gun recharge, so it is usable again and its image is full.
        Do("press Avant", "wait 6");
        Assert.Equal(3, Bar.getpos());
        Assert.True(Bar.peutetreutiliser[3]);
        Assert.Equal(1, Bar.lesimages[3].fillAmount);

        // A pickup rolls its kind at its start (or goes); the player touching it takes it.
        GameObject pickup = null;
        // A pickup that removes itself at start compares equal to null once destroyed, so the loop
        // keeps instantiating, up to 50 tries, until one stays.
        for (int i = 0; i < 50 && pickup == null; i++)
        {
            pickup = Object.Instantiate(Clone("Zombie").GetComponent<Zombie_Stats>().loot, new Vector3(90, 90, 0), Quaternion.identity);
            Do("wait 0.02");
        }
        int slot = (int)pickup.GetComponent<Objet>().objet, had = Bar.nbobjets[slot];
        pickup.transform.position = Player.transform.position;
        Do("wait 0.1");
        Assert.Equal(had + 1, Bar.nbobjets[slot]);
        Assert.Equal(slot, Bar.blinkpos);
        Assert.InRange(Bar.blinkduration, 1, 39);
    }

    [Fact]
    public void The_quick_bar_does_nothing_on_an_empty_or_recharging_slot_a_medkit_at_full_health_or_an_antidote_in_good_health_and_heals_up_to_the_max()
    {
        Play();
        // At full health the medkit is not used, so its count stays at 5.
        Do("press Fire1", "wait 0.3");
        Assert.Equal("5", Shown("Count0"));
        // The second knife press comes during the recharge, so only one knife is spent and the
        // count goes from 10 to 9.
        Do("press Apres", "wait 0.3", "press Fire1", "wait 0.3", "press Fire1");
        Assert.Equal("9", Shown("Count1"));
        Do("press Apres", "wait 0.3", "press Fire1");
        Assert.Equal("2", Shown("Count2"));
        // Taking 3 off the gun's starting 3 empties it, so firing spawns no Bullet.
        Bar.setinventaire(3, -3);
        Do("press Apres", "wait 0.3", "press Fire1");
        Assert.Null(Clone("Bullet"));
        Assert.Equal("0", Shown("Count3"));
        Stats.subirDegats(10);
        // Apres wraps from slot 3 to the medkit; 90 plus 25 would be 115, but health stops at 100.
        Do("press Apres", "wait 0.3", "press Fire1", "wait 0.5");
        Assert.Equal(100, Stats.vie);
    }

    [Fact]
    public void C3_melee_hits_the_mob_in_front_for_a_whole_number_from_min_to_max_once_per_attack_speed()
    {
        Play();
        var zombie = Take("Zombie").GetComponent<Zombie_Stats>();
        Beside(zombie.gameObject, -1);
        // Two presses close together still land only one hit, so the loss is one whole number from
        // 2 to 5 out of the zombie's 10.
        Do("press Fire2", "press Fire2");
        float hurt = 10 - zombie.vie;
        Assert.InRange(hurt, 2, 5);
        Assert.Equal((int)hurt, hurt);
        // After 0.3 s the attack is ready again, so a second hit lowers the health further.
        Do("wait 0.3", "press Fire2");
        Assert.True(zombie.vie < 10 - hurt);
    }

    [Fact]
    public void Melee_misses_a_mob_behind_the_player_and_nothing_hits_without_a_weapon()
    {
        Play();
        var zombie = Take("Zombie").GetComponent<Zombie_Stats>();
        // Facing away, the swing must leave the zombie at 10, and the final assertion checks that.
        Beside(zombie.gameObject, -1, facing: false);
        Do("press Fire2");
        // The double-click on slot 0 takes the melee weapon off, so the swing that follows hits
        // nothing.
        Do("key I", "click Slot0/Item(Clone) click", "click Slot0/Item(Clone) click", "key I");
        Assert.Null(Stats.equipementjoueur.cac);
        Beside(zombie.gameObject, -1);
        Do("press Fire2");
        Assert.Equal(10, zombie.vie);

        // The gamepad's trigger swings at the mob too, and hits nothing either.
        Do("key Escape", "check ControlToggle on", "click menupause changerModControle", "key Escape");
        Do("axis Sens 1", "axis X360_Triggers -1", "wait 0.02", "axis X360_Triggers 0");
        Assert.Equal(10, zombie.vie);
    }

    [Fact]
    public void C4_a_charged_bow_shot_looses_an_arrow_scaled_by_the_charge_that_hurts_the_first_mob()
    {
        Play();
        EquipBow();
        var zombie = Take("Zombie").GetComponent<Zombie_Stats>();
        Beside(zombie.gameObject, -3);
        Do("hold Fire2", "wait 2", "release Fire2");
        var arrow = Clone("Arrow").GetComponent<Arrow>();
        // The arrow's distance is twice the charge, so a 2 s hold gives charge 2, distance 4 and
        // damage 2 / 5 * 15 = 6, leaving the zombie at 4.
        float charge = arrow.distance / 10 * 5, damage = arrow.dgs;
        Assert.InRange(charge, 2, 2.1f);
        Assert.Equal(charge / 5 * (10 + 5), damage, 3);
        Assert.Equal(9, Stats.equipementjoueur.carquois.nbfleche);
        Do("wait 0.5");
        Assert.Equal(10 - damage, zombie.vie, 3);
    }

    [Fact]
    public void A_bow_shot_needs_over_a_second_of_charge_counts_five_at_most_ends_past_its_reach_and_stops_at_walls()
    {
        Play();
        EquipBow();
        // Half a second of charge looses nothing and keeps all ten arrows.
        Do("mouse 700 300", "hold Fire2", "wait 0.5", "release Fire2");
        Assert.Null(Clone("Arrow"));
        Assert.Equal(10, Stats.equipementjoueur.carquois.nbfleche);
        // Seven seconds caps the charge at 5: distance 10 and damage 15.
        Do("hold Fire2", "wait 7", "release Fire2");
        var arrow = Clone("Arrow");
        Assert.Equal(10, arrow.GetComponent<Arrow>().distance, 3);
        Assert.Equal(15, arrow.GetComponent<Arrow>().dgs, 3);
        // The arrow is still there after 0.9 s and gone by 1.1 s; the == null checks rely on a
        // destroyed object equalling null.
        Do("wait 0.9");
        Assert.False(arrow == null);
        Do("wait 0.2");
        Assert.True(arrow == null);

        // The zombie sits 1 unit right of the leftmost wall and the player 2 units left of it, so
        // the wall lies in the arrow's path first.
        var wall = Host.Objects.Where(o => o.tag == "mur").OrderBy(o => o.transform.position.x).First();
        var zombie = Take("Zombie").GetComponent<Zombie_Stats>();
        zombie.transform.position = wall.transform.position + new Vector3(1, 0, 0);
        Beside(wall, -2);
        Do("hold Fire2", "wait 2", "release Fire2", "wait 0.5");
        Assert.Null(Clone("Arrow"));
        Assert.Equal(10, zombie.vie);
    }

    [Fact]
    public void C5_a_zombie_chases_once_it_sees_the_player_and_strikes_every_two_seconds_landing_only_on_a_player_still_in_front()
    {
        Play();
        var zombie = Take("Zombie");
        Beside(zombie, -3);
        // At 3 units the zombie has not yet seen the player, so it stays at x = 80.
        Do("wait 1");
        Assert.Equal(80, zombie.transform.position.x, 3);
        // One frame at 0.9 units is enough for it to notice; back at 3 units it chases, reaching x
        // = 79 after a second.
        Beside(zombie, -0.9f);
        Beside(zombie, -3);
        Do("wait 1");
        Assert.Equal(79, zombie.transform.position.x, 1);
        Until(() => Stats.vie < 100);
        Assert.Equal(95, Stats.vie);
        float first = Time.time;
        Until(() => Stats.vie < 95);
        Assert.Equal(2, Time.time - first, 1);
        // The second strike leaves 90. After 1.5 s, one frame and 0.7 s (2.22 s in all) the next
        // strike is due, but the player is 3 units away, so health stays at 90.
        Do("wait 1.5");
        Beside(zombie, -3);
        Do("wait 0.7");
        Assert.Equal(90, Stats.vie);
    }

    [Fact]
    public void C5_the_dog_chases_what_it_sees_and_goes_home_and_the_kamikaze_explodes_on_contact_hurting_player_and_mobs()
    {
        Play(3);
        var kamikaze = Take("Kamikaze");
        var zombie = Take("Zombie").GetComponent<Zombie_Stats>();
        zombie.transform.position = new Vector3(81, 5, 0);
        float life = Stats.vie;
        // The player starts 0.9 units from the kamikaze and the zombie 1 unit beyond it; the blast
        // costs the player 20 and kills both mobs.
        Beside(kamikaze, -0.9f);
        Do("wait 1.1");
        Assert.NotNull(Clone("TntExplosion"));
        Assert.Equal(life - 20, Stats.vie);
        Assert.True(kamikaze.GetComponent<Zombie_Stats>().vie <= 0);
        Assert.True(zombie.vie <= 0);
        Do("wait 0.6");
        Assert.Null(Clone("TntExplosion"));

        var dog = Clone("Dog");
        var home = dog.transform.position;
        // Take also uses the first Dog clone, so it moves the same dog whose home was just
        // recorded.
        Take("Dog");
        Beside(dog, 4);
        Do("wait 1");
        // From x = 80 toward a player at 84, the dog covers 2 units in one second.
        Assert.Equal(82, dog.transform.position.x, 1);
        Beside(dog, 15);
        // At 15 units the player is out of its sight, and the dog walks 2 units back toward home
        // in a second.
        float away = Vector3.Distance(dog.transform.position, home);
        Do("wait 1");
        Assert.Equal(away - 2, Vector3.Distance(dog.transform.position, home), 1);

        // A dog hit again while it dies counts once.
        float monsters = Board.Nbmonstre;
        // With health 1, the first swing kills it, and the second swing lands while it is dying.
        dog.GetComponent<Zombie_Stats>().vie = 1;
        Beside(dog, -1);
        Do("press Fire2", "wait 0.4");
        Beside(dog, -1);
        Do("press Fire2");
        Assert.Equal(monsters - 1, Board.Nbmonstre);
    }

    [Fact]
    public void C6_a_killed_zombie_gives_xp_drops_a_pickup_counts_down_and_counts_the_kill_and_shows_its_bar_only_while_hurt()
    {
        Play();
        var zombie = Take("Zombie").GetComponent<Zombie_Stats>();
        var bar = zombie.barre_vie.transform.parent.gameObject;
        float monsters = Board.Nbmonstre;
        Beside(zombie.gameObject, -1);
        // The health bar's parent stays hidden until the first hit.
        Assert.False(bar.activeSelf);
        Do("press Fire2", "wait 0.02");
        Assert.True(bar.activeSelf);
        // Up to ten swings, each after the 0.3 s recharge, until the zombie's health reaches 0.
        for (int i = 0; i < 10 && zombie.vie > 0; i++) Do("wait 0.3", "press Fire2");
        Assert.NotNull(Clone("Objet"));
        Assert.InRange(Stats.xp, 5, 9);
        Assert.Equal(monsters - 1, Board.Nbmonstre);
        Assert.Equal(1, Get<AchievementEngine>("AchievementEngine")._AchievementCounter[Achievements.COUNTER.KillMonster]);
        Assert.StartsWith("Achievement !", Shown("Title_achievement"));
        Do("wait 0.3");
        Assert.True(zombie == null);
    }

    [Fact]
    public void A_zombie_poisons_only_from_attack_range_less_resistance_drops_an_item_by_chance_and_killall_gives_nothing()
    {
        Play();
        var zombies = Host.Objects.Where(o => o.name == "Zombie(Clone)").Select(o => o.GetComponent<Zombie_Stats>()).ToList();
        var herb = Get<BDD_Asset_object>("BDD").getItem(22);
        // The first three zombies get a certain poison chance and a certain herb drop (item 22),
        // so each outcome below follows from range or resistance alone.
        foreach (var z in zombies.Take(3))
        {
            z.pourcentageChanceEmp = 1;
            z.item_dropables = new System.Collections.Generic.List<Zombie_Stats.ItemDropable> { new Zombie_Stats.ItemDropable { item = herb, chance_poucentage = 1 } };
        }
        Beside(zombies[0].gameObject, -0.9f);
        Do("wait 0.1");
        zombies[0].Applydommage(100);
        Assert.True(Stats.estempoisonne());
        Assert.Same(herb, Clone("LootItem").GetComponent<lootItem>().item);
        Stats.guerir();
        Stats.ResistanceEmpoisonement = 1;
        Beside(zombies[1].gameObject, -0.9f);
        zombies[1].Applydommage(100);
        Assert.False(Stats.estempoisonne());
        Stats.ResistanceEmpoisonement = 0;
        // The player moves to the empty spot at (80, 5, 0), away from the third zombie, so its
        // death cannot poison.
        Player.transform.position = new Vector3(80, 5, 0);
        Do("wait 0.02");
        zombies[2].Applydommage(100);
        Assert.False(Stats.estempoisonne());

        Do("wait 1");
        float xp = Stats.xp;
        int drops = Host.Objects.Count(o => o.name == "Objet(Clone)" || o.name == "LootItem(Clone)");
        // The console kill must give no xp and no drops, yet it removes every Mob and brings the
        // monster count to 0.
        Console("/killall");
        Assert.Equal(xp, Stats.xp);
        Assert.Equal(0, Board.Nbmonstre);
        Assert.Equal(drops, Host.Objects.Count(o => o.name == "Objet(Clone)" || o.name == "LootItem(Clone)"));
        Assert.DoesNotContain(Host.Objects, o => o.tag == "Mob");
    }

    [Fact]
    public void C7_a_hurt_player_sees_the_pop_up_hears_it_loses_one_to_poison_every_six_seconds_and_dies_into_the_dead_menu_and_try_again_resets()
    {
        Play();
        Console("/getxp 150");
        Stats.subirDegats(30);
        Assert.Equal("-30", Clone("DamagePop").GetComponent<Text>().text);
        Assert.Equal("hurt", Player.GetComponent<AudioSource>().clip.name);
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
        Stats.empoisonne();
        // After /getxp 150 the player is level 2 with 105 health; 30 damage leaves 75, and 13 s of
        // poison at one point per 6 s takes 2, giving 73.
        Do("wait 13");
        Assert.Equal(73, Stats.vie);
        Stats.subirDegats(100);
        Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dead"));
        Do("wait 1.1");
        Assert.True(GameObject.Find("DeadMenu").activeSelf);
        Assert.Null(GameObject.Find("HUD"));
        // Try again restores level 1 values: 100 health, empty quick bar, good health and the
        // board's start position.
        Do("click DeadMenu TryAgain", "wait 0.1");
        Assert.Equal(100, Stats.vie);
        Assert.Equal(100, Stats.vie_max);
        Assert.Equal(1, Stats.Lvl);
        Assert.Equal(0, Stats.xp);
        Assert.Equal("0/100", Shown("XpText"));
        Assert.Equal(new[] { 0, 0, 0, 0 }, Bar.nbobjets);
        Assert.Equal(Player_stats.PlayerStat.Bonne_sante, Stats.Etatplayer());
        Assert.Null(GameObject.Find("DeadMenu"));
        Assert.Equal(Board.PlayerPos, Player.transform.position);
    }

    [Fact]
    public void C8_xp_past_a_threshold_levels_up_adding_life_and_refilling_and_the_texts_and_bar_follow()
    {
        Play();
        Assert.Equal("0/100", Shown("XpText"));
        // The 50 damage is made up by the level-up refill to the new maximum of 105.
        Stats.subirDegats(50);
        Console("/getxp 150");
        Assert.Equal(2, Stats.Lvl);
        Assert.Equal(105, Stats.vie_max);
        Assert.Equal(105, Stats.vie);
        Assert.Equal("2", Shown("lvl"));
        Assert.Equal("150/300", Shown("XpText"));
        // 0.25 matches 50 of the 200 xp between the thresholds 100 and 300 shown in the texts.
        Assert.Equal(0.25f, Get<Image>("XpBar").fillAmount, 3);
        // Xp 1150 reaches level 5, whose next threshold is 1500.
        Console("/getxp 1000");
        Assert.Equal(5, Stats.Lvl);
        Assert.Equal("1150/1500", Shown("XpText"));
    }

    [Fact]
    public void C10_pop_ups_and_explosions_go_the_vision_sets_layers_the_polygon_follows_the_sprite_and_ui_keeps_its_scale()
    {
        Play();
        Stats.subirDegats(1);
        var pop = Clone("DamagePop");
        // A damage pop-up lasts about a second, and an explosion between 0.4 and 0.6 s.
        Do("wait 1.05");
        Assert.True(pop == null);
        var boom = Object.Instantiate(Player.GetComponent<playerControl>().bullet.GetComponent<Bullet>().explosion);
        Do("wait 0.4");
        Assert.False(boom == null);
        Do("wait 0.2");
        Assert.True(boom == null);

        // The exit sits on layer 9 and its first child on layer 10.
        Console("/tp exit");
        var exit = GameObject.FindGameObjectWithTag("exit");
        Assert.Equal(9, exit.layer);
        Assert.Equal(10, exit.transform.GetChild(0).gameObject.layer);

        var zombie = Take("Zombie");
        var polygons = zombie.GetComponents<PolygonCollider2D>();
        Assert.True(polygons[0].enabled);
        zombie.GetComponent<SpriteRenderer>().flipX = true;
        var canvas = zombie.GetComponentInChildren<Fix_UI>().transform;
        canvas.localScale = Vector3.one;
        Do("key I", "wait 0.02");
        var icon = GameObject.Find("Slot0/Item(Clone)").transform;
        icon.localScale = new Vector3(2, 2, 2);
        Do("wait 0.02");
        // Of the 34 polygons, only index 17 stays enabled once the sprite is flipped.
        Assert.Equal(new[] { 17 }, Enumerable.Range(0, 34).Where(i => polygons[i].enabled));
        // Fix_UI rewrites the canvas scale set to one, while the inventory icon's scale of 2 is
        // put back to one.
        Assert.Equal(new Vector3(-0.004552737f, -0.004552737f, -0.004552737f), canvas.localScale);
        Assert.Equal(Vector3.one, icon.localScale);
    }
}
