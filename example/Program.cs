// The start: does the engine's part and no more. It registers the scenes built in code, loads
// Splash, and runs frames as the typed commands on standard input say (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// --screen is followed by width, height and dpi. These replace the Screen defaults before any
// scene is built, so ScreenPointToRay maps presses with them.
int at = Array.IndexOf(args, "--screen");
if (at >= 0)
{
    Screen.width = int.Parse(args[at + 1]);
    Screen.height = int.Parse(args[at + 2]);
    Screen.dpi = float.Parse(args[at + 3], CultureInfo.InvariantCulture);
}
Scenes.Register();
// LoadSceneAsync only marks Splash as pending. The Frame below builds it and runs its Awake and
// Start before the first command is read.
SceneManager.LoadSceneAsync("Splash");
Player.Frame();
string line;
while (!Player.quit && (line = Console.ReadLine()) != null)
{
    // Splits into at most three pieces, so the third keeps its spaces: "call T.M big tree" passes
    // "big tree". A blank line gives no pieces, and the null from FirstOrDefault skips it.
    string[] word = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    switch (word.FirstOrDefault())
    {
        case null:
            break;
        case "quit":
            Player.quit = true;
            break;
        case "wait":
            // Runs seconds times 60 frames, rounded, so "wait 0.5" runs 30.
            Player.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
            break;
        case "press":
            // The button stays held through later frames, including those of wait, until release.
            Input.mouseHeld = true;
            Input.mousePosition = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture), 0);
            Player.Frame();
            break;
        case "release":
            Input.mouseHeld = false;
            // mouseUp lasts one frame, because Frame clears it at the end as it clears key.
            Input.mouseUp = true;
            Player.Frame();
            break;
        case "key":
            // The key name is parsed case-insensitively, so "key escape" gives KeyCode.Escape.
            Input.key = Enum.Parse<KeyCode>(word[1], true);
            Player.Frame();
            break;
        case "call":
            Call(word[1], word.ElementAtOrDefault(2));
            Player.Frame();
            break;
        case "show":
            Console.WriteLine("scene " + Player.scene);
            Player.Objects.Where(g => g.transform.parent == null).ToList().ForEach(g => Show(g.transform, "  "));
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
}

// As a scene button does: a public method of the live component, with an int, string or object
// (named) argument.
static void Call(string target, string arg)
{
    string[] part = target.Split('.');
    // The type is looked up by full name in the game's assembly, so a type in a namespace needs
    // the namespace in the command.
    Type type = typeof(HomeManager).Assembly.GetType(part[0]);
    MethodInfo method = type?.GetMethod(part[1]);
    // Takes the first component of that type on an active object. A static method runs without
    // one.
    UnityEngine.Object live = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
    if (method == null || (live == null && !method.IsStatic))
    {
        Console.WriteLine("no live " + target);
        return;
    }
    // Every parameter is made from the same argument. An int is parsed, a GameObject is the first
    // object of that name (inactive ones included), and anything else gets the string as given.
    object[] args = method.GetParameters().Select(p =>
        p.ParameterType == typeof(int) ? int.Parse(arg) :
        p.ParameterType == typeof(GameObject) ? Player.Objects.FirstOrDefault(g => g.name == arg) : (object)arg).ToArray();
    try
    {
        method.Invoke(live, args);
    }
    catch (TargetInvocationException e)
    {
        // The exception is reported and the command loop goes on.
        Console.Error.WriteLine("exception: " + e.InnerException);
    }
}

// Each active object under its parent: text, image sprite and fill, world position.
static void Show(Transform t, string indent)
{
    GameObject g = t.gameObject;
    // Returning here also skips the whole subtree, so only objects active in the hierarchy print.
    if (!g.activeSelf)
    {
        return;
    }
    Text text = g.GetComponent<Text>();
    TextMesh mesh = g.GetComponent<TextMesh>();
    Image image = g.GetComponent<Image>();
    // Missing components convert to false and add nothing. The position is in world space and
    // printed with two decimals.
    Console.WriteLine(indent + g.name + " " + t.position
        + (text ? " \"" + text.text + "\"" : "") + (mesh ? " \"" + mesh.text + "\"" : "")
        + (image ? " [" + (image.sprite ? image.sprite.name : "no image") + ", fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]" : ""));
    for (int i = 0; i < t.childCount; i++)
    {
        Show(t.GetChild(i), indent + "  ");
    }
}
