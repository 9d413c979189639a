// The player: the engine's part that these machines lack. It loads Splash, reads typed commands from
// standard input, runs the frames at 60 a second and prints the screen as text after each command.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Experimental.Input;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Prints the first screen, then runs each line of standard input as a command and prints its
    /// result, until input ends.
    /// </summary>
    public static void Main()
    {
        Open();
        Console.Write(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.Write(Do(line));
        }
    }

    public static void Open()
    {
        // Numbers are parsed and printed with the invariant culture, so "wait 0.5" parses, and
        // positions print with a point, on any machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // This is the pad whose buttons and stick Do works; it is set before any frame runs.
        Gamepad.current = new Gamepad();
        Engine.scenes["Splash"] = Scenes.Splash;
        Engine.scenes["MainScene"] = Scenes.MainScene;
        // LoadScene only queues the scene, and this frame loads it at its end, so Splash exists
        // but none of its scripts has started yet.
        SceneManager.LoadScene("Splash");
        Engine.Frame();
    }

    /// <summary>Runs one command and returns the screen after it.</summary>
    public static string Do(string command)
    {
        Gamepad pad = Gamepad.current;
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // Only a one-word command can name a button; any other word gives null and falls through
        // to the checks below.
        ButtonControl button = words.Length != 1 ? null : words[0] switch
        {
            "a" => pad.buttonSouth,
            "b" => pad.buttonEast,
            "x" => pad.buttonWest,
            "y" => pad.buttonNorth,
            "start" => pad.startButton,
            _ => null,
        };
        // A press counts only in the next frame, which is the single frame run below; a command
        // that matches no branch returns at once and runs no frame.
        if (button != null) button.Press();
        else if (words.Length == 1 && words[0] == "f2") Input.PressKey(KeyCode.F2);
        else if (words.Length == 3 && words[0] == "stick" && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) pad.leftStick.value = new Vector2(x, y);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds)) frames = (int)Math.Round(seconds * 60);
        else return "not a command: " + command + "\n";
        // For wait, frames is seconds × 60, rounded: 0.5 gives 30, 0.02 gives 1, and 0.005 gives
        // 0, so the screen comes back with no frame run.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return Screen();
    }

    /// <summary>The renderer's plain stand-in: what shows, as text.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + " ==\n");
        foreach (GameObject o in Engine.Active())
        {
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            // A sprite shows only while its alpha is above 0 and its sorting order is not
            // negative, so objects at order -1 or below stay off the screen.
            if (sprite != null && sprite.color.a > 0 && sprite.sortingOrder >= 0)
            {
                Transform t = o.transform;
                screen.Append($"{o.name}: {sprite.sprite.name} at ({t.position.x:0.##}, {t.position.y:0.##})");
                screen.Append(t.localScale.x != 1 ? $", x scale {t.localScale.x:0.##}\n" : "\n");
            }
            Text text = o.GetComponent<Text>();
            // Text shows by the sorting order of the nearest Canvas on its object or above it, so
            // every Text must have one there.
            if (text != null && text.GetComponentInParent<Canvas>().sortingOrder >= 0)
            {
                screen.Append($"{o.name}: \"{text.text}\"\n");
            }
            AudioSource audio = o.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying)
            {
                screen.Append($"{o.name} plays {audio.clip.name}" + (audio.volume != 1 ? $" at volume {audio.volume}\n" : "\n"));
            }
        }
        return screen.ToString();
    }
}
