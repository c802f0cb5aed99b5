/*
 * End-to-end checks that start the example game as a separate process through Play, feed it a
 * script of clicks, key presses, moves and waits, and assert on the text it prints. Screens
 * returns one string per screen command, each starting with the scene name, and Line picks out the
 * first row with a given prefix such as "player " or "entity Crate". Most scripts begin with Hub
 * to enter the world offline. Tests that pass a folder use it to share a save between a setup file
 * and the game, or between two runs.
 */
using System.IO;
using Xunit;
using static Play;

public class Jobs
{
    [Fact]
    public void MenuShowsTheNamedPanelOnly()
    {
        // Opening Settings must hide Main, and OpenMenu None must leave no panel row at all in the
        // second screen.
        var s = Screens("click MenuOpener.OpenMenu Settings; wait 0.2; screen; click MenuManager.OpenMenu None; wait 0.2; screen");
        Assert.Contains("panel Settings 1.00", s[0]);
        Assert.DoesNotContain("panel Main", s[0]);
        Assert.DoesNotContain("panel ", s[1]);
    }

    [Fact]
    public void PlayOfflineStartsTheSavesWorldAlone()
    {
        var s = Screens(Hub + "screen");
        // Each screen starts with its scene's name, so StartsWith checks which scene is loaded.
        Assert.StartsWith("Hub", s[0]);
        Assert.Contains("runner Single", s[0]);
    }

    [Theory]
    [InlineData("", "ReachableViaLocalAreaNetwork", "text CantText: Set a name first.")]
    [InlineData("Ann", "NotReachable", "You aren't connected to the internet...")]
    [InlineData("Ann", "ReachableViaLocalAreaNetwork", "runner Shared")]
    public void PlayOnlineNeedsANameAndAConnection(string name, string reachability, string shown)
    {
        // Output is kept whole so the "== Hub" header can be searched for, since Screens strips
        // it; an empty name still sends SetName with nothing after it.
        string output = Output($"click LoadingManager.SetName {name}; click MenuManager.PlayOnline; wait 0.2; screen; wait 1.3; screen", null, reachability);
        Assert.Contains(shown, output);
        // The Hub header appears only when a name is set and the reachability is not NotReachable,
        // which holds for the third data row alone.
        Assert.Equal(name != "" && reachability != "NotReachable", output.Contains("== Hub"));
    }

    [Theory]
    [InlineData(null, "(0.00, -1.00)")]
    [InlineData("{\"world\":\"Hub\",\"lastPos\":{\"x\":5,\"y\":5}}", "(5.00, 5.00)")]
    [InlineData("{\"world\":\"Hub\",\"lastVB\":\"Void\",\"IsDead\":true,\"lastPos\":{\"x\":5,\"y\":5}}", "(0.00, -6.00)")]
    public void HubPlacesThePlayerAndLiftsTheLoadingScreen(string save, string position)
    {
        string data = Folder();
        // The null row writes no file, so the game starts with no save.
        if (save != null) File.WriteAllText(Path.Combine(data, "Player.json"), save);
        // The only screen is taken before the walk to the door at -3.5, so the move and door
        // matter only for the save file read at the end.
        var s = Screens(Hub + "screen; move -3.5 0; wait 0.1; press e; wait 1", data);
        // Traced rows: no save gives (0, -1), a living save returns to lastPos (5, 5), and a dead
        // save with lastVB Void gives (0, -6) instead of its lastPos.
        Assert.StartsWith("player " + position, Line(s[0], "player "));
        Assert.DoesNotContain("panel Loading", s[0]);
        Assert.DoesNotContain("image Black", s[0]);
        // After the door saves, IsDead reads false in every row, including the one that wrote
        // true.
        Assert.Contains("\"IsDead\":false", File.ReadAllText(Path.Combine(data, "Player.json")));
    }

    [Fact]
    public void GridFollowsThePlayer()
    {
        // The grid row is expected at the player's new spot (5, 5) after just over a second.
        Assert.StartsWith("grid (5.00, 5.00)", Line(Screens(Hub + "move 5 5; wait 1.1; screen")[0], "grid "));
    }

    [Fact]
    public void FarEntitiesAreSwitchedOff()
    {
        // The Barrel stands at (40, 0) and the Crate near the start, so at first the Barrel is
        // off, and after moving to x 39 the Crate is off and the Barrel is on.
        var s = Screens(Hub + "screen; move 39 0; wait 1; screen");
        Assert.EndsWith(" off", Line(s[0], "entity Barrel"));
        Assert.EndsWith(" off", Line(s[1], "entity Crate"));
        Assert.DoesNotContain(" off", Line(s[1], "entity Barrel"));
    }

