// The host that does the engine's part: it loads the levels (Levels.cs), runs the frames and
// feeds the input that the commands type. Program.cs reads the commands from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Game
{
    /// <summary>
    /// Receives every command's result; the constructor also makes it Engine.Log, so script
    /// exceptions appear in the same stream in the order they happen.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Set once "quit" has been written, so it is written only once.
    /// </summary>
    bool quitPrinted;

    public Game(TextWriter output)
    {
        this.output = output;
        Engine.Log = output;
        // Engine.Start loads MainMenu at once through this builder, so "level MainMenu" is printed
        // while the Game is constructed. Every later load prints its own "level" line, whether it
        // comes from the load command or from a script's Application.LoadLevel at frame end.
        Engine.Start(level =>
        {
            Levels.Build(level);
            output.WriteLine("level " + level);
        }, "MainMenu");
    }

    public bool Quit => Engine.QuitRequested;

    void Frames(int count)
    {
        // Stops as soon as a frame requests quit: "frames 100" with quit asked in the third frame
        // runs three frames.
        for (int i = 0; i < count && !Quit; i++) Engine.Frame();
        if (Quit && !quitPrinted)
        {
            quitPrinted = true;
            output.WriteLine("quit");
        }
    }

    /// <summary>
    /// Enum.TryParse also accepts numeric strings such as "7", so those are rejected and only "1"
    /// to "4" are let back in; &amp;&amp; binds before ||. Parsing is case-sensitive: "Space" is a
    /// key, "space" is not.
    /// </summary>
    static bool IsKey(string key) =>
        Enum.TryParse<KeyCode>(key, out _) && !int.TryParse(key, out _) || key is "1" or "2" or "3" or "4" or "mouse0" or "mouse1";

    // Runs one command line.
    public void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith('#')) return;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            // A guard that fails matches no later label and ends in default, so "frames x" or a
            // bare "press" prints "unknown command".
            case "frames" when int.TryParse(arg, out int count):
                Frames(count);
                break;
            case "press" when arg != null && IsKey(arg):
            case "click":
            case "rclick":
                // click and rclick ignore any argument and stand for mouse0 and mouse1.
                var key = words[0] == "click" ? "mouse0" : words[0] == "rclick" ? "mouse1" : arg;
                // The key is held for one frame and released for the next, so scripts see
                // GetKeyDown in the first and GetKeyUp in the second; each press costs two frames.
                Input.Held.Add(key);
                Frames(1);
                Input.Held.Remove(key);
                Frames(1);
                break;
            case "hold" when arg != null && IsKey(arg):
                Input.Held.Add(arg);
                break;
            case "release" when arg != null && IsKey(arg):
                Input.Held.Remove(arg);
                break;
            // The value stays until another axis command changes it; the invariant culture means
            // 0.5 parses and 0,5 does not.
            case "axis" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                Input.Axes[arg] = value;
                break;
            case "mouse" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
                                               && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy):
                Input.Axes["Mouse X"] = dx;
                Input.Axes["Mouse Y"] = dy;
                // Each unit moves the pointer 10 pixels, with no clamp to the screen: "mouse 2 -1"
                // adds (20, -10, 0).
                Input.mousePosition += new Vector3(dx * 10, dy * 10, 0);
                Frames(1);
                // The deltas last exactly one frame; removing them also clears any value an axis
                // command gave these two axes.
                Input.Axes.Remove("Mouse X");
                Input.Axes.Remove("Mouse Y");
                break;
            case "point":
                // With no name the pointer is cleared; the engine sends mouse messages only while
                // the pointed object is active with an enabled GUITexture.
                Engine.Pointed = arg == null ? null : GameObject.Find(arg);
                if (arg != null && Engine.Pointed == null) output.WriteLine("no object " + arg);
                break;
            // Only the four names in Levels.Names load, and at once rather than at frame end; load
            // with no name is unknown.
            case "load" when Levels.Names.Contains(arg):
                Engine.Load(arg);
                break;
            case "show" when arg == null:
                Show();
                break;
            case "show":
                Show(arg);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Lists the level, the cursor state and, for each active object, its enabled text and texture
    /// and any sound that is playing.
    /// </summary>
    void Show()
    {
        output.WriteLine("level " + Application.loadedLevelName);
        output.WriteLine($"cursor locked {Screen.lockCursor} shown {Screen.showCursor}");
        foreach (var go in Engine.All.Where(o => o.activeInHierarchy))
        {
            if (go.guiText is GUIText text && text.enabled) output.WriteLine($"text {go.name}: {text.text}");
            if (go.guiTexture is GUITexture texture && texture.enabled)
                output.WriteLine($"texture {go.name}: {(texture.texture ? texture.texture.name : "none")} alpha {Format(texture.color.a)}");
            if (go.audio is AudioSource source && source.isPlaying) output.WriteLine($"sound {go.name}: {source.clip.name}");
        }
    }

    void Show(string name)
    {
        // An active object of that name wins; otherwise an inactive one, such as a disabled
        // prefab, is shown.
        var go = Engine.All.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.All.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            output.WriteLine("no object " + name);
            return;
        }
        output.WriteLine($"{go.name} position {go.transform.position} rotation {go.transform.rotation.eulerAngles} active {go.activeInHierarchy}");
        if (go.animation is Animation animation)
            output.WriteLine("  animation " + string.Join(", ", animation.Where(s => s.enabled).Select(s => s.name + " " + Format(s.time))));
        if (go.audio is AudioSource source) output.WriteLine($"  audio {Format(source.clip)} playing {source.isPlaying}");
        if (go.collider is Collider collider) output.WriteLine($"  collider enabled {collider.enabled}");
        if (go.guiTexture is GUITexture texture)
            output.WriteLine($"  guiTexture enabled {texture.enabled} texture {Format(texture.texture)} inset ({Format(texture.pixelInset.x)}, {Format(texture.pixelInset.y)}, {Format(texture.pixelInset.width)}, {Format(texture.pixelInset.height)}) color ({Format(texture.color.r)}, {Format(texture.color.g)}, {Format(texture.color.b)}, {Format(texture.color.a)}) scale {go.transform.localScale}");
        if (go.guiText is GUIText text) output.WriteLine($"  guiText enabled {text.enabled} text {text.text}");
        if (go.light is Light light) output.WriteLine($"  light enabled {light.enabled}");
        if (go.renderer is Renderer renderer) output.WriteLine($"  renderer enabled {renderer.enabled} red {Format(renderer.material.color.r)}");
        if (go.camera is Camera camera) output.WriteLine($"  camera enabled {camera.enabled} fieldOfView {Format(camera.fieldOfView)}");
        // Public fields of each script are printed, static ones too, so a static field is repeated
        // for every script of that type on the object.
        foreach (var script in go.GetComponents(typeof(MonoBehaviour)))
        {
            var type = script.GetType();
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                output.WriteLine($"  {type.Name}.{field.Name} = {Format(field.GetValue(script))}");
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                output.WriteLine($"  {type.Name}.{field.Name} = {Format(field.GetValue(null))}");
        }
    }

    /// <summary>
    /// Case order matters. A destroyed engine object tests false and prints null, and string must
    /// come before IEnumerable or it would print as a list of characters. Floats keep up to three
    /// decimals: 2.5 gives 2.5, and 0.12345 gives 0.123. Classes from the scripts' assembly print
    /// their public fields in braces, each formatted again by this method.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        string s => s,
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        _ when value.GetType().Assembly == typeof(ItemSelect).Assembly && value.GetType().IsClass =>
            "{" + string.Join(", ", value.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(value)))) + "}",
        _ => value.ToString(),
    };
}
