/*
 * Runs the game without a screen, from standard input. The constructor resets the engine with a
 * PlayerPrefs file and registers both scene builders. It then loads GM_se and steps frames until
 * GameManager_st reports Soccer_se, or until ten game seconds pass. Main feeds each input line to
 * Run, which turns its first word into engine input, a frame step or a direct call on a game
 * script. An exception becomes an "error:" line and the loop reads on. State and Shown only read
 * the live scene and print it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host that plays Unity's part: loads GM_se, runs frames of 1/60 s, and turns commands into
/// button clicks, touches, keys, focus changes and triggers. `state` prints what the screen shows.
/// </summary>
public class Player
{
    /// <summary>
    /// Looked up anew on each access, so it follows whatever ball is live; it is null while no
    /// active object carries Ball_st.
    /// </summary>
    public Ball_st Ball => Object.FindObjectOfType<Ball_st>();

    /// <summary>Starts the game and runs the loading screen until Soccer_se is active.</summary>
    public Player(string prefsPath)
    {
        Engine.Reset(prefsPath);
        Engine.AddScene("GM_se", Scenes.GM_se);
        Engine.AddScene("Soccer_se", Scenes.Soccer_se);
        Engine.LoadScene("GM_se");
        while (GameManager_st.Inst.CurrentScene != "Soccer_se" && Time.time < 10) Engine.Frame();
        Console.WriteLine($"Soccer_se active after {Time.time:F2} s");
    }

    public static void Main(string[] args)
    {
        var player = new Player(args.Length > 0 ? args[0] : "PlayerPrefs.json");
        string line;
        // QuitRequested is checked before each read, so a command that asks to quit stops the loop
        // before the next line; end of input gives null.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { player.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public void Wait(float seconds)
    {
        // Seconds round to whole frames: 0.5 gives 30 frames, 0.01 gives one (0.6 rounds up), and
        // 0.008 gives none.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    public void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "click":
                var ball = Ball;
                // ClickButton goes to the tutorial script, which is found only while it is active;
                // any other word names a public method of the ball's script. Further words become
                // int arguments, so "click X 2" calls X(2), and a wrong count or a non-number
                // throws for Main to print.
                MonoBehaviour target = w[1] == "ClickButton" ? Object.FindObjectOfType<tutorial>() : ball;
                var method = target?.GetType().GetMethod(w[1]);
                if (method == null) { Console.WriteLine("no such button on screen: " + w[1]); break; }
                method.Invoke(target, w.Skip(2).Select(a => (object)int.Parse(a)).ToArray());
                break;
            case "touch":
                // One frame follows so scripts see the touch; Frame then keeps the finger but
                // zeroes its movement, so a touch held over later frames reports no delta.
                Engine.Touch(Number(w[1]), Number(w[2]));
                Engine.Frame();
                break;
            case "release":
                Engine.Release();
                Engine.Frame();
                break;
            case "wait":
                Wait(Number(w[1]));
                break;
            case "key":
                // The name must match a KeyCode member exactly; the key lasts one frame, because
                // Frame clears it at its end.
                Engine.Key(Enum.Parse<KeyCode>(w[1]));
                Engine.Frame();
                break;
            case "focus":
                // Focus and trigger send their messages at once and step no frame; any word but
                // "on" means focus lost.
                Engine.Focus(w[1] == "on");
                break;
            case "trigger":
                // "wall" picks the object that carries ManWell; every other word is taken as a
                // tag, such as Goal_tag.
                var other = w[1] == "wall" ? Object.FindObjectOfType<ManWell>()?.gameObject : GameObject.FindWithTag(w[1]);
                if (other == null) { Console.WriteLine("nothing to enter: " + w[1]); break; }
                Engine.Trigger(Ball.GetComponent<Collider>(), other.GetComponent<Collider>());
                break;
            case "state":
                Console.Write(State());
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    public string State()
    {
        var gm = GameManager_st.Inst;
        var b = Ball;
        var rb = b.GetComponent<Rigidbody>();
        var cam = Camera.main;
        var kicker = b.JulyKickControl;
        var wall = Object.FindObjectOfType<ManWell>();
        var arrow = b.KickDirArrow;
        // Prefabs are out of the live list, so the scene line names only environments that have an
        // Instantiate copy ending in "(Clone)". The cloth path is Kicker, KickerBody, then its
        // second child Shirt, as Scenes builds it.
        var lines = new List<string>
        {
            $"GameStatus {gm.GameStatus}, Level {gm.Level}, Gold {gm.Gold}, TouchState {b.TouchState}, KickNow {b.KickNow}",
            $"Setting {JsonUtility.ToJson(gm.Setting)}",
            $"ball: position {b.transform.position}, on screen {(Vector2)cam.WorldToScreenPoint(b.transform.position)}, velocity {rb.velocity}, angularVelocity {rb.angularVelocity}, drag {rb.drag}",
            $"camera: position {cam.transform.position}, fieldOfView {cam.fieldOfView}, clearFlags {cam.clearFlags}, ambient {RenderSettings.ambientLight}",
            "scene: " + string.Join(" ", new[] { "StandardScene", "IceScene", "DarkScene" }.Where(n => GameObject.Find(n + "(Clone)") != null)),
            "UI: " + string.Join(", ", Shown(b.UI)),
            arrow.gameObject.activeSelf ? $"arrow: length {arrow.localScale.z:F2}, colour {b.ArrowColor.GetColor("_EmissionColor")}" : "arrow: hidden",
            $"lock markers: large {b.LockLarge.gameObject.activeSelf}, small {b.LockSmall.gameObject.activeSelf}",
            wall == null ? "wall: none" : $"wall: x {wall.transform.position.x:F2}, men kinematic " +
                string.Join(" ", Enumerable.Range(0, 3).Select(i => wall.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic)),
            $"kicker: GoKick {kicker.GetBool("GoKick")}, Reset {kicker.GetBool("Reset")}",
            $"display model angle {b.RotateShow.eulerAngles.y:F1}",
            $"equipped: ball {b.GetComponent<MeshRenderer>().material}, cloth {kicker.transform.GetChild(0).GetChild(1).GetComponent<SkinnedMeshRenderer>().material}",
        };
        return string.Join("\n", lines) + "\n";
    }

    /// <summary>Active children: name, text or sprite, then their own active children in brackets.</summary>
    static IEnumerable<string> Shown(Transform parent)
    {
        // Only activeSelf is checked, since the recursion enters active children only. For
        // example, a shown GoldPanel whose GoldText reads 120 prints as GoldPanel [GoldText
        // "120"]; an Image with zero alpha adds "clear".
        for (int i = 0; i < parent.childCount; i++)
        {
            var go = parent.GetChild(i).gameObject;
            if (!go.activeSelf) continue;
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            var inner = Shown(go.transform).ToList();
            yield return go.name + (text != null ? $" \"{text.text}\"" : "") + (image?.sprite != null ? " " + image.sprite.name : "")
                + (image != null && image.color.a == 0 ? " clear" : "")
                + (inner.Count > 0 ? " [" + string.Join(", ", inner) + "]" : "");
        }
    }
}