    [Fact]
    public void HeavyHitDealsDoubleAndKnocksThePlayerBack()
    {
        // A light hit takes a 20 hp target to 10/20, so the held hit removing the Crate outright
        // means 20 damage; the player ends at x 0.70 after moving to 1.30, with one impulse.
        var s = Screens(Hub + "move 1.3 0; press <Mouse>/leftButton; wait 0.7; release <Mouse>/leftButton; wait 0.5; screen; move 39.2 0; wait 1; " + Light + "wait 0.5; screen");
        Assert.DoesNotContain("entity Crate", s[0]);
        Assert.StartsWith("player (0.70, 0.00) aim (1.00, 0.00) impulses 1", Line(s[0], "player "));
        Assert.StartsWith("entity Barrel (40.00, 0.00) hp 10/20", Line(s[1], "entity Barrel"));
    }

    [Fact]
    public void SwordChoosesItsHit()
    {
        // A second tap before 60% of the swing is ignored; holding past the charge fires the heavy hit once.
        var s = Screens(Hub + "move 1 0; " + Light + Light + "wait 0.5; screen; press <Mouse>/leftButton; wait 1.8; release <Mouse>/leftButton; wait 0.5; screen");
        // Each light hit takes 10 of the Crate's 20 hp, so 10/20 means only one of the two taps
        // counted.
        Assert.Contains("hp 10/20", Line(s[0], "entity Crate"));
        Assert.EndsWith("impulses 1", Line(s[1], "player "));
    }

    [Fact]
    public void DestructibleFlashesShowsItsBarThenDropsAndGoes()
    {
        var s = Screens(Hub + "move 1 0; " + Light + "wait 0.16; screen; wait 0.6; " + Light + "wait 0.2; screen; wait 2; screen");
        // Only the red part 1.00 of the Crate's tint just after the hit is fixed here.
        Assert.Contains("hp 10/20 RGBA(1.00, 0.", Line(s[0], "entity Crate"));
        Assert.Contains("slider Environment/Crate/EntityHealthBar/Health 10/20", s[0]);
        Assert.DoesNotContain("entity Crate", s[1]);
        // The second hit kills the Crate, which grants 15 XP and drops 2 Wood; two seconds later
        // the pickup panel is gone.
        Assert.Contains("text XPAdded: +15", s[1]);
        Assert.Contains("text PickupText: 2 <size=90%>Wood", s[1]);
        Assert.DoesNotContain("panel Pickup", s[2]);
    }

    [Fact]
    public void PlayerBarTakesItsWidthFromMax()
    {
        var s = Screens(Hub + "click HealthBarScript.UpdateHP 50 100; wait 1; screen");
        // The bar's width is expected to equal the max, 100, not the current 50.
        Assert.Contains("slider Canvas/PlayerHealthBar/Smooth 50/100", s[0]);
        Assert.Contains("health bar width 100", s[0]);
    }

    [Fact]
    public void InventoryMergesDropsOnlineAndOffline()
    {
        var s = Screens(Hub + KillCrate + "move 39 0; wait 1; " + Light + "wait 0.7; " + Light + "wait 0.5; screen");
        Assert.DoesNotContain("entity ", s[0]);
        // The Crate gives 2 Wood and 15 XP, so 5 Wood and 30 XP mean the Barrel added 3 Wood and
        // 15 XP; 30 XP still reads as level 0.
        Assert.Contains("inventory 5 Wood", s[0]);
        Assert.Contains("xp 30 level 0", s[0]);
    }

    [Fact]
    public void InventoryWindowShowsTheHoveredItem()
    {
        // Only Wood is held after KillCrate, so slot 0 shows it with amount 2 and hovering slot 1
        // shows no title.
        var s = Screens(Hub + KillCrate + "press tab; wait 0.2; hover 0; wait 0.2; screen; hover 1; wait 0.2; screen");
        Assert.Contains("panel Inventory 1.00", s[0]);
        Assert.Contains("text InfoTitle: Wood", s[0]);
        Assert.Contains("text Amount: 2", s[0]);
        Assert.DoesNotContain("InfoTitle", s[1]);
    }

    [Fact]
    public void ChatSendsAndFadesWhileClosed()
    {
        var s = Screens("click LoadingManager.SetName Ann; click MenuManager.PlayOnline; wait 1.5; press enter; wait 0.1; click Chat.Submit; click Chat.Submit hi; wait 0.1; screen; press enter; wait 3.5; screen");
        Assert.Contains("panel Chat 1.00", s[0]);
        Assert.Contains("selected ChatInput", s[0]);
        Assert.Contains("text ChatLine: Ann: hi\n", s[0]);
        // Two parts after splitting means exactly one ChatLine row, so the empty Submit posted
        // nothing.
        Assert.Equal(2, s[0].Split("text ChatLine: ").Length);
        // Enter closes the chat, and 3.5 s later its line has faded from the screen.
        Assert.DoesNotContain("ChatLine", s[1]);
    }

