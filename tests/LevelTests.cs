/*
 * Level checks end to end: each test starts from Install, enters gameplay through Play with a
 * level and gun index, then drives input with Run commands such as tap, down and up, hit, wait and
 * click. Results are read from the StageManager, the Manager m, ring children and floating texts.
 * Any price or progress change on M is made before Play. ToZombieStage is the shared route into
 * the final stage.
 */
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelTests
{
    /// <summary>
    /// Counts a ring's children named black, so a ring of twelve with one black balloon gives 1.
    /// </summary>
    static int Blacks(Transform ring) => Enumerable.Range(0, ring.childCount).Count(i => ring.GetChild(i).name == "black");
    /// <summary>
    /// A reload slot is dark when the Image on child "0" to "5" of ReloadTrans is disabled, so the
    /// count runs from 0 to 6.
    /// </summary>
    static int DarkSlots => Enumerable.Range(0, 6).Count(i => !Stage.ReloadTrans.FindChild(i.ToString()).GetComponent<Image>().enabled);
    /// <summary>
    /// Takes the last object of that name in Engine.SceneObjects order as the newest floating text;
    /// Last throws when none exists.
    /// </summary>
    static string Newest(string name) => Engine.SceneObjects().Last(g => g.name == name).GetComponent<Text>().text;

    [Fact]
    public void ALevelStartsWithBalloonsBlacksTargetsCharacterAndTimer()
    {
        Install();
        Play();
        Assert.Equal("Level\n1", Text("Level"));
        Assert.Equal("Best\n0", Text("Best"));
        // Each ring's first twelve children must carry twelve different sprite names; a child with
        // no sprite yields null and is left out of the count.
        foreach (var ring in new[] { Stage.Out, Stage.Mid, Stage.In })
            Assert.Equal(12, Enumerable.Range(0, 12).Select(i => ring.GetChild(i).GetComponent<SpriteRenderer>().sprite?.name).Distinct().Count(n => n != null));
        Assert.Equal(new[] { 1, 0, 0 }, new[] { Blacks(Stage.Out), Blacks(Stage.Mid), Blacks(Stage.In) });
        Assert.Null(GameObject.Find("SureShot"));
        Assert.NotNull(GameObject.Find("character").GetComponent<HandGun_CharacterController>());
        var time = Stage.gameTime;
        Run("wait 1");
        Assert.Equal(time - 1, Stage.gameTime);
        // Waiting gameTime - 9 seconds leaves nine on the clock (30 left gives wait 21), and by
        // then M.last10 must be the clip on M.aud.
        Run("wait " + (Stage.gameTime - 9));
        Assert.Equal(M.last10, M.aud.clip);

        Install();
        // With target 0 priced at 0 and level index 3, SureShot must exist, while the default
        // install at level index 0 has none.
        M.lTargetPrice[0] = 0;
        Play(3);
        Assert.Equal("Level\n4", Text("Level"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Blacks(Stage.Out), Blacks(Stage.Mid), Blacks(Stage.In) });
        Assert.Equal(3, M.BlackBalloonCounts[3] + 1);
        Assert.NotNull(GameObject.Find("SureShot"));
    }

    /// <summary>
    /// Rows give a gun index, the bullets in flight one second after a single tap, and the dark
    /// slots; gun 4 fires one bullet yet darkens all six, and only it must bring ReloadPopUp below
    /// y 6.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 1)]
    [InlineData(1, 1, 1)]
    [InlineData(2, 2, 1)]
    [InlineData(3, 3, 1)]
    [InlineData(4, 1, 6)]
    [InlineData(5, 3, 3)]
    public void EachGunFiresAsItsScriptSays(int gun, int bullets, int slots)
    {
        Install();
        Play(0, gun);
        Run("tap -4 0", "wait 1");
        Assert.Equal(0, Bullets);
        Run("tap 5 0", "wait 1");
        Assert.Equal(bullets, Bullets);
        Assert.Equal(slots, DarkSlots);
        Assert.Equal(gun == 4, Stage.ReloadPopUp.transform.position.y < 6);
    }

    [Fact]
    public void TommyGunBurstsWhileHeldAndReloadRefillsSix()
    {
        Install();
        Play(0, 3);
        Run("down 5 0", "wait 1.2");
        Assert.InRange(Bullets, 6, 9);
        Run("up", "wait 1");
        var fired = Bullets;
        Run("wait 1");
        Assert.Equal(fired, Bullets);
        Run("down 5 0", "wait 3", "up", "wait 1");
        Assert.Equal(0, Stage.BulletCount);
        Assert.True(Stage.ReloadPopUp.transform.position.y < 6);
        Run("click Reload");
        Assert.Equal(6, Stage.BulletCount);
        Assert.Equal(0, DarkSlots);
        Run("down 5 0", "up", "down 5 0", "wait 1.1", "up", "wait 0.5");
        Assert.Equal(3, Stage.BulletCount);

        Install();
        // With target 3 priced at 0, gun 4 must leave every slot lit and six rounds after a shot,
        // unlike the six dark slots of the plain install.
        M.lTargetPrice[3] = 0;
        Play(0, 4);
        Run("tap 5 0", "wait 1");
        Assert.Equal(0, DarkSlots);
        Assert.Equal(6, Stage.BulletCount);
    }

    [Fact]
    public void HitsScoreByRingAndBlackCostsPoints()
    {
        Install();
        M.lTargetPrice[0] = M.lTargetPrice[1] = M.lTargetPrice[2] = 0;
        Play(0, 5);
        Run("tap 5 0", "wait 0.6");
        var outName = Enumerable.Range(0, 12).Select(i => Stage.Out.GetChild(i).name).First(n => n != "black");
        Run("hit Out/" + outName);
        // Scores per ring: outer +10 score and +1 nugget, middle +20 and +2, inner +30 and +3,
        // giving running totals 10/1, 30/3 and 60/6.
        Assert.Equal((10, 1), (Stage.lScore, Stage.NuggetNumber));
        Assert.Equal(("+10", "+1"), (Newest("ScoreText(Clone)"), Newest("NuggetText(Clone)")));
        Run("hit Mid/0");
        Assert.Equal((30, 3), (Stage.lScore, Stage.NuggetNumber));
        Assert.Equal(("+20", "+2"), (Newest("ScoreText(Clone)"), Newest("NuggetText(Clone)")));
        Run("hit In/0");
        Assert.Equal((60, 6), (Stage.lScore, Stage.NuggetNumber));
        Assert.Equal(("+30", "+3"), (Newest("ScoreText(Clone)"), Newest("NuggetText(Clone)")));
        Run("wait 2");
        Assert.Null(Stage.Out.FindChild(outName));
        Assert.Equal(0, Blacks(Stage.Mid));
        Run("tap 5 0", "wait 0.6", "hit SureShot");
        Assert.Equal(("+50", "+50"), (Newest("ScoreText(Clone)"), Newest("NuggetText(Clone)")));
        // RCPlane and Salute together must add 130, taking the 110 after SureShot's +50 up to 240.
        Run("hit RCPlane", "hit Salute");
        Assert.Equal(240, Stage.lScore);
        Assert.Equal(30, Nuggets);
        // Hitting a black balloon must lower the score to 180 and show -20, and a black balloon
        // must then appear in the middle ring.
        Run("hit Out/black");
        Assert.Equal(180, Stage.lScore);
        Assert.Equal("-20", Newest("ScoreText(Clone)"));
        Assert.Equal(1, Blacks(Stage.Mid));
        Run("wait 1", "tap 5 0", "wait 0.6", "hit Wall");
        Assert.Equal(0, Bullets);
        Assert.Equal(180, Stage.lScore);
        Assert.True(Get<Animator>("SureShot").GetBool("blast"));
    }

    [Fact]
    public void BazookaAlsoPopsBothNeighboursWrappingRound()
    {
        // Reinstalls until the outer ring has children named 11, 0 and 1, so the hit on 0 has both
        // neighbours across the wrap from 11 to 0; children are not always named by index, as the
        // black ones show.
        do { Install(); Play(0, 4); }
        while (new[] { "11", "0", "1" }.Any(n => Stage.Out.FindChild(n) == null));
        Run("tap 5 0", "hit Out/0");
        Assert.Equal(30, Stage.lScore);
        Assert.True(Stage.Out.FindChild("11").GetComponent<Animator>().GetBool("blast"));
        Assert.True(Stage.Out.FindChild("1").GetComponent<Animator>().GetBool("blast"));
        Assert.Equal(3, Enumerable.Range(0, 12).Count(i => Stage.Out.GetChild(i).GetComponent<Animator>().GetBool("blast")));
        Run("wait 1.6");
        Assert.Equal(9, Stage.Out.childCount);
        // A reload comes before each shot; running scores after the middle and inner hits must be
        // 70 and 120, and each ring loses the hit balloon and both neighbours.
        Run("click Reload", "tap 5 0", "hit Mid/5", "wait 1.6");
        Assert.Equal(70, Stage.lScore);
        Run("click Reload", "tap 5 0", "hit In/0", "wait 1.6");
        Assert.Equal(120, Stage.lScore);
        Assert.All(new[] { "4", "5", "6" }, n => Assert.Null(Stage.Mid.FindChild(n)));
        Assert.All(new[] { "11", "0", "1" }, n => Assert.Null(Stage.In.FindChild(n)));
        Assert.Equal((9, 9), (Stage.Mid.childCount, Stage.In.childCount));
    }

    [Fact]
    public void WinningLoggedOutAsksForLoginThenSendsTheScore()
    {
        Install();
        Play();
        // A middle hit (+20) and a Target hit (+100) must make 120, which both wins and becomes
        // the level's best.
        Run("tap 0 0", "hit Mid/0", "wait 1", "tap 0 0", "hit Target");
        Assert.Equal(120, Stage.lScore);
        Assert.True(M.IsGameOver);
        Assert.Equal(14, Nuggets);
        Assert.Equal(120, M.lHighScore[0]);
        Assert.Equal(1, M.lStageCompleted);
        Assert.True(OnScreen("loginpop"));
        Assert.False(OnScreen("winpop"));
        Run("click PopLogin");
        Assert.True(OnScreen("LoginPanel"));
        Run("type GameUsername alice", "type GamePassword alice-pass", "click GameLoginSubmit");
        Assert.False(OnScreen("LoginPanel"));
        Assert.True(OnScreen("winpop"));
        var sent = new HttpClient().GetStringAsync(System.Environment.GetEnvironmentVariable("GAME_API_URL") + "/api/v1/gettopscoresbyuser/c-1001").Result;
        Assert.Contains("{\"score\":120,\"level\":1}", sent);
        Run("click Retry");
        Assert.Equal("Level\n1", Text("Level"));
        Assert.Equal("Best\n120", Text("Best"));
        Run("tap 0 0", "hit Target");
        Assert.Equal(1, M.lStageCompleted);
        Assert.Equal(120, M.lHighScore[0]);
        Run("click Next");
        Assert.Equal("Level\n2", Text("Level"));
        Run("tap 0 0", "hit Target", "click Back");
        Assert.Equal("CharacterSelection", Scene);
        Assert.Equal(2, M.lStageCompleted);
    }

    [Fact]
    public void SettingsPauseTheClockAndTimeRunsOut()
    {
        Install();
        Play();
        Run("click SettingsOpen");
        Assert.True(OnScreen("SettingScreen"));
        var time = Stage.gameTime;
        Run("wait 3");
        Assert.Equal(time, Stage.gameTime);
        Run("click SettingsClose", "wait 2");
        Assert.False(OnScreen("SettingScreen"));
        Assert.True(Stage.gameTime < time);
        Run("wait " + (Stage.gameTime + 1));
        Assert.Equal(0, Stage.gameTime);
        Assert.True(M.IsGameOver);
        Assert.True(Stage.anim.GetBool("fail") && Stage.anim.GetBool("end"));
        Assert.True(OnScreen("TimeUp"));
        Assert.Equal(M.TimeOut, M.aud.clip);
    }

    static void ToZombieStage()
    {
        Install();
        LogIn();
        M.lTargetPrice[3] = 0;
        Play(9, 5);
        // Winning level index 9 and clicking Next must show complete; Continue then removes the
        // Rings and hides it, which is where the zombie tests begin.
        Run("tap 0 0", "hit Target", "click Next");
        Assert.True(OnScreen("complete"));
        Run("click Continue");
        Assert.Null(GameObject.Find("Rings"));
        Assert.False(OnScreen("complete"));
    }

    [Fact]
    public void KillingEveryZombieWinsTheFinalStage()
    {
        ToZombieStage();
        int nuggets = Nuggets;
        // Fires and hits up to three zombies whenever one has an enabled collider, otherwise
        // waits; 500 rounds at most, so a stage that never clears fails on the asserts instead of
        // hanging.
        for (int i = 0; i < 500 && !(Stage.zombieSpawned && Stage.zombieCount == 0); i++)
            if (Engine.SceneObjects().Any(g => g.tag == "zombie" && g.GetComponent<BoxCollider2D>().enabled))
                Run("tap 5 0", "wait 0.6", "hit zombie(Clone)", "hit zombie(Clone)", "hit zombie(Clone)");
            else
                Run("wait 0.5");
        // 100 + 99 × 100 = 10000, the figure the completion text must begin with.
        Assert.Equal(100 + 99 * 100, Stage.lScore);
        Assert.True(OnScreen("complete"));
        Assert.StartsWith("You Scored 10000", Text("CompleteText"));
        Assert.True(Stage.anim.GetBool("win"));
        Assert.InRange(Nuggets - nuggets, 1000, 1000 + 3700);
    }

    [Fact]
    public void AZombieReachingThePlayerLoses()
    {
        ToZombieStage();
        Run("wait 1", "touch zombie(Clone) StageManager");
        Assert.True(M.IsGameOver);
        Assert.True(Stage.anim.GetBool("zombie"));
        Assert.True(OnScreen("lose"));
    }
}
