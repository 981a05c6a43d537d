// The host: does the engine's part. Builds the scenes and prefabs in code, runs frames and turns
// typed lines into taps, keys and waits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static partial class Game
{
    /// <summary>
    /// Set on the first Boot so the scene and prefab builders are registered once, while every
    /// later Boot still reloads the menu and runs a frame.
    /// </summary>
    static bool registered;

    public static void Boot()
    {
        if (!registered)
        {
            registered = true;
            RegisterScenes();
            RegisterPrefabs();
        }
        SceneManager.LoadScene("MenuScene");
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        // Converts seconds to whole engine frames by rounding seconds / Engine.Step. Zero or
        // negative time runs no frame, and a quit request stops the loop early.
        for (int i = (int)Math.Round(seconds / Engine.Step); i > 0 && !Application.quitRequested; i--) Engine.Frame();
    }

    public static void Command(string line)
    {
        // Cuts everything after '#', then splits once on spaces: "tap More Games # start" gives
        // cmd "tap" and arg "More Games". Blank or comment-only lines return here.
        string[] w = line.Split('#')[0].Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string cmd = w[0].ToLowerInvariant(), arg = w.Length > 1 ? w[1].Trim() : "";
        float s;
        // A wait whose number does not parse matches no branch and is reported as an unknown line.
        if (cmd == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) Wait(s);
        else if (cmd == "show") Show();
        else if (cmd == "key" || cmd == "hold" || cmd == "let")
        {
            // hold and let leave the key down or up across frames. key presses, runs a frame,
            // releases and runs another, so each state lasts exactly one frame.
            if (!Key(arg, cmd != "let")) { Console.WriteLine("? unknown key " + arg); return; }
            if (cmd != "key") return;
            Engine.Frame();
            Key(arg, false);
            Engine.Frame();
        }
        else if (cmd == "tap" || cmd == "press" || cmd == "release")
        {
            GameObject go = Find(arg);
            if (go == null) { Console.WriteLine("? unknown button " + arg); return; }
            // tap is a press, 0.1 s of frames, then a release; press and release send only their
            // own half.
            if (cmd != "release") Press(go, true);
            if (cmd == "tap") Wait(0.1f);
            if (cmd != "press") Press(go, false);
        }
        else Console.WriteLine("? unknown line: " + line);
    }

    static bool Key(string name, bool held)
    {
        string k = name.ToLowerInvariant();
        float v = held ? 1 : 0;
        KeyCode code;
        // Releasing either direction zeroes the shared axis, so "let right" also ends a held left.
        // Other names are parsed as a KeyCode, ignoring case, and anything else returns false.
        if (k == "left" || k == "right") Input.SetAxis("Horizontal", k == "left" ? -v : v);
        else if (k == "up" || k == "down") Input.SetAxis("Vertical", k == "down" ? -v : v);
        else if (k == "jump") Input.SetButton("Jump", held);
        else if (Enum.TryParse(name, true, out code)) Input.SetKey(code, held);
        else return false;
        return true;
    }

    static void Press(GameObject go, bool down)
    {
        var e = go.GetComponent<ETCButton>();
        var b = go.GetComponent<tk2dButton>();
        // An object with both button components gets both calls. The OnClick message goes only to
        // objects with neither, and only on the down half, so a tap clicks once.
        if (e != null) (down ? e.onDown : e.onUp).Invoke();
        if (b != null) { if (down) b.Press(); else b.Release(); }
        if (e == null && b == null && down) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    static bool Eq(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

    static bool Clickable(GameObject go)
    {
        // Besides the two button kinds, any MonoBehaviour that declares OnClick, public or not,
        // counts. This is how Btn objects holding a Clicker are found.
        return go.GetComponent<tk2dButton>() != null || go.GetComponent<ETCButton>() != null
            || go.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
    }

    // By object name (also "Btn" + name), else by the text a label shows (its nearest clickable parent).
    static GameObject Find(string name)
    {
        var all = Object.FindObjectsOfType<GameObject>();
        // Names compare ignoring case, and an exact name wins over the "Btn" form, so "tap left"
        // reaches BtnLeft only when nothing is named left. A label with no clickable ancestor is
        // passed over.
        var go = all.FirstOrDefault(g => Eq(g.name, name)) ?? all.FirstOrDefault(g => Eq(g.name, "Btn" + name));
        if (go != null) return go;
        foreach (var g in all)
        {
            var l = g.GetComponent<UILabel>();
            var m = g.GetComponent<TextMeshPro>();
            if (l != null && Eq(l.text, name) || m != null && Eq(m.text, name))
                for (var t = g.transform; t != null; t = t.parent)
                    if (Clickable(t.gameObject)) return t.gameObject;
        }
        return null;
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var g in Object.FindObjectsOfType<GameObject>())
        {
            var l = g.GetComponent<UILabel>();
            var m = g.GetComponent<TextMeshPro>();
            var u = g.GetComponent<UISprite>();
            var k = g.GetComponent<tk2dSprite>();
            // A UILabel's text is preferred over TextMeshPro, and a UISprite's name over tk2d.
            // Empty values print nothing.
            string text = l != null ? l.text : m != null ? m.text : null;
            string sprite = u != null ? u.spriteName : k != null ? k.spriteName : null;
            if (!string.IsNullOrEmpty(text)) Console.WriteLine("  text " + g.name + ": " + text);
            if (!string.IsNullOrEmpty(sprite)) Console.WriteLine("  sprite " + g.name + ": " + sprite);
        }
        var p = ControllerManager.player;
        if (p == null) return;
        Vector3 pos = p.transform.position;
        // Facing comes from the sign of the x scale, with negative meaning Left.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  hero at ({0:0.00}, {1:0.00}) body {2} facing {3} {4}", pos.x, pos.y,
            p.GetPlayerController2D.GetMarioBody, p.transform.localScale.x < 0 ? "Left" : "Right", p.GetComponent<PlatformerMotor2D>().motorState) + (p.IsDeath ? " dead" : ""));
    }
}

public static class Program
{
    public static void Main()
    {
        Game.Boot();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Game.Command(line);
        Application.Quit();
    }
}

// An NGUI button: the engine's OnClick message runs what the scene bound to it.
public class Clicker : MonoBehaviour
{
    /// <summary>
    /// Bound by Btn in the scene builders. The OnClick method below is also what lets Clickable
    /// find this object.
    /// </summary>
    public Action onClick;

    void OnClick() { onClick(); }
}
