using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game through the start's scenes: one server stand-in on a free port, a fresh data folder per test.
public static class Game
{
    public static string DataDir;
    public static StringWriter Out;

    static Game()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server.Start(port);
        Environment.SetEnvironmentVariable("GAME_API_URL", "http://127.0.0.1:" + port);
    }

    // A new install: empty data folder, then the program starts and the main menu opens.
    public static void Install()
    {
        DataDir = Directory.CreateTempSubdirectory("game-test").FullName;
        Restart();
    }

    // The program starts again on the same data folder.
    public static void Restart()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Out = new StringWriter();
        Console.SetOut(Out);
        Host.Start();
        Run("wait 1.1");
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Assert.Equal("", Host.Run(line));
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    public static Manager M => Get<Manager>("m");
    public static string Scene => Engine.SceneName;
    public static bool OnScreen(string name) => Math.Abs(GameObject.Find(name).transform.position.x) < 10;
    public static int Nuggets => Soomla.Store.StoreInventory.GetItemBalance("Nuggets");

    // From the main menu into a level with a gun, through the hub and the loading bar.
    public static void Play(int level = 0, int gun = 0)
    {
        M.lCurrentLevel = level;
        M.lCurrentCharacter = gun;
        Run("click Play", "click Level", "click Play", "wait 4.2");
        Assert.Equal("Gameplay", Scene);
    }

    public static StageManager Stage => Get<StageManager>("StageManager");
    public static int Bullets => Engine.SceneObjects().Count(g => g.tag == "Bullet");

    public static void LogIn(string user = "alice", string password = "alice-pass")
    {
        Run("click Login", "type Username " + user, "type Password " + password, "click Submit");
    }
}
