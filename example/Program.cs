// Plays the Unity editor's part for the scripts: builds each scene's objects and wiring as the scene
// would, loads the first scene, then reads the player's typing and clicks from standard input, a line each:
// NAME=TEXT types TEXT into the shown input field NAME, NAME clicks the shown button NAME.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // Each scene's setting for the game's database: MariaDB on this machine, as db/setup makes it.
    public const string connString = "SERVER=localhost; DATABASE=zombies_island; UID=zombies; PASSWORD=zombies; SslMode=Disabled";

    /// <summary>
    /// RegisterScenes must run before LoadScene, because LoadScene calls the builder stored under
    /// the scene's name and a missing name throws.
    /// </summary>
    public static void Main()
    {
        RegisterScenes();
        SceneManager.LoadScene("Player");
        Show();
        // Show sits in the loop's step, so the screen is printed again after every input line; the
        // loop ends when ReadLine returns null at the end of input.
        for (string line; (line = Console.ReadLine()) != null; Show())
            Do(line);
    }

    /// <summary>
    /// The object joins GameObject.all at once; with shown false it is inactive, so Find, Show and
    /// every child's activeInHierarchy treat it and its children as absent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool shown = true)
    {
        var o = new GameObject(name, parent);
        o.SetActive(shown);
        return o;
    }

    /// <summary>
    /// Returns the new component, not its object; callers reach the object through gameObject.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool shown = true) where T : Component, new() => Make(name, parent, shown).AddComponent<T>();

    public static void RegisterScenes()
    {
        SceneManager.scenes["Player"] = () =>
        {
            var data = Make<PlayerData>("PlayerData");
            // PlayerData has to outlive the move to the next scene: the sign-in test still finds
            // it once the Password scene is loaded.
            data.gameObject.AddComponent<DontDestroy>();
            var player = Make<Player>("Player");
            player.player = data;
            player.connString = connString;
            player.loadScreen = Make("loadScreen");
            player.GameLogo = Make<RawImage>("GameLogo", player.loadScreen);
            player.HGLogo = Make<RawImage>("HGLogo", player.loadScreen);
            // The sign-in form starts hidden, and its three children with it; the splash test
            // expects them shown once the scene's Start calls are done.
            player.inputs = Make("inputs", null, false);
            player.userField = Make<InputField>("userField", player.inputs);
            player.teamField = Make<InputField>("teamField", player.inputs);
            player.validBut = Make<Button>("validBut", player.inputs);
            // Parentless and hidden, so the error button stays out of Find and Show until
            // something activates it.
            player.errorBut = Make<Button>("errorBut", null, false);
        };
        SceneManager.scenes["Password"] = () =>
        {
            var password = Make<ValidPassword>("ValidPassword");
            password.passField = Make<InputField>("passField");
            password.validBut = Make<Button>("validBut");
            password.errorBut = Make<Button>("errorBut", null, false);
        };
        // Make<pitchButton> returns the component, so the button is wired to it in one expression.
        SceneManager.scenes["Pitch"] = () => Make<pitchButton>("pitchButton").switchPitch = Make<Button>("switchPitch");
        SceneManager.scenes["Riddles"] = () =>
        {
            var buttons = new RectTransform[7];
            for (int n = 1; n <= 7; n++)
            {
                var rect = buttons[n - 1] = Make<RectTransform>("riddle" + n);
                rect.sizeDelta = new Vector2(400, 60);
                // Buttons are spaced 100 apart from the top: riddle1 sits at y 900 and riddle7 at
                // y 300.
                rect.offsetMin = new Vector2(0, 1000 - 100 * n);
                // ButtonAction and the Button share the riddle's object, so the input line
                // "riddle3" finds that Button and clicks it.
                var action = rect.gameObject.AddComponent<ButtonAction>();
                action.button = rect.gameObject.AddComponent<Button>();
                // The hidden display is the parent of the answer field and send button, so they
                // stay hidden until the display is activated.
                action.display = Make("display" + n, null, false);
                var display = rect.gameObject.AddComponent<displayRiddle>();
                display.i = n;
                display.buttonRiddle = rect;
                display.canvasRiddle = action.display.AddComponent<RectTransform>();
                // dynamic lets one set of assignments serve both Riddle and Riddle7; the members
                // are resolved at run time, and only Riddle7 gets field2.
                dynamic riddle = n < 7 ? action.display.AddComponent<Riddle>() : action.display.AddComponent<Riddle7>();
                riddle.riddleNbr = n;
                riddle.connString = connString;
                riddle.field = Make<InputField>("field" + n, action.display);
                riddle.envoi = Make<Button>("envoi" + n, action.display);
                if (n == 7)
                    riddle.field2 = Make<InputField>("field7b", action.display);
            }
            for (int n = 0; n < 7; n++)
                buttons[n].gameObject.GetComponent<displayRiddle>().otherButtons = buttons.Skip(n + 1).ToArray();
        };
    }

    // Types into the shown input field or clicks the shown button that the line names.
    public static void Do(string line)
    {
        // Only the first '=' splits the line, so typed text may itself contain '='; "NAME="
        // empties the field.
        int equals = line.IndexOf('=');
        var target = GameObject.Find(equals < 0 ? line : line.Substring(0, equals));
        var field = target?.GetComponent<InputField>();
        var button = target?.GetComponent<Button>();
        // field and button go through Object's bool conversion, so a missing target or component
        // falls through to the message, as does text aimed at a button or a click aimed at a
        // field.
        if (equals >= 0 && field)
            field.text = line.Substring(equals + 1);
        else if (equals < 0 && button)
            button.onClick.Invoke();
        else
            Console.WriteLine($"nothing shown to {(equals < 0 ? "click" : "type into")}: {line}");
    }

    /// <summary>
    /// Prints the scene name, then each active object in creation order, with its field text, image
    /// alpha or rect position when it has one.
    /// </summary>
    static void Show()
    {
        Console.WriteLine($"[{SceneManager.activeScene}]");
        foreach (var o in GameObject.all.Where(o => o.activeInHierarchy))
        {
            var field = o.GetComponent<InputField>();
            var image = o.GetComponent<RawImage>();
            var rect = o.GetComponent<RectTransform>();
            Console.WriteLine($"  {o.name}{(field ? $" \"{field.text}\"" : "")}{(image ? $" alpha {image.canvasRenderer.GetAlpha()}" : "")}{(rect ? $" at {rect.offsetMin}" : "")}");
        }
    }
}
