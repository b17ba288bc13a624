using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a user: runs the loop in game time and hands taps, holds and swipes
/// to the scene as its event triggers would. The start program's commands and the tests both
/// drive the game through it.
/// </summary>
public class Host
{
    public const float FrameSeconds = 1f / 60f;

    /// <summary>The panels whose being open is part of what the screen shows.</summary>
    static readonly string[] Panels =
    {
        "readybg", "readybg/giftDialog", "login", "task", "task/popup", "achievement", "achievement/popup", "shop", "set",
        "game", "game/pause", "game/overContinue", "game/overAward", "game/overOnceFree", "game/getDaoju", "game/taskFinish/taskFinishUI"
    };

    public readonly GameObject Root;

    Host(GameObject root)
    {
        Root = root;
    }

    /// <summary>A built scene, started: its first frame has run.</summary>
    public static Host Start(GameObject root)
    {
        var host = new Host(root);
        host.Wait(FrameSeconds);
        return host;
    }

    public Transform Find(string path)
    {
        Transform found = path == null ? null : Root.transform.Find(path);
        if (found == null)
        {
            throw new ArgumentException("nothing at " + path);
        }
        return found;
    }

    /// <summary>Presses the button at path, as a tap on it does; a hidden button can't be pressed.</summary>
    public void Click(string path)
    {
        Button button = Find(path).GetComponent<Button>();
        if (button == null || !button.gameObject.activeInHierarchy)
        {
            throw new ArgumentException("no button on screen at " + path);
        }
        Handle(button.onClick.Invoke);
        Wait(FrameSeconds);
    }

    PointerHandlers Pointer(string path)
    {
        PointerHandlers handlers = Find(path).GetComponent<PointerHandlers>();
        if (handlers == null || !handlers.gameObject.activeInHierarchy)
        {
            throw new ArgumentException("nothing to press on screen at " + path);
        }
        return handlers;
    }

    public void Press(string path)
    {
        PointerHandlers pressed = Pointer(path);
        Input.SetTouch(TouchPhase.Began);
        Handle(pressed.Down);
        Wait(FrameSeconds);
    }

    /// <summary>Lifts the finger: the up handler, a tap if it was down less than half a second, and a frame in which Input sees the touch end.</summary>
    public void Release(string path)
    {
        PointerHandlers handlers = Pointer(path);
        Input.SetTouch(TouchPhase.Ended);
        Handle(handlers.Up);
        EngineLoop.RunFrame(FrameSeconds);
        Input.SetTouch(null);
    }

    /// <summary>Swipes the carousel by dx with the finger down over ten frames, then lifts it.</summary>
    public void Drag(float dx)
    {
        Transform carousel = Find("readybg/GunSelectShow");
        Input.SetTouch(TouchPhase.Began);
        EngineLoop.RunFrame(FrameSeconds);
        for (int i = 0; i < 10; i++)
        {
            Input.SetTouch(TouchPhase.Moved);
            carousel.localPosition += new Vector3(dx / 10f, 0f);
            EngineLoop.RunFrame(FrameSeconds);
        }
        Input.SetTouch(TouchPhase.Ended);
        EngineLoop.RunFrame(FrameSeconds);
        Input.SetTouch(null);
    }

    /// <summary>Runs the loop for that much game time; a finger that stays down is stationary.</summary>
    public void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.RunFrame(FrameSeconds);
            if (Input.touchCount > 0)
            {
                Input.SetTouch(TouchPhase.Stationary);
            }
        }
    }

    public void Pause(bool paused)
    {
        EngineLoop.SendApplicationPause(paused);
        Wait(FrameSeconds);
    }

    /// <summary>As Unity's event system does, an exception in a handler is logged and the game goes on.</summary>
    static void Handle(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>The text of the label at path.</summary>
    public string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    public bool IsOpen(string path)
    {
        return Find(path).gameObject.activeInHierarchy;
    }

    /// <summary>The screen: each active Text under path as "path: text", then the open panels.</summary>
    public string Show(string path = null)
    {
        Transform top = string.IsNullOrEmpty(path) ? Root.transform : Find(path);
        var screen = new StringBuilder();
        foreach (Text text in Descendants(top).Select(t => t.GetComponent<Text>()).Where(t => t != null && t.gameObject.activeInHierarchy))
        {
            if (text.text.Length > 0)
            {
                screen.AppendLine(PathOf(text.transform) + ": " + text.text.Replace("\r\n", " | ").Replace("\n", " | "));
            }
        }
        foreach (Transform gun in Descendants(top).Where(g => g.GetComponent<Gun>() != null && g.gameObject.activeInHierarchy))
        {
            screen.AppendLine(PathOf(gun) + ": at " + gun.localPosition.x.ToString("F0") + "," + gun.localPosition.y.ToString("F0")
                + ", turned " + gun.localEulerAngles.z.ToString("F0") + " degrees (230 points the muzzle straight down)");
        }
        screen.AppendLine("open: " + string.Join(", ", Panels.Where(p => Root.transform.Find(p) != null && IsOpen(p))));
        return screen.ToString();
    }

    static IEnumerable<Transform> Descendants(Transform t)
    {
        yield return t;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (Transform d in Descendants(t.GetChild(i)))
            {
                yield return d;
            }
        }
    }

    /// <summary>Siblings of the same name, such as cloned tiles, are told apart by their place: name#index.</summary>
    string PathOf(Transform t)
    {
        if (t == Root.transform)
        {
            return t.name;
        }
        Transform parent = t.parent;
        int same = Enumerable.Range(0, parent.childCount).Count(i => parent.GetChild(i).name == t.name);
        string name = same > 1 ? t.name + "#" + Enumerable.Range(0, parent.childCount).First(i => parent.GetChild(i) == t) : t.name;
        return parent == Root.transform ? name : PathOf(parent) + "/" + name;
    }
}
