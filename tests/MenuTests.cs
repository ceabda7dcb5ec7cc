/*
 * Menu checks from a fresh install: each test clicks or taps through the main menu, side bar, map,
 * hub, level list, loading, instructions and settings, then asserts on the scene name, object
 * positions, sprite names, PlayerPrefs and Manager flags. Links are checked through the OpenURL
 * lines captured in Game.Out. A closed panel sits off screen, such as the side panel at x 5000, so
 * visibility is judged by position.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void SideBarSlidesInAndOutAndGreetsThePlayer()
    {
        Install();
        Assert.Equal(5000, GameObject.Find("SidePanel").transform.position.x);
        Assert.Equal("Welcome User", Text("Welcome"));
        Assert.Equal("LOGIN", Text("SideLogin"));
        Run("click SideToggle");
        Assert.Equal(0, GameObject.Find("SidePanel").transform.localPosition.x);
        Run("click SideToggle");
        Assert.Equal(5000, GameObject.Find("SidePanel").transform.position.x);
        Run("click SideSignup");
        Assert.Contains("OpenURL https://www.shooter-site.example/login-new", Out.ToString());
        LogIn();
        Assert.Equal("Welcome alice", Text("Welcome"));
        Assert.Equal("Logout", Text("SideLogin"));
        // In the hub the Login button shows the logout sprite while logged in, and clicking it
        // logs out and restores the login sprite.
        Run("click Play", "click Level");
        Assert.Equal("logout", Get<Image>("Login").sprite.name);
        Run("click Login");
        Assert.Equal(0, PlayerPrefs.GetInt("logged_in"));
        Assert.Equal("login", Get<Image>("Login").sprite.name);
    }

    /// <summary>
    /// Each row pairs a side-bar entry with the scene it must open; the Welcome text leads back to
    /// MainMenu.
    /// </summary>
    [Theory]
    [InlineData("SideLeaderboard", "Leaderboard")]
    [InlineData("Welcome", "MainMenu")]
    [InlineData("SideInstructions", "Instructions")]
    [InlineData("SideMap", "MapSelection")]
    [InlineData("SideCoins", "Buycoins")]
    [InlineData("SideSettings", "GameSettings")]
    [InlineData("SideContact", "ContactUs")]
    [InlineData("SideAbout", "AboutGame")]
    [InlineData("SideAccount", "Login")]
    public void SideBarEntriesOpenTheirScreens(string entry, string scene)
    {
        Install();
        Run("click SideToggle", "click " + entry);
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void SideBarQuitsTwoSecondsLater()
    {
        Install();
        // Quit must happen between 1.8 and 2.0 seconds after the click, checked on both sides.
        Run("click SideQuit", "wait 1.8");
        Assert.False(Engine.quit);
        Run("wait 0.2");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MapSelectionAnimatesAndNavigates()
    {
        Install();
        Run("click Play", "click Stages");
        Assert.True(Get<Animator>("MapBG").GetBool("startAnim"));
        // After the Stages click its Image stops taking raycasts, so further clicks on it are not
        // picked up.
        Assert.False(Get<Image>("Stages").raycastTarget);
        Run("click Back");
        Assert.Equal("MainMenu", Scene);
        Run("click Play", "click Level");
        Assert.Equal("CharacterSelection", Scene);
    }

    [Theory]
    [InlineData("Leaderboard", "Leaderboard")]
    [InlineData("Play", "Loading")]
    [InlineData("Back", "MapSelection")]
    [InlineData("FireArm", "Weapon")]
    [InlineData("Target", "Targets")]
    [InlineData("Level", "stageSelection")]
    [InlineData("Login", "Login")]
    public void CharacterSelectionHubOpensItsScenes(string button, string scene)
    {
        // Each route starts logged out, checked through the login sprite, before the hub button is
        // clicked.
        Install();
        Run("click Play", "click Level");
        Assert.Equal("login", Get<Image>("Login").sprite.name);
        Run("click " + button);
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void LockedLevelsCannotBeChosenAndTheChosenOneIsHighlighted()
    {
        Install();
        // With two stages completed, level buttons 0 to 2 must be interactable and 3 to 9 locked,
        // i.e. completed + 1 open.
        M.lStageCompleted = 2;
        Run("click Play", "click Level", "click Level");
        var bg = GameObject.Find("Canvas/BG").transform;
        Assert.Equal(new[] { true, true, true, false, false, false, false, false, false, false },
            Enumerable.Range(0, 10).Select(i => bg.GetChild(i).GetComponent<Button>().interactable));
        // Choosing level 2 scales its button to 1.2 and colours it c_sel; clicking locked level 5
        // must keep the choice at 2 and its scale at 1.
        Run("click 2");
        Assert.Equal(2, M.lCurrentLevel);
        Assert.Equal(1.2f, bg.GetChild(2).localScale.x);
        Assert.Equal(1f, bg.GetChild(0).localScale.x);
        Assert.Equal(bg.GetChild(2).GetComponent<LevelButton>().c_sel, bg.GetChild(2).GetComponent<Image>().color);
        Run("click 5");
        Assert.Equal(2, M.lCurrentLevel);
        Assert.Equal(1f, bg.GetChild(5).localScale.x);
        Run("click Back");
        Assert.Equal("CharacterSelection", Scene);
        Run("click Level", "click Play");
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void LoadingBarFillsThenGameplayOpens()
    {
        Install();
        Run("click Play", "click Level", "click Play", "wait 2");
        var fill = Get<Image>("Bar").fillAmount;
        // Two seconds into the 4.1 s the test allows, the bar must be between 30% and 70% full.
        Assert.InRange(fill, 0.3f, 0.7f);
        Run("wait 2.1");
        Assert.Equal("Gameplay", Scene);
    }

    [Fact]
    public void InstructionsPageThroughNineMessages()
    {
        Install();
        // Prev on the first page must stay there; nine Next clicks must stop at the ninth message
        // (Dot8) rather than go past, and one Prev then gives the eighth.
        Run("click Instructions", "click Prev");
        Assert.Equal("Tap to shoot the colored balloons.", Text("Message"));
        Assert.Equal("dot-filled", Get<Image>("Dot0").sprite.name);
        for (int i = 0; i < 9; i++) Run("click Next");
        Assert.StartsWith("Check Gun.Rodeo", Text("Message"));
        Assert.Equal("dot-filled", Get<Image>("Dot8").sprite.name);
        Assert.Equal("dot-empty", Get<Image>("Dot0").sprite.name);
        Run("click Prev");
        Assert.StartsWith("You can replay", Text("Message"));
        Run("click Back");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void AboutOpensTheSite()
    {
        Install();
        Run("click SideToggle", "click SideAbout", "click Link");
        Assert.Contains("OpenURL https://www.gamesite.example", Out.ToString());
    }

    [Fact]
    public void SettingsSetSoundMusicAndVolumeAndShowThemAgain()
    {
        Install();
        Run("click SideToggle", "click SideSettings");
        Assert.True(Get<Toggle>("SFX").isOn);
        Assert.True(Get<Toggle>("MusicToggle").isOn);
        // Switching a toggle off sets its flag on M to true: lSFX and lMusic become true, and with
        // lMusic true the background audio stops.
        Run("click SFX", "click MusicToggle", "set Volume 0.3");
        Assert.True(M.lSFX);
        Assert.True(M.lMusic);
        Assert.False(M.audBG.isPlaying);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("vol"));
        Assert.Equal(0.3f, M.audBG.volume);
        // Reopening must show the saved state: both toggles off and the slider at 0.3.
        Run("click Back", "click SideToggle", "click SideSettings");
        Assert.False(Get<Toggle>("SFX").isOn);
        Assert.False(Get<Toggle>("MusicToggle").isOn);
        Assert.Equal(0.3f, Get<Slider>("Volume").value);
        Run("click MusicToggle");
        Assert.False(M.lMusic);
        Assert.True(M.audBG.isPlaying);
        // lSFX must survive a restart on the same data folder.
        Restart();
        Assert.True(M.lSFX);
    }

    [Fact]
    public void SpriteButtonsAndBackButtons()
    {
        Install();
        Run("click Play", "tap 0 -3");
        Assert.Equal("MapSelection", Scene);
        // On the map, tap 8 -5 toggles music and its sprite, and tap 6 -5 toggles sound effects.
        Run("tap 8 -5");
        Assert.True(M.lMusic);
        Assert.Equal("sound", Get<SpriteRenderer>("sound").sprite.name);
        Run("tap 8 -5");
        Assert.False(M.lMusic);
        Assert.Equal("sound-off", Get<SpriteRenderer>("sound").sprite.name);
        Run("tap 6 -5");
        Assert.True(M.lSFX);
        // The back sprite acts on release: down keeps MapSelection, up returns to MainMenu.
        Run("down 8 5");
        Assert.Equal("MapSelection", Scene);
        Run("up");
        Assert.Equal("MainMenu", Scene);
        // Escape on the map and the About screen's Back both return to MainMenu.
        Run("click Play", "key escape");
        Assert.Equal("MainMenu", Scene);
        Run("click SideToggle", "click SideAbout", "click Back");
        Assert.Equal("MainMenu", Scene);
    }
}