    [Fact]
    public void NpcSpeaksLineByLine()
    {
        // Lines are typed out letter by letter, so the patterns accept a few letters either way of
        // where the text should have reached.
        var s = Screens(Hub + "move 0 3; wait 0.1; press e; wait 0.4; screen; wait 1.5; press space; wait 0.3; screen; wait 1; press space; wait 0.5; screen");
        Assert.Contains("text Speaker: Old Man", s[0]);
        Assert.Matches("text Line: Welc?o?\n", s[0]);
        Assert.Matches("text Line: Min?d? ?\n", s[1]);
        Assert.DoesNotContain("panel Dialogue", s[2]);
    }

    [Fact]
    public void PromptShowsWhileInReach()
    {
        // The prompt shows while the player stands at (0, 3) by the Old Man and is gone back at
        // the origin.
        var s = Screens(Hub + "move 0 3; wait 0.3; screen; move 0 0; wait 0.3; screen");
        Assert.Contains("text PromptText: <sprite name=\"KBE\"> to speak to Old Man.", s[0]);
        Assert.DoesNotContain("PromptText", s[1]);
    }

    [Fact]
    public void DoorSavesAndLoadsTheHouse()
    {
        string data = Folder();
        var s = Screens(Hub + "move -3.5 0; wait 0.1; press e; wait 1.5; screen", data);
        Assert.StartsWith("House", s[0]);
        Assert.Contains("player (0.00, 0.00)", s[0]);
        // A second run on the same folder starts in the Hub at (-3.5, 0), where the door was used,
        // so the door wrote the save before leaving.
        Assert.StartsWith("player (-3.50, 0.00)", Line(Screens(Hub + "screen", data)[0], "player "));
    }

    [Fact]
    public void DoorThatCannotSaveSaysSo()
    {
        // The data path is an empty file rather than a folder, so nothing can be written under it;
        // the game stays in the Hub and shows the error text.
        string file = Path.Combine(Folder(), "file");
        File.WriteAllText(file, "");
        var s = Screens(Hub + "move -3.5 0; wait 0.1; press e; wait 0.3; screen", file);
        Assert.StartsWith("Hub", s[0]);
        Assert.Contains("text CantText: Issue loading world...", s[0]);
    }

    [Fact]
    public void CantDoMessageRestartsItsWait()
    {
        // The first screen is 1.0 s after the first click but 0.5 s after the second, and the next
        // is 1.1 s after the second, so the message's time on screen counts from the latest click.
        var s = Screens("click MenuManager.PlayOnline; wait 0.5; click MenuManager.PlayOnline; wait 0.5; screen; wait 0.6; screen");
        Assert.Contains("panel CantDoThat 1.00", s[0]);
        Assert.DoesNotContain("CantDoThat", s[1]);
    }

    [Fact]
    public void DeathOverlayFadesIn()
    {
        Assert.Contains("panel DeathOverlay 1.00", Screens(Hub + "click DeathEffectManager.Die; wait 0.8; screen")[0]);
    }

    [Fact]
    public void FaderBlackensThenClears()
    {
        // At 0.3 s the black image has alpha 0.60; by 1.5 s it is gone.
        var s = Screens("click MenuManager.PlayOffline; wait 0.3; screen; wait 1.2; screen");
        Assert.Contains("image Black RGBA(0.00, 0.00, 0.00, 0.60)", s[0]);
        Assert.DoesNotContain("image Black", s[1]);
    }

    [Fact]
    public void FpsCounterAndPause()
    {
        // In a second scene, so the first scene's counter is gone.
        var s = Screens(Hub + "move -3.5 0; wait 0.1; press e; wait 1.5; press f3; wait 0.6; screen; press p; wait 1; screen; press p; wait 1; press f3; screen");
        Assert.Contains("text FPS: 50", s[0]);
        // Equal House rows across the paused second and differing ones after unpausing show p
        // freezing and then resuming what that row prints.
        Assert.Equal(Line(s[0], "House"), Line(s[1], "House"));
        Assert.NotEqual(Line(s[1], "House"), Line(s[2], "House"));
        Assert.DoesNotContain("FPS", s[2]);
    }

    [Fact]
    public void MapKeyOpensAndClosesIt()
    {
        var s = Screens(Hub + "press m; wait 0.2; screen; press m; wait 0.2; screen");
        Assert.Contains("panel Map 1.00", s[0]);
        Assert.DoesNotContain("panel Map", s[1]);
    }

    [Fact]
    public void OpenWindowBlocksTheOthersButChatClosesThem()
    {
        // While the inventory is open m does not open the map; Enter opens the chat and closes the
        // inventory, and tab then does not bring it back.
        var s = Screens(Hub + "press tab; press m; wait 0.2; screen; press enter; press tab; wait 0.2; screen");
        Assert.Contains("panel Inventory", s[0]);
        Assert.DoesNotContain("panel Map", s[0]);
        Assert.Contains("panel Chat 1.00", s[1]);
        Assert.DoesNotContain("panel Inventory", s[1]);
    }
}
