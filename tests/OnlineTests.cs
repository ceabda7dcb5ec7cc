/*
 * Online features against the local Server that Game starts on a free port: login, password
 * recovery, logout, leaderboards, the account screen and the contact form. Tests check the screens
 * and PlayerPrefs, and some query the server directly over HTTP to confirm what the game sent or
 * ended.
 */
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class OnlineTests
{
    [Fact]
    public void LoginShowsTheServersErrorOrStoresTheSession()
    {
        Install();
        Run("click Login", "type Username alice", "type Password nope", "click Submit");
        Assert.Equal("Invalid username or password", Text("Status"));
        Assert.Equal(Color.red, Get<Text>("Status").color);
        // Typing Password with no text sets it empty, and submitting must give the required-fields
        // message while staying logged out.
        Run("type Password", "click Submit");
        Assert.Equal("Username and password are required", Text("Status"));
        Assert.Equal(0, PlayerPrefs.GetInt("logged_in"));
        Run("type Password alice-pass", "click Submit");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("logged_in"));
        // A good login must store the profile the server returned under these PlayerPrefs keys,
        // plus a non-empty sessionUUID.
        Assert.Equal(new[] { "c-1001", "alice@mail.test", "alice", "Alice", "Archer" },
            new[] { "customerUUID", "emailAddress", "username", "firstName", "lastName" }.Select(PlayerPrefs.GetString));
        Assert.NotEqual("", PlayerPrefs.GetString("sessionUUID"));
        Assert.Equal("logout", Get<Image>("Login").sprite.name);
        Run("click SideToggle", "click SideLogin", "click Login", "click Signup");
        Assert.Contains("OpenURL https://www.gamesite.example/login-new", Out.ToString());
        Run("click Forgot");
        Assert.Equal("forgot", Scene);
    }

    /// <summary>
    /// Rows give an email, the status text and its red component: 0 for the known address, 1 for
    /// the unknown one.
    /// </summary>
    [Theory]
    [InlineData("bob@mail.test", "Password reset instructions were sent to bob@mail.test", 0f)]
    [InlineData("nobody@mail.test", "Sorry We cannot connect you at this moment, Please try again later", 1f)]
    public void PasswordRecoveryAnswersThenReturnsToTheMenu(string email, string answer, float red)
    {
        Install();
        Run("click Login", "click Forgot", "type Email " + email, "click Submit");
        Assert.Equal(answer, Text("Status"));
        Assert.Equal(red, Get<Text>("Status").color.r);
        // The scene must still be forgot at 0.8 s and MainMenu by 1.0 s.
        Run("wait 0.8");
        Assert.Equal("forgot", Scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Scene);
    }

    [Theory]
    [InlineData("click Login")]
    [InlineData("click SideToggle", "click SideLogin")]
    [InlineData("click SideToggle", "click SideAccount", "click Logout")]
    public void LogoutEndsTheSessionAndResetsThePlayer(params string[] route)
    {
        Install();
        LogIn();
        // Progress is raised first so the reset shows: nuggets back to 0, stages to 0 and gun 1's
        // price to 1700, whichever of the routes is taken.
        Soomla.Store.StoreInventory.GiveItem("Nuggets", 500);
        M.lStageCompleted = 3;
        M.lPrice[1] = 0;
        Run(route);
        Assert.Equal(0, PlayerPrefs.GetInt("logged_in"));
        Assert.Equal(0, M.lStageCompleted);
        Assert.Equal(1700, M.lPrice[1]);
        Assert.Equal(0, Nuggets);
        // A second logout for c-1001 must fail on the server, showing the session was already
        // ended.
        Assert.Contains("\"success\":false", new HttpClient().GetStringAsync(System.Environment.GetEnvironmentVariable("GAME_API_URL") + "/api/v1/logout?customerUUID=c-1001").Result);
    }

    [Fact]
    public void ARefusedLogoutKeepsThePlayerLoggedIn()
    {
        Install();
        LogIn();
        // An unknown customerUUID makes the server refuse the logout, so the player must keep the
        // session and progress.
        PlayerPrefs.SetString("customerUUID", "c-unknown");
        M.lStageCompleted = 3;
        Run("click Login");
        Assert.Equal(1, PlayerPrefs.GetInt("logged_in"));
        Assert.Equal(3, M.lStageCompleted);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LeaderboardsListEveryonesBestAndThePlayersOwn()
    {
        Install();
        LogIn("bob", "bob-pass");
        Play();
        // A middle hit and a Target hit score 120, then three Back clicks leave the level screens.
        Run("tap 0 0", "hit Mid/0", "wait 2", "tap 0 0", "hit Target", "click Back", "click Back", "click Back");
        Run("click Leaderboards");
        var lines = Text("Scores").Split('\n');
        Assert.Equal("UserName\t\t\t\t\t\t\t\tHighest Scores", lines[0]);
        Assert.Contains("bob\t\t\t\t\t\t\t\t120", lines);
        // Rows after the first two lines end in a tab-separated score, and the list must be sorted
        // highest first.
        var scores = lines.Skip(2).Select(l => int.Parse(l.Split('\t').Last())).ToList();
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        Run("click Local");
        Assert.Equal("Leaderboard_Local", Scene);
        // The local board must start with a newline then 120 and hold exactly ten newlines.
        Assert.StartsWith("\n120", Text("Scores"));
        Assert.Equal(10, Text("Scores").Count(c => c == '\n'));
    }

    [Fact]
    public void AccountShowsNameLevelsTotalAndNuggets()
    {
        Install();
        LogIn();
        Play();
        Run("tap 0 0", "hit Target", "click Back", "click Back", "click Back");
        var mine = SimpleJSON.JSON.Parse(new HttpClient().GetStringAsync(System.Environment.GetEnvironmentVariable("GAME_API_URL") + "/api/v1/gettopscoresbyuser/c-1001").Result)["user_scores"];
        // The expected total is the sum of this user's scores on the server, at least the 100 from
        // the Target hit just made.
        int total = Enumerable.Range(0, mine.Count).Sum(i => mine[i]["score"].AsInt);
        Assert.True(total >= 100);
        Run("click SideToggle", "click SideAccount");
        Assert.Equal("my_account", Scene);
        Assert.Equal("Username : alice", Text("Username"));
        Assert.Equal("Levels completed : 1", Text("Levels"));
        Assert.Equal("Total score : " + total, Text("TotalScore"));
        Assert.Equal("Nuggets : " + Nuggets, Text("Nuggets"));
        Assert.Equal(10, Nuggets);
    }

    [Fact]
    public void ContactUsStoresTheMessageOrSaysSorry()
    {
        Install();
        // A full form must be thanked, hidden and stored on the server; the second form, without
        // an email, must get the sorry text.
        Run("click SideToggle", "click SideContact", "type Name Ann Lee", "type Email ann@mail.test", "type Message Great game", "click Submit");
        Assert.Equal("Thank You for Contacting Us", Text("Status"));
        Assert.Null(GameObject.Find("Form"));
        Assert.Contains(Server.messages, m => m["email"] == "ann@mail.test" && m["full_name"] == "Ann Lee" && m["message"] == "Great game");
        Run("wait 1");
        Assert.Equal("MainMenu", Scene);
        Run("click SideToggle", "click SideContact", "type Name Ann", "type Message Hi", "click Submit");
        Assert.Equal("Sorry We cannot connect you at this moment, Please try again later", Text("Status"));
        Run("wait 1");
        Assert.Equal("MainMenu", Scene);
    }
}
