// Does the Unity player's part: loads the start menu, steps frames, feeds the mouse and the buttons from typed
// commands and prints what the screen would show. Commands are listed in README.md.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Each stepped frame advances the clock by this much, so "wait 1" runs Math.Round(1 / 0.02) =
    /// 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    readonly TextWriter output;

    /// <summary>
    /// The static flags outlive an earlier Player, so they are reset here. Builders are registered
    /// by build index before Load(0), and one Step runs each script's Start before the first
    /// status.
    /// </summary>
    public Player(TextWriter output)
    {
        this.output = output;
        Application.quitting = false;
        Input.mousePosition = default;
        Screen.SetResolution(1920, 1080, true);
        output.WriteLine("desktop 1920x1080");
        Engine.sceneBuilders = new Action[] { Scenes.StartMenu, Scenes.Game };
        Engine.Load(0);
        Engine.Step(FrameTime);
        Status();
    }

    static void Main()
    {
        PlayerPrefs.Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "fishing-shooter", "PlayerPrefs.txt"));
        var player = new Player(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && player.Run(line)) { }
    }

    /// <summary>Runs one command; false once the player ends.</summary>
    public bool Run(string line)
    {
        // Runs of spaces collapse, so a blank line gives no words and the null case returns
        // without stepping or printing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A non-number throws FormatException and a missing argument throws
            // IndexOutOfRangeException. Both end as "bad command" below, and no other exception is
            // caught.
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            switch (words.FirstOrDefault())
            {
                case null:
                    return true;
                case "quit":
                    return false;
                case "press":
                    // Takes the first active object of that name that has a Button, so a button
                    // under a hidden parent, such as the shop panel, cannot be pressed.
                    var button = Engine.objects.Where(g => g.name == words[1] && g.activeInHierarchy)
                        .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
                    if (button == null)
                    {
                        output.WriteLine("no button " + words[1]);
                        return true;
                    }
                    // Both flags last for the single Step below, which clears them. pressOnUI
                    // makes IsPointerOverGameObject true, so scripts can tell this press from a
                    // click on the field.
                    Input.mouseButtonDown = EventSystem.pressOnUI = true;
                    button.onClick?.Invoke();
                    Engine.Step(FrameTime);
                    break;
                case "move":
                case "click":
                    // The position is kept after the command, since Step never clears it. A click
                    // spends one frame at the new position before the frame with the button down,
                    // so "click 960 540" takes 0.04 s.
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                    Engine.Step(FrameTime);
                    if (words[0] == "move") break;
                    Input.mouseButtonDown = true;
                    Engine.Step(FrameTime);
                    break;
                case "wheel":
                    Input.scrollWheel = Math.Sign(Number(1)) * 0.1f;
                    Engine.Step(FrameTime);
                    break;
                case "wait":
                    // Rounds to whole frames: "wait 0.1" runs 5 and "wait 0.01" runs none, because
                    // Math.Round takes 0.5 to 0. The loop stops early once a script quits.
                    for (int i = (int)Math.Round(Number(1) / FrameTime); i > 0 && !Application.quitting; i--) Engine.Step(FrameTime);
                    break;
                case "show":
                    Show(words[1]);
                    return true;
                default:
                    output.WriteLine("unknown command: " + line);
                    return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            output.WriteLine("bad command: " + line);
            return true;
        }
        Status();
        return !Application.quitting;
    }

    /// <summary>
    /// Covers only objects active in their hierarchy. Clearing the sound list afterwards makes each
    /// status show just the sounds since the last one.
    /// </summary>
    void Status()
    {
        var live = Engine.objects.Where(g => g.activeInHierarchy).ToList();
        int Count(Func<GameObject, bool> which) => live.Count(which);
        output.WriteLine($"scene {Engine.scene}, screen {Screen.width}x{Screen.height}");
        foreach (var text in live.Select(g => g.GetComponent<Text>()).Where(t => t != null))
            output.WriteLine($"  {text.gameObject.name}: {text.text}" + (text.color == Color.red ? "  (red)" : ""));
        output.WriteLine($"  fish {Count(g => g.tag == "Fish")}, bullets {Count(g => g.GetComponent<BulletAttr>() != null)}, " +
            $"nets {Count(g => g.GetComponent<WebAttr>() != null)}, coins {Count(g => g.tag == "Gold")}");
        output.WriteLine("  sounds: " + string.Join(", ", AudioSource.played));
        AudioSource.played.Clear();
    }

    /// <summary>The object's turn about z, in degrees.</summary>
    public static float Angle(GameObject g)
    {
        // Heading of the turned x axis in the xy plane, between -180 and 180; Euler(0, 0, 90)
        // sends right to (0, 1, 0) and gives 90.
        Vector3 right = g.transform.rotation * Vector3.right;
        return MathF.Atan2(right.y, right.x) * 180 / MathF.PI;
    }

    void Show(string name)
    {
        // Unlike press, hidden objects are listed and every object with the name gets a line.
        // Prefabs are out of Engine.objects and never show.
        var found = Engine.objects.Where(g => g.name == name).ToList();
        if (found.Count == 0) output.WriteLine("no object " + name);
        foreach (var g in found)
        {
            output.Write($"{name}: {(g.activeInHierarchy ? "active" : "hidden")} at {g.transform.position}, angle {Angle(g):0.#}");
            if (g.GetComponent<Text>() is Text text) output.Write(", text " + text.text);
            if (g.GetComponent<Image>() is Image image) output.Write(", sprite " + image.sprite?.name);
            if (g.GetComponent<Slider>() is Slider slider) output.Write($", value {slider.value:0.###}");
            if (g.GetComponent<MeshRenderer>() is MeshRenderer mesh) output.Write(", texture " + mesh.material.mainTexture?.name);
            output.WriteLine();
        }
    }
}
