// The host: it does the engine's part for the game's scripts. It registers the splash and gameplay
// scenes (Scenes.cs), loads the splash scene as scene 0, runs the frames at a fixed step and hands
// the scripts the player's input, one command a line (shared/JOBS.md); the end of input quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Each input line passes through Run and Command, which set Input's fields and advance the engine
/// in frames of Step seconds. heldKey is the only field of Host that lasts from one line to the
/// next.
/// </summary>
public class Host
{
    /// <summary>
    /// Each Frame advances the engine by this many seconds. So wait 1 runs Math.Round(1 / 0.05) =
    /// 20 frames, and a two-second hold keeps the press down for 40 frames.
    /// </summary>
    public const float Step = 0.05f;
    /// <summary>
    /// Drags and pinches span GestureFrames + 2 = 12 frames: Began, ten Moved, then Ended. A mouse
    /// drag spans 11 moving frames plus one release frame.
    /// </summary>
    const int GestureFrames = 10;
    /// <summary>
    /// Holds the key last pressed by the key command. It starts as KeyCode.None, so the first key
    /// command puts None into keysUp. Each later key command releases the previous key in the same
    /// frame that presses the new one.
    /// </summary>
    KeyCode heldKey = KeyCode.None;

    public Host()
    {
        // Reset runs first so a new Host starts from an empty engine. The scenes are registered
        // before LoadScene, so the name splash is already in Engine.scenes when it is loaded.
        Engine.Reset();
        Engine.scenes["splash"] = Scenes.Splash;
        Engine.scenes["gameplay"] = Scenes.Gameplay;
        Engine.LoadScene("splash");
    }

    public static void Main()
    {
        var host = new Host();
        string line;
        // ReadLine returns null at the end of input, which ends the loop and runs Quit once.
        while ((line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
        host.Quit();
    }

    public void Quit()
    {
        // Scripts get OnApplicationQuit before PlayerPrefs.Save, so whatever they store while
        // quitting is part of the save.
        Engine.SendToAll("OnApplicationQuit");
        PlayerPrefs.Save();
    }

    public void Run(string line)
    {
        // Only parse and lookup failures become bad command: a missing word (w[i] out of range),
        // an unreadable number, an unknown KeyCode name or a non-numeric #N index. Any other
        // exception leaves Run and ends Main.
        try
        {
            Command(line);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + line);
        }
    }

    void Command(string line)
    {
        // RemoveEmptyEntries drops repeated spaces, so a blank line yields no words and is
        // skipped, like any line whose first word starts with #.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        // The words after the command, rejoined with single spaces, form the object path for click
        // and tap.
        string rest = string.Join(" ", w.Skip(1));
        // Invariant culture makes the decimal point a dot whatever the machine's locale, so 0.5
        // parses the same everywhere.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "wait":
                Wait(F(1));
                break;
            case "click":
                Button(rest, 0);
                break;
            case "hold":
                // The last word is the duration and the words before it are the path. For example,
                // hold Canvas/Bottom Panel/Hen Button 2 presses that button for 40 frames.
                Button(string.Join(" ", w.Skip(1).SkipLast(1)), F(w.Length - 1));
                break;
            case "tap":
                Tap(rest);
                break;
            case "drag":
                Gesture(i => new[] { Finger(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)), i) });
                break;
            case "pinch":
                // Two fingers sit on the horizontal line through the screen centre, half the
                // distance to each side. On an 800-wide screen, pinch 100 300 moves them from x
                // 350 and 450 to x 250 and 550.
                var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
                Gesture(i => new[] { -0.5f, 0.5f }.Select(s => Finger(centre + new Vector2(F(1) * s, 0), centre + new Vector2(F(2) * s, 0), i)).ToArray());
                break;
            case "mouse":
                // The words are mouse, button, x1, y1, x2 and y2; the button number is truncated
                // to an int.
                Mouse((int)F(1), new Vector2(F(2), F(3)), new Vector2(F(4), F(5)));
                break;
            case "key":
                // The previous key is released and the new one pressed in a single frame, after
                // which Frame clears both sets. heldKey keeps the new key for the next key
                // command.
                Input.keysUp.Add(heldKey);
                heldKey = Enum.Parse<KeyCode>(w[1]);
                Input.keysDown.Add(heldKey);
                Frame();
                break;
            case "axis":
                // The axis name may contain spaces. For example, axis Mouse X 0.5 1 sets Mouse X
                // to 0.5 for 20 frames and then removes it.
                string axis = string.Join(" ", w.Skip(1).SkipLast(2));
                Input.axes[axis] = F(w.Length - 2);
                Wait(F(w.Length - 1));
                Input.axes.Remove(axis);
                break;
            case "focus":
                // Any word other than on sends false. focus with no second word throws
                // IndexOutOfRange and prints bad command.
                Engine.SendToAll("OnApplicationFocus", w[1] == "on");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    void Frame()
    {
        // keysDown, keysUp and mousePressed are one-frame flags. They are cleared after the engine
        // frame, so a script sees each press or release in just that frame. mousePressed is
        // cleared for buttons 0 and 2.
        Engine.Frame(Step);
        Input.keysDown.Clear();
        Input.keysUp.Clear();
        Input.mousePressed[0] = Input.mousePressed[2] = false;
    }

