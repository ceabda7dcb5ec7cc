/*
 * Drives the game through the static Game helpers: Host.Start, Install and Restart start it, Run
 * feeds text commands such as "wait", "click" and "key", and Scene, engine objects, audio and
 * files under DataDir are checked afterwards.
 */
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;
using static Game;

public class StartTests
{
    [Fact]
    public void SplashSetsUpTheStoreThenTheMainMenuMakesOneManager()
    {
        // A fresh temp folder keeps files from earlier runs out of this test.
        DataDir = Directory.CreateTempSubdirectory("game-test").FullName;
        System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Host.Start();
        Assert.Equal("Splash", Scene);
        // A 0.8 s wait stays on Splash and 0.3 s more (1.1 s in total) reaches MainMenu, so the
        // switch must happen between those two times.
        Run("wait 0.8");
        Assert.Equal("Splash", Scene);
        Run("wait 0.3");
        Assert.Equal("MainMenu", Scene);
        StoreInventory.GiveItem("600", 1);
        Assert.Equal(12000, Nuggets);
        Run("click Play", "click Back");
        Assert.Equal("MainMenu", Scene);
        // Going to another scene and back must not create a second object named "m".
        Assert.Single(Engine.SceneObjects(), g => g.name == "m");
    }

    [Fact]
    public void SettingsSurviveARestartAndACorruptFileIsIgnored()
    {
        Install();
        Assert.True(File.Exists(Path.Combine(DataDir, "zzzzzzzzzz.dat")));
        Assert.False(M.lMusic);
        Run("click Music");
        Restart();
        Assert.True(M.lMusic);
        // Unparseable text means the values after Restart must come out as listed below.
        File.WriteAllText(Path.Combine(DataDir, "zzzzzzzzzz.dat"), "not json {");
        Restart();
        Assert.False(M.lMusic);
        Assert.Equal(1700, M.lPrice[1]);
        Assert.Equal(6000, M.lTargetPrice[3]);
    }

    [Fact]
    public void MusicSwitchFlipsTheFlagTheSourceAndTheSprite()
    {
        Install();
        Assert.True(M.audBG.isPlaying);
        Run("click Music");
        Assert.True(M.lMusic);
        Assert.False(M.audBG.isPlaying);
        Assert.Equal("music-off", Get<UnityEngine.UI.Image>("Music").sprite.name);
        // The file already holds the new value right after the click, with no restart.
        Assert.Contains("\"Music\":true", File.ReadAllText(Path.Combine(DataDir, "zzzzzzzzzz.dat")));
        Run("click Music");
        Assert.True(M.audBG.isPlaying);
        Assert.Equal("music-on", Get<UnityEngine.UI.Image>("Music").sprite.name);
    }

    [Theory]
    [InlineData("Play", "MapSelection")]
    [InlineData("Leaderboards", "Leaderboard")]
    [InlineData("Instructions", "Instructions")]
    [InlineData("Login", "Login")]
    public void MainMenuButtonsOpenTheirScenes(string button, string scene)
    {
        Install();
        Run("click " + button);
        Assert.Equal(scene, Scene);
        // Every menu button also plays clickSound on aud.
        Assert.Equal(M.clickSound, M.aud.clip);
    }

    [Fact]
    public void EscapeQuits()
    {
        Install();
        Run("key escape");
        Assert.True(Engine.quit);
        Assert.Contains("Quit", Out.ToString());
    }
}
