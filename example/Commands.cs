using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PigeonCoopToolkit.Effects.Trails;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Water;

/// <summary>
/// The typed commands: show, tap, key, wait, slide, drag, pinch and quit. Each but quit runs one
/// frame after it (wait runs as many as its time takes).
/// </summary>
class Commands
{
    /// <summary>
    /// One frame at 60 per second; wait turns seconds into frames at the same rate, so the two must
    /// change together.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Runs one command line; false once the host should leave.</summary>
    public bool Run(string line)
    {
        // Runs of spaces count as one separator, so "tap  Start" still reads Start as the name.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no command and advances no frame.
        if (w.Length == 0) return true;
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "show": Show(); break;
                // The optional count picks the nth active match, among tappable objects only; it
                // defaults to the first.
                case "tap": Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
                case "key":
                    // Enum names are matched case-sensitively. An unknown key still breaks out to
                    // the frame below rather than returning.
                    if (Enum.TryParse(w[1], out KeyCode key)) Input.PressKey(key);
                    else Console.WriteLine("unknown key " + w[1]);
                    break;
                case "wait":
                    // Seconds become whole frames, e.g. "wait 0.5" gives 30. The loop stops one
                    // short because the frame after the switch makes up the last one. Zero or a
                    // negative time still costs that one frame.
                    int frames = (int)Math.Round(float.Parse(w[1], Inv) * 60);
                    // Stops early once the game asks to quit, so a long wait cannot outlast it.
                    for (int i = 0; i < frames - 1 && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
                    break;
                case "slide": Slide(w[1], float.Parse(w[2], Inv)); break;
                case "drag": Drag(w[1], Point(w[2], w[3]), Point(w[4], w[5])); break;
                case "pinch": Pinch(float.Parse(w[1], Inv)); break;
                // An unknown command returns before the trailing frame, so it costs no time.
                default: Console.WriteLine("unknown command " + w[0]); return true;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            // A missing argument or an unparsable number skips the command and its frame. Other
            // exceptions are not caught here.
            Console.WriteLine("bad arguments: " + line);
            return true;
        }
        // A new scene shows from the frame after its load, once its scripts have started.
        if (Engine.Frame(FrameTime)) Engine.Frame(FrameTime);
        // A quit raised by the game ends the host even after an ordinary command.
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Invariant culture, so coordinates always use '.' as the decimal point.
    /// </summary>
    static Vector2 Point(string x, string y) => new Vector2(float.Parse(x, Inv), float.Parse(y, Inv));

    /// <summary>Active objects, depth first from the roots in the order they were made.</summary>
    static IEnumerable<(GameObject go, string path)> Active()
    {
        // An explicit stack gives depth-first order. Roots are pushed reversed so that the first
        // one pops first.
        var stack = new Stack<(Transform, string)>();
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Reverse())
            stack.Push((root, root.name));
        while (stack.Count > 0)
        {
            var (t, path) = stack.Pop();
            yield return (t.gameObject, path);
            // Children are pushed last to first so that child 0 is yielded first. An inactive
            // child hides its whole subtree. Paths are names joined by '/', so siblings with the
            // same name share a path.
            for (int i = t.childCount - 1; i >= 0; i--)
                if (t.GetChild(i).gameObject.activeSelf) stack.Push((t.GetChild(i), path + "/" + t.GetChild(i).name));
        }
    }

