// The host: does the engine's part. It loads scene 0 (built by Scenes.cs), then reads a player's
// commands from standard input, one a line, and runs frames for them. README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        // Invariant culture makes float.Parse read "0.5" and the F2 output print a dot on any
        // machine. The tests' expected lines, such as "pos=(0.09, ...", depend on that dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.BuildScene = Scenes.Build;
        Engine.Load(0);
        // Reading stops at the end of input, or once Application.Quit has set Engine.quit.
        // Commands after a quitting one are never run.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            // Text after '#' is dropped, and repeated spaces give no empty words. A missing
            // argument (IndexOutOfRange) or a bad number or key name is reported, and the next
            // line is read.
            try { Run(line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("bad command: " + line); }
        }
    }

    static void Run(string[] w)
    {
        if (w.Length == 0) return;
        GameObject go = null;
        // Only these four commands take an object name in w[1]. The name is looked up before the
        // switch, so an unknown name ends the command with a message.
        if (new[] { "tap", "press", "call", "show" }.Contains(w[0]))
        {
            // show sees hidden objects too; a player reaches only the active ones.
            go = w[0] == "show" ? Engine.objects.FirstOrDefault(o => o.name == w[1]) : GameObject.Find(w[1]);
            if (!go) { Console.WriteLine("no object " + w[1]); return; }
        }
        switch (w[0])
        {
            case "load": Engine.Load(int.Parse(w[1])); break;
            // The frame between press and release lets Update, OnMouseDrag and coroutines run once
            // while the object is held.
            case "tap": Engine.Press(go); Engine.Frame(); Engine.Release(); break;
            case "press": Engine.Press(go); break;
            case "move": Engine.Move(float.Parse(w[1]), float.Parse(w[2])); break;
            case "release": Engine.Release(); break;
            // An optional fourth word is parsed as an int and passed as the method's argument; a
            // method without parameters is called with none.
            case "call": go.SendMessage(w[2], w.Length > 3 ? int.Parse(w[3]) : null); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(w[1])); break;
            // Seconds become 60 frames each, rounded: "wait 0.1" runs 6 frames and "wait 2.5" runs
            // 150. The loop stops early if a frame quits.
            case "wait": for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0 && !Engine.quit; i--) Engine.Frame(); break;
            case "show": Show(go); break;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
    }

    /// <summary>
    /// Rounding a small negative such as -0.001 gives -0. Adding 0.0 turns it into +0, so it prints
    /// "0.00" rather than "-0.00".
    /// </summary>
    static string F(double v) => (Math.Round(v, 2) + 0.0).ToString("F2");
    static string V(Vector3 v) => $"({F(v.x)}, {F(v.y)}, {F(v.z)})";

    static void Show(GameObject g)
    {
        var t = g.transform;
        var s = $"{g.name} pos={V(t.position)} rot={F(t.eulerAngles.z)} scale={V(t.localScale)} active={g.activeInHierarchy} components={string.Join(",", g.components.Select(c => c.GetType().Name))}";
        var sr = g.GetComponent<SpriteRenderer>();
        var image = g.GetComponent<Image>();
        var tk = g.GetComponent<tk2dSprite>();
        // The sprite name comes from the first of SpriteRenderer, Image or tk2dSprite that is
        // present; a renderer without a sprite adds nothing.
        var sprite = sr ? sr.sprite?.name : image ? image.sprite?.name : tk ? tk.spriteName : null;
        if (sprite != null) s += " sprite=" + sprite;
        if (sr || tk) s += " alpha=" + F(sr ? sr.color.a : tk.color.a);
        var renderer = g.GetComponent<Renderer>();
        // GetComponent matches by "is", so a SpriteRenderer counts as a Renderer here too.
        if (renderer) s += " order=" + renderer.sortingOrder;
        if (image) s += " fill=" + F(image.fillAmount);
        var clip = g.GetComponent<tk2dSpriteAnimator>()?.playing;
        if (clip != null) s += " clip=" + clip;
        if (t.childCount > 0) s += " children=" + string.Join(",", t.children.Select(c => c.name));
        Console.WriteLine(s);
    }
}
