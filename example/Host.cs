// The engine's host part: registers the scenes, loads Splash, and turns typed commands into input, contacts and frames.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Commands that reach the end of Run's switch get five more frames to take effect before Run
    /// returns. Failed lookups, unknown commands, wait, show and quit return early without them.
    /// </summary>
    const int FramesAfterCommand = 5;

    static void Main()
    {
        Start();
        string line;
        // The loop ends when a command sets Engine.quit or when input runs out and ReadLine
        // returns null.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    public static void Start()
    {
        Engine.Reset();
        // Start is public and can run more than once, so handlers attached to these two store
        // events by an earlier run are dropped here rather than left to pile up.
        StoreEvents.OnSoomlaStoreInitialized = null;
        StoreEvents.OnCurrencyBalanceChanged = null;
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame();
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse as one and a half on any machine locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Runs one command and the frames after it; returns what it has to print.
    public static string Run(string line)
    {
        // The split makes at most three pieces: command, argument, and the rest with its inner
        // spaces kept. For example, "type Name hello world" gives the text "hello world", and
        // extra spaces between words are dropped as empty entries.
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                var clicked = GameObject.Find(arg);
                // A button that is not interactable is found but silently left unclicked, with no
                // "no button" message. A Toggle is flipped instead of clicked.
                if (clicked?.GetComponent<Button>() is Button b) { if (b.interactable) b.onClick.Invoke(); }
                else if (clicked?.GetComponent<Toggle>() is Toggle t) t.isOn = !t.isOn;
                else return "no button " + arg + "\n";
                break;
            case "type":
                if (GameObject.Find(arg)?.GetComponent<InputField>() is InputField field) field.text = words.Length > 2 ? words[2] : "";
                else return "no input field " + arg + "\n";
                break;
            case "set":
                if (GameObject.Find(arg)?.GetComponent<Slider>() is Slider slider) { slider.value = Number(words[2]); slider.onValueChanged.Invoke(); }
                else return "no slider " + arg + "\n";
                break;
            case "tap":
            case "down":
                // words[2] is the whole tail after the x value, so only its first word is the y
                // value. For example, "tap 3 4 extra" presses at (3, 4).
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2].Split(' ')[0]), 0);
                // The press is held for one frame so scripts see it. "tap" then releases in a
                // second frame, while "down" leaves the button held until an "up" command.
                Input.mouseDown = Input.mouseHeld = true;
                Engine.Frame();
                if (words[0] == "tap") Release();
                break;
            case "up":
                Release();
                break;
            case "hit":
                // Of several objects named NAME, the first one whose collider can still be touched.
                var target = GameObject.FindAll(arg).OrderBy(g => g.GetComponent<Collider2D>()?.enabled == true ? 0 : 1).FirstOrDefault();
                if (target == null) return "no object " + arg + "\n";
                // The active bullets are copied into a list before any contact runs, so contacts
                // that change the scene's objects don't disturb the loop.
                foreach (var bullet in Engine.SceneObjects().Where(g => g.tag == "Bullet" && g.activeInHierarchy).ToList())
                    Engine.Contact(bullet, target);
                break;
            case "touch":
                var a = GameObject.Find(arg);
                var other = words.Length > 2 ? GameObject.Find(words[2]) : null;
                if (a == null || other == null) return "no such objects\n";
                Engine.Contact(a, other);
                break;
            case "key":
                Input.keyDown = arg;
                break;
            case "wait":
                // Seconds become a frame count. If deltaTime were 0.02, "wait 1" would run 50
                // frames. The loop stops early on quit and skips the five extra frames.
                for (int i = (int)Math.Round(Number(arg) / Time.deltaTime); i > 0 && !Engine.quit; i--) Engine.Frame();
                return "";
            case "show":
                return Show();
            case "quit":
                Engine.quit = true;
                return "";
            default:
                return "unknown command " + words[0] + "\n";
        }
        for (int i = 0; i < FramesAfterCommand && !Engine.quit; i++) Engine.Frame();
        return "";
    }

    static void Release()
    {
        // mouseHeld is cleared and mouseUp raised together, then one frame runs so scripts see the
        // release.
        Input.mouseHeld = false;
        Input.mouseUp = true;
        Engine.Frame();
    }

    // The scene's name, then each active object with its text, sprite, position and whether it is on screen.
    static string Show()
    {
        var sb = new StringBuilder("scene " + Engine.SceneName + "\n");
        foreach (var g in Engine.SceneObjects().Where(g => g.activeInHierarchy))
        {
            var p = g.transform.position;
            sb.Append(g.Path());
            // Newlines in a text are escaped so each object stays on one output line.
            if (g.GetComponent<Text>() is Text t && t.enabled) sb.Append(" \"" + t.text.Replace("\n", "\\n") + "\"");
            if (g.GetComponent<InputField>() is InputField f) sb.Append(" [" + f.text + "]");
            var sprite = g.GetComponent<Image>()?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite != null) sb.Append(" sprite=" + sprite.name);
            // An object counts as on screen when |x| ≤ 10 and |y| ≤ 6. Popups parked at x = 5000
            // print "off".
            sb.Append(" " + p + (Math.Abs(p.x) <= 10 && Math.Abs(p.y) <= 6 ? " on" : " off") + "\n");
        }
        return sb.ToString();
    }
}