    static void Show()
    {
        foreach (var (go, path) in Active())
        {
            var parts = new List<string>();
            var text = go.GetComponent<TextMeshProUGUI>();
            // Newlines are escaped so that each object stays on one output line.
            if (text != null && text.enabled) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            var image = go.GetComponent<Image>();
            var button = go.GetComponent<Button>();
            var slider = go.GetComponent<Slider>();
            if (image != null && image.enabled)
            {
                if (image.sprite != null) parts.Add("[" + image.sprite.name + "]");
                // White is the default tint and is left out; any other colour is printed as hex.
                if (image.color != Color.white) parts.Add("colour " + Hex(image.color));
                // Position is printed in whole units, and only when the object is off the origin.
                if (go.transform.position != Vector3.zero) parts.Add(string.Format(Inv, "at ({0:0}, {1:0})", go.transform.position.x, go.transform.position.y));
                // Only the x scale is printed.
                if (go.transform.localScale != Vector3.one) parts.Add(string.Format(Inv, "scale {0:0.##}", go.transform.localScale.x));
                // Maps the 0..360 Euler angle onto -180..180, e.g. 350 becomes -10.
                float turned = Mathf.DeltaAngle(0, go.transform.eulerAngles.z);
                // Under half a degree would print as 0, so it counts as not turned.
                if (Math.Abs(turned) >= 0.5f) parts.Add(string.Format(Inv, "turned {0:0}", turned));
            }
            // A UI object laid over part of its parent (a panel, the tutorial's frame): its anchors.
            if (go.transform is RectTransform rt && rt.anchorMin != rt.anchorMax && (rt.anchorMin != Vector2.zero || rt.anchorMax != Vector2.one))
                parts.Add(string.Format(Inv, "anchors ({0:0.00}, {1:0.00})-({2:0.00}, {3:0.00})", rt.anchorMin.x, rt.anchorMin.y, rt.anchorMax.x, rt.anchorMax.y));
            var line = go.GetComponent<LineRenderer>();
            if (line != null && line.enabled) parts.Add("line of " + line.positionCount + " points");
            // A button is listed whether or not its image is enabled.
            if (button != null) parts.Add(button.interactable ? "button" : "button [off]");
            if (slider != null) parts.Add(string.Format(Inv, "slider {0:0.00}", slider.normalizedValue));
            var group = go.GetComponent<CanvasGroup>();
            // Alpha is printed only when it is below fully opaque.
            if (group != null && group.alpha < 1) parts.Add(string.Format(Inv, "alpha {0:0.00}", group.alpha));
            var trail = go.GetComponent<Trail>();
            if (trail != null) parts.Add(!trail.enabled ? "trail [off]" : string.Format(Inv, "trail {0} lifetime {1:0.0}", trail.Emit ? "emitting" : "idle", trail.TrailData.Lifetime));
            var water = go.GetComponent<Water>();
            if (water != null) parts.Add("water " + water.waterMode + " " + water.textureSize);
            var mesh = go.GetComponent<MeshRenderer>();
            if (mesh != null) parts.Add(mesh.enabled ? "mesh on" : "mesh off");
            if (go.GetComponent<AudioSource>()?.isPlaying == true) parts.Add("audio on");
            // Objects with nothing to report are left out.
            if (parts.Count > 0) Console.WriteLine(path + ": " + string.Join(" ", parts));
        }
        // Boats are found by tag. They are printed by their ground-plane x and z, and by their yaw
        // as the heading.
        foreach (string tag in new[] { "Player", "NPC" })
            foreach (GameObject boat in GameObject.FindGameObjectsWithTag(tag))
            {
                Vector3 p = boat.transform.position;
                Console.WriteLine(string.Format(Inv, "{0} {1} at ({2:0.0}, {3:0.0}) heading {4:0}", tag == "Player" ? "player" : "npc", boat.name, p.x, p.z, boat.transform.eulerAngles.y));
            }
        // Active() is walked a second time. "none" means outlines exist but all are off. With no
        // Outline components at all, the line is omitted.
        var outlines = Active().Select(a => a.go.GetComponent<cakeslice.Outline>()).Where(o => o != null).ToList();
        if (outlines.Count > 0) Console.WriteLine("outlines on: " + string.Join(", ", outlines.Where(o => o.enabled).Select(o => o.name).DefaultIfEmpty("none")));
        // Cameras that render: a view's place and heading; a radar's size and where its icons (tagged Radar) sit in it.
        foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
        {
            Vector3 p = cam.transform.position;
            // Pitch uses the same -180..180 mapping. Height and pitch are printed only for a
            // camera tilted by half a degree or more.
            float pitch = Mathf.DeltaAngle(0, cam.transform.eulerAngles.x);
            var effect = cam.GetComponent<cakeslice.OutlineEffect>();
            // Perspective cameras are views. Orthographic ones are printed as radars, with each
            // Radar-tagged icon named after its parent and placed by viewport x and y in 0..1.
            if (!cam.orthographic) Console.WriteLine(string.Format(Inv, "camera {0} at ({1:0.0}, {2:0.0}) heading {3:0}", cam.name, p.x, p.z, cam.transform.eulerAngles.y)
                + (Math.Abs(pitch) >= 0.5f ? string.Format(Inv, " height {0:0} pitch {1:0}", p.y, pitch) : "") + (effect == null ? "" : effect.enabled ? " outline effect on" : " outline effect off"));
            else Console.WriteLine(string.Format(Inv, "radar {0} size {1:0}: {2}", cam.name, cam.orthographicSize, string.Join(", ",
                GameObject.FindGameObjectsWithTag("Radar").Select(i => (owner: i.transform.parent?.name ?? i.name, v: cam.WorldToViewportPoint(i.transform.position)))
                    .Select(i => string.Format(Inv, "{0} ({1:0.00}, {2:0.00})", i.owner, i.v.x, i.v.y)))));
        }
    }

    static string Hex(Color c)
    {
        Color32 c32 = c;
        // Alpha is omitted when opaque, e.g. (1, 0.8, 0, 1) prints as "#FFCC00".
        return "#" + c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2") + (c32.a == 255 ? "" : c32.a.ToString("X2"));
    }

    static GameObject Named(string name, int n = 1, Func<GameObject, bool> filter = null)
    {
        // n counts from 1 among matches that pass the filter. A count of 0 or less skips nothing,
        // so it acts like 1.
        GameObject found = Active().Select(a => a.go).Where(g => g.name == name && (filter == null || filter(g))).Skip(n - 1).FirstOrDefault();
        // Reports a miss, and callers then do nothing.
        if (found == null) Console.WriteLine("no active " + name + (n > 1 ? " number " + n : ""));
        return found;
    }

