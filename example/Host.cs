// The host program plays the Unity player's part: it starts the game on a device stand-in, runs
// the frames and turns commands into what a player does.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Host
{
    /// <summary>
    /// Created on the first Boot only; its Address replaces the media host for WWW requests, and
    /// every later Boot in the same process reuses the same server.
    /// </summary>
    private static MediaServer mediaServer;
    /// <summary>
    /// Maps each writable static field of the game's assembly to the value it held when the first
    /// Boot ran; each Boot writes these values back, so a second Boot starts from the same static
    /// state as the first instead of what the last run left.
    /// </summary>
    private static System.Collections.Generic.Dictionary<FieldInfo, object> initialStatics;

    /// <summary>
    /// A fresh start of the game, as a new process would make it: the game's static state anew,
    /// the device and data folder set, the media server up and the menu scene loaded.
    /// </summary>
    public static void Boot(string dataFolder, int versionCode, int seed)
    {
        // Player is reset before the statics are restored and before any scene is built.
        Player.Reset();
        if (initialStatics == null)
        {
            // Types with open generic parameters are skipped because their static fields cannot be
            // read through GetValue(null); const and readonly fields are left out, so only fields
            // the game can reassign are recorded.
            initialStatics = typeof(GameStats).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (var field in initialStatics) field.Key.SetValue(null, field.Value);
        // A relative folder is resolved against the current directory, so the game always sees an
        // absolute path.
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        AndroidDevice.versionCode = versionCode;
        // The same seed gives the same UnityEngine.Random sequence on each Boot.
        UnityEngine.Random.InitState(seed);
        if (mediaServer == null)
        {
            mediaServer = new MediaServer(Path.Combine(AppContext.BaseDirectory, "media"));
            WWW.mediaHostReplacement = mediaServer.Address;
        }
        // Registers the builder under the scene's name in Player.sceneBuilders, then builds the
        // scene at once and runs one frame before any command is read.
        Player.sceneBuilders["MenuScene"] = MenuScene.Build;
        Player.BuildScene(MenuScene.Build);
        Player.Frame();
    }

    /// <summary>Runs one command line; false once the game has quit or was told to.</summary>
    public static bool Execute(string line)
    {
        // Words are split on spaces with empty entries dropped, so "tap  10   20" gives three
        // words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs nothing, not even EndOfFrame, and only reports whether quit was
        // requested.
        if (words.Length == 0) return !Player.quitRequested;
        switch (words[0])
        {
            case "wait":
                Player.Run(Number(words[1]));
                break;
            case "tap":
                // Coordinates are parsed as floats in the invariant culture, and two frames run
                // after the tap.
                Input.Tap(Number(words[1]), Number(words[2]));
                Player.Frame();
                Player.Frame();
                break;
            case "call":
                // Words after the handler name are rejoined with single spaces into one argument,
                // so "call Menu/Canvas T.M a  b" passes "a b"; with no fourth word the argument is
                // null, which selects a handler with no parameters.
                Call(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "press":
                // Shown logs and returns null for a missing or inactive object; the empty array
                // then makes press do nothing, though the frame still ends.
                GameObject target = Shown(words[1]);
                // Every IPointerDownHandler on the object gets fresh event data, and no frame runs
                // here, unlike tap.
                foreach (IPointerDownHandler handler in target == null ? new IPointerDownHandler[0] : target.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(new PointerEventData());
                }
                break;
            case "back":
                Input.PressKey(KeyCode.Escape);
                Player.Frame();
                break;
            case "show":
                Show();
                break;
            case "quit":
                // quit returns before EndOfFrame.
                return false;
            default:
                Player.Log("unknown command: " + words[0]);
                break;
        }
        // Reached after every command except quit and a blank line, unknown commands included.
        Player.EndOfFrame();
        return !Player.quitRequested;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any locale; text that is not a number
    /// throws FormatException.
    /// </summary>
    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>The active object at a path of names from a root of the scene.</summary>
    public static GameObject Find(string path)
    {
        // Splits at the first slash only: "Menu/Canvas/Content" gives root "Menu" and the rest,
        // "Canvas/Content", for Transform.Find.
        string[] parts = path.Split('/', 2);
        // If several roots share the name, the first in Player.Roots wins.
        GameObject root = Player.Roots.FirstOrDefault(r => r.name == parts[0]);
        if (root == null || parts.Length == 1) return root;
        Transform found = root.transform.Find(parts[1]);
        return found == null ? null : found.gameObject;
    }

    /// <summary>
    /// Adds the activeInHierarchy check to Find, so an object under an inactive parent counts as
    /// absent.
    /// </summary>
    private static GameObject Shown(string path)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy)
        {
            Player.Log("not on screen: " + path);
            return null;
        }
        return go;
    }

    /// <summary>What a button's on-click does: runs a public handler of a component of the object.</summary>
    private static void Call(string path, string handler, string argument)
    {
        GameObject go = Shown(path);
        if (go == null) return;
        string[] names = handler.Split('.');
        // The component is matched by its short type name, the part before the dot in handler, as
        // in "MenuController.showDialog"; the first match on the object is used.
        Component component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
        // Among public methods with that name, the first with no parameters is chosen when there
        // is no argument, and the first with one parameter otherwise.
        MethodInfo method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null)
        {
            Player.Log("no handler " + handler + " on " + path);
            return;
        }
        // The argument text is converted to the parameter's type in the invariant culture, so "3"
        // becomes int 3; a failed conversion throws here, outside the try, and reaches the caller.
        object[] args = argument == null ? new object[0]
            : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        try
        {
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            // Exceptions thrown inside the handler arrive wrapped in TargetInvocationException and
            // go to Player.Report instead of ending the command loop.
            Player.Report(e);
        }
    }

    /// <summary>Prints every active object by path with what it shows.</summary>
    public static void Show()
    {
        foreach (GameObject root in Player.Roots) Show(root, root.name);
    }

    private static void Show(GameObject go, string path)
    {
        // An object whose own active flag is off is skipped along with its whole subtree.
        if (!go.activeSelf) return;
        string shown = "";
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case UnityEngine.UI.Text text:
                    shown += " text=\"" + text.text + "\"";
                    break;
                case UnityEngine.UI.Image image:
                    shown += " image fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
                    break;
                case UnityEngine.UI.RawImage raw:
                    shown += " texture=" + (raw.texture == null ? "none" : raw.texture.name);
                    break;
                // An Animator is listed only after a trigger has been recorded on it.
                case Animator animator when animator.lastTrigger != null:
                    shown += " animator=" + animator.lastTrigger;
                    break;
                case SpriteRenderer sprite when sprite.sprite != null:
                    Bounds b = sprite.bounds;
                    // The sprite's world bounds are projected to screen pixels through
                    // Camera.main.
                    Vector3 min = Camera.main.WorldToScreenPoint(b.min), max = Camera.main.WorldToScreenPoint(b.max);
                    // A sprite wholly off the screen returns from the method, so neither this
                    // object nor its children are printed; for example, max.x at or below 0 means
                    // the sprite lies entirely left of the screen.
                    if (max.x <= 0 || max.y <= 0 || min.x >= Screen.width || min.y >= Screen.height) return;
                    shown += string.Format(CultureInfo.InvariantCulture, " sprite={0} x={1:0}..{2:0} y={3:0}..{4:0}", sprite.sprite.name, min.x, max.x, min.y, max.y);
                    break;
            }
        }
        Player.Log(path + shown);
        // Child paths use the slash form that Find accepts, so a printed path can be passed back
        // to press or call.
        foreach (Transform child in go.transform) Show(child.gameObject, path + "/" + child.gameObject.name);
    }
}