    void Wait(float seconds)
    {
        // The count is seconds / Step rounded to the nearest whole frame. For example, 0.07 gives
        // 1 frame, and 0 or a negative time gives none.
        for (int i = 0; i < Math.Round(seconds / Step); i++)
        {
            Frame();
        }
    }

    // The object at a path from its scene root. Where names repeat, active ones come first and
    // NAME#N takes the Nth.
    public static GameObject Find(string path)
    {
        // Each path part narrows the search to the children of the object found for the previous
        // part. OrderBy keeps the engine's order among equally active objects. #1, no index and #0
        // all take the first match, since Skip ignores counts below one.
        IEnumerable<Transform> level = Engine.Objects().Where(g => g.transform.parent is null).Select(g => g.transform);
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            string[] name = part.Split('#');
            found = level.Where(t => t.name == name[0]).OrderBy(t => t.gameObject.activeInHierarchy ? 0 : 1)
                .Skip(name.Length > 1 ? int.Parse(name[1]) - 1 : 0).FirstOrDefault();
            if (found == null)
            {
                return null;
            }
            level = found.children;
        }
        return found.gameObject;
    }

    /// <summary>
    /// Builds a path from the scene root that Find can read back. It never adds #N, so objects with
    /// repeated names print the same path.
    /// </summary>
    static string PathOf(Transform t) => t.parent is null ? t.name : PathOf(t.parent) + "/" + t.name;

    // A press reaches a UI object only while it is active and its image takes raycasts; a click
    // reaches a button only while it is also enabled and interactable. As in the engine, Start runs
    // for new behaviours before the input is handled.
    void Button(string path, float seconds)
    {
        Engine.Broadcast("Start");
        GameObject go = Find(path);
        Image image = go?.GetComponent<Image>();
        Button button = go?.GetComponent<Button>();
        // An object without an Image can still be pressed; only an Image with raycastTarget off
        // blocks the press.
        if (go == null || !go.activeInHierarchy || (image != null && !image.raycastTarget))
        {
            Console.WriteLine("cannot press " + path);
            return;
        }
        // PointerDown and PointerUp triggers fire even when the object has no usable Button. This
        // is how hold drives EventTrigger listeners such as the hen button's.
        Pointer(go, EventTriggerType.PointerDown);
        Wait(seconds);
        Pointer(go, EventTriggerType.PointerUp);
        if (button != null && button.enabled && button.interactable)
        {
            button.onClick.Invoke();
        }
        else if (seconds == 0)
        {
            // Only a zero-length click reports a missing or disabled button; a hold with a
            // positive duration on such an object stays silent.
            Console.WriteLine("cannot click " + path);
        }
        // One more frame runs after the click so scripts can react to it before the next command.
        Frame();
    }

    static void Pointer(GameObject go, EventTriggerType type)
    {
        // Matching entries are copied with ToList before any is invoked, and an object without an
        // EventTrigger yields an empty list. Each callback gets a new PointerEventData.
        foreach (EventTrigger.Entry entry in go.GetComponent<EventTrigger>()?.triggers.Where(e => e.eventID == type).ToList() ?? new List<EventTrigger.Entry>())
        {
            entry.callback.Invoke(new PointerEventData());
        }
    }

    // A touch and a mouse press at the object's place on screen, then their release.
    void Tap(string path)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy || Camera.main == null)
        {
            Console.WriteLine("cannot tap " + path);
            return;
        }
        // Frame 1 carries a Began touch and a mouse press at the object's screen point; frame 2
        // releases the mouse and ends the touch. The touch list is emptied afterwards without
        // another frame.
        Vector2 p = Camera.main.WorldToScreenPoint(go.transform.position);
        Input.mouse = p;
        Input.mouseHeld[0] = Input.mousePressed[0] = true;
        Input.touchList = new[] { new Touch { phase = TouchPhase.Began, position = p } };
        Frame();
        Input.mouseHeld[0] = false;
        Input.touchList = new[] { new Touch { phase = TouchPhase.Ended, position = p } };
        Frame();
        Input.touchList = new Touch[0];
    }

    static Touch Finger(Vector2 from, Vector2 to, int frame)
    {
        // Frame 0 is Began at from, frames 1 to 10 each move a tenth of the way, and frame 11 is
        // Ended at to with no delta. For example, drag 0 0 100 0 puts the finger at (30, 0) with
        // delta (10, 0) in frame 3.
        Vector2 step = (to - from) * (1f / GestureFrames);
        TouchPhase phase = frame == 0 ? TouchPhase.Began : frame > GestureFrames ? TouchPhase.Ended : TouchPhase.Moved;
        return new Touch { phase = phase, position = from + step * Math.Min(frame, GestureFrames), deltaPosition = phase == TouchPhase.Moved ? step : new Vector2(0, 0) };
    }

    void Gesture(Func<int, Touch[]> touches)
    {
        // i runs from 0 to GestureFrames + 1, giving 12 frames, so the Ended phase is delivered as
        // well.
        for (int i = 0; i <= GestureFrames + 1; i++)
        {
            Input.touchList = touches(i);
            Frame();
        }
        Input.touchList = new Touch[0];
    }

    void Mouse(int button, Vector2 from, Vector2 to)
    {
        // The cursor moves over 11 frames, and from the second frame on, the Mouse X and Y axes
        // hold a tenth of each step. A drag from (0, 0) to (200, 0) moves 20 pixels a frame and
        // reports Mouse X 2. One frame follows the release.
        Vector2 step = (to - from) * (1f / GestureFrames);
        Input.mouseHeld[button] = Input.mousePressed[button] = true;
        for (int i = 0; i <= GestureFrames; i++)
        {
            Input.mouse = from + step * i;
            Input.axes["Mouse X"] = i == 0 ? 0 : step.x * 0.1f;
            Input.axes["Mouse Y"] = i == 0 ? 0 : step.y * 0.1f;
            Frame();
        }
        Input.mouseHeld[button] = false;
        Input.axes.Remove("Mouse X");
        Input.axes.Remove("Mouse Y");
        Frame();
    }

    // The screen: each active object with its path and what it shows (its text; its picture as
    // [art], a bar's fill and a colour that is not white; "button"), then the cameras that draw.
    void Show()
    {
        // Objects whose enabled behaviours show nothing are left out of the listing.
        foreach (GameObject go in Engine.Objects().Where(g => g.activeInHierarchy))
        {
            string[] shown = go.components.OfType<Behaviour>().Where(b => b.enabled).Select(Shown).Where(s => s != null).ToArray();
            if (shown.Length > 0)
            {
                Console.WriteLine(PathOf(go.transform) + ": " + string.Join(" ", shown));
            }
        }
        // OrderBy puts the main camera first and keeps the engine's order for the other cameras.
        foreach (Camera cam in Engine.Components<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).OrderBy(c => c == Camera.main ? 0 : 1))
        {
            Console.WriteLine("camera " + PathOf(cam.transform) + (cam == Camera.main ? " (main)" : "") + ": position " + cam.transform.position
                + (cam.orthographic ? " size " + cam.orthographicSize.ToString("0.##") : " field of view " + cam.fieldOfView.ToString("0.##"))
                + (cam.GetComponent<Blur>()?.enabled == true ? " blurred" : ""));
        }
    }

    static string Shown(Behaviour b)
    {
        switch (b)
        {
            case Text text:
                return text.text;
            case Button _:
                return "button";
            case Image image:
                Color c = image.color;
                // Each part starts with a space, and Substring(1) drops the first one. A white,
                // unfilled image without a sprite gives an empty string and returns null, so it is
                // not listed. A half-filled image with no sprite gives fill 0.5.
                string shown = (image.sprite == null ? "" : " [" + image.sprite.name + "]")
                    + (image.type == Image.Type.Filled ? " fill " + image.fillAmount.ToString("0.##") : "")
                    + (c.Equals(Color.white) ? "" : $" colour ({c.r:0.##}, {c.g:0.##}, {c.b:0.##}, {c.a:0.##})");
                return shown == "" ? null : shown.Substring(1);
            default:
                return null;
        }
    }
}