    /// <summary>Clicks a button, or presses (pointer down and OnMouseDown, no drag) an object whose scripts take a press.</summary>
    static void Tap(string name, int n)
    {
        // The filter keeps a same-named object that takes no press from being counted or picked.
        GameObject go = Named(name, n, g => g.GetComponent<Button>() != null || g.GetComponents<MonoBehaviour>().Any(m => m is IPointerDownHandler
            || m.GetType().GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public) != null));
        if (go == null) return;
        Button button = go.GetComponent<Button>();
        if (button == null)
        {
            // The press lands at the current mouse position; the object's own position is not
            // used.
            Handler<IPointerDownHandler>(go)?.OnPointerDown(new PointerEventData { position = Input.mousePosition, pressPosition = Input.mousePosition });
            // OnMouseDown goes to every script on the object itself, not to its parents.
            Message(go, "OnMouseDown");
            return;
        }
        // Cover is checked before interactable, so a covered button reports its cover even if it
        // is off.
        GameObject cover = CoveredBy(button.transform);
        if (cover != null) Console.WriteLine(name + " is covered by " + cover.name);
        else if (!button.interactable) Console.WriteLine(name + " is off");
        else button.onClick.Invoke();
    }

    /// <summary>An active image stretched over its whole parent that comes after the button (or
    /// after one of its parents) in drawing order takes the tap, as Unity's raycaster does.</summary>
    static GameObject CoveredBy(Transform t)
    {
        // Walks up to the root. At each level, the later siblings are drawn after, and so on top
        // of, the branch holding the button.
        for (; t.parent != null; t = t.parent)
            for (int i = t.parent.childCount - 1; t.parent.GetChild(i) != t; i--)
            {
                var cover = t.parent.GetChild(i) as RectTransform;
                Image image = cover?.GetComponent<Image>();
                // Only an image stretched over its whole parent counts. A partial overlay, or an
                // image whose raycastTarget is off, lets the tap through.
                if (image != null && cover.gameObject.activeSelf && image.raycastTarget && cover.anchorMin == Vector2.zero && cover.anchorMax == Vector2.one)
                    return cover.gameObject;
            }
        return null;
    }

    static void Slide(string name, float value)
    {
        Slider slider = Named(name, 1, g => g.GetComponent<Slider>() != null)?.GetComponent<Slider>();
        // normalizedValue runs 0..1 across the slider's min..max, e.g. 0.5 on a 0..10 slider gives
        // 5.
        if (slider != null) slider.normalizedValue = value;
    }

    /// <summary>Pointer down, begin drag, drag in ten steps, end drag, with the mouse following;
    /// each goes to the nearest handler up the hierarchy, and OnMouseDown/OnMouseDrag to the object's scripts.</summary>
    static void Drag(string name, Vector2 from, Vector2 to)
    {
        GameObject go = Named(name);
        if (go == null) return;
        // One event object is reused, so delta always holds the last step's movement.
        var e = new PointerEventData { position = from, pressPosition = from };
        // The mouse is moved first, so OnMouseDown scripts that read the mouse see the start
        // point.
        Input.mousePosition = from;
        Handler<IPointerDownHandler>(go)?.OnPointerDown(e);
        Message(go, "OnMouseDown");
        Handler<IBeginDragHandler>(go)?.OnBeginDrag(e);
        // Ten equal steps, the tenth landing exactly on the end point, e.g. (0,0) to (100,0) moves
        // 10 pixels a step.
        for (int i = 1; i <= 10; i++)
        {
            Vector2 p = Vector2.Lerp(from, to, i / 10f);
            e.delta = p - e.position;
            e.position = p;
            Input.mousePosition = p;
            Handler<IDragHandler>(go)?.OnDrag(e);
            Message(go, "OnMouseDrag");
        }
        // Ends with end drag only; no pointer up or OnMouseUp is sent.
        Handler<IEndDragHandler>(go)?.OnEndDrag(e);
    }

    static T Handler<T>(GameObject go) where T : class
    {
        // The nearest ancestor holding a T wins, starting with the object itself. Returns null
        // when none up to the root has one.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T h = t.GetComponents<MonoBehaviour>().OfType<T>().FirstOrDefault();
            if (h != null) return h;
        }
        return null;
    }

    static void Message(GameObject go, string method)
    {
        // Every script on the object that declares the method, public or not, is called with no
        // arguments.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            mb.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.Invoke(mb, null);
    }

    /// <summary>Two fingers about the screen centre moving apart (or together) by pixels for one frame.</summary>
    static void Pinch(float pixels)
    {
        var c = new Vector2(Screen.width / 2f, Screen.height / 2f);
        // The fingers are never closer than 400 px. Each one moves by half the amount, e.g. pinch
        // 100 puts them at centre ±250 having moved 50 outward, and pinch -100 puts them at ±200
        // having moved 50 inward.
        float half = 200 + Math.Max(0, pixels) / 2, moved = pixels / 2;
        Input.SetTouches(
            new Touch { fingerId = 0, phase = TouchPhase.Moved, position = c - new Vector2(half, 0), deltaPosition = new Vector2(-moved, 0) },
            new Touch { fingerId = 1, phase = TouchPhase.Moved, position = c + new Vector2(half, 0), deltaPosition = new Vector2(moved, 0) });
    }
}
