// The start: with no engine here, this console program does the Unity player's part for Main. It starts
// Main, runs the frame loop and turns typed lines into clicks, pointer events and screen dumps.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using DG.Tweening;
using GameKit;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Typed lines pass from the reader thread to the frame loop on the main thread through this
    /// queue, so the two threads can share it without a lock.
    /// </summary>
    static ConcurrentQueue<string> lines_ = new ConcurrentQueue<string>();

    public static int Main(string[] args)
    {
        global::Main main = new GameObject("Main").AddComponent<global::Main>();
        IBehavior behavior = main;
        // Awake and then Start run once, in that order, before the first frame.
        behavior.Awake();
        behavior.Start();

        Thread reader = new Thread(() =>
        {
            string line;
            while (null != (line = Console.ReadLine()))
            {
                lines_.Enqueue(line);
            }
            // When input ends, a quit command is queued, so the loop still shuts down through
            // OnApplicationQuit.
            lines_.Enqueue("quit");
        });
        // A background thread does not keep the process alive once Main returns, even while it is
        // blocked in ReadLine.
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        double fixed_time = 0;
        while (true)
        {
            string command;
            // All queued commands run before the frame is checked, so their effects are seen by
            // this frame's Update.
            while (lines_.TryDequeue(out command))
            {
                if (!run(command.Trim()))
                {
                    ((IApplication)main).OnApplicationQuit();
                    return 0;
                }
            }

            // The frame length comes from targetFrameRate, or from 60 per second when that is zero
            // or less; at 30 it is 1/30, about 0.0333 s.
            double frame = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            double now = clock.Elapsed.TotalSeconds;
            if (now - last < frame)
            {
                // Sleeps until the next frame is due, rounded up to whole milliseconds, then goes
                // back to check for commands.
                Thread.Sleep((int)Math.Ceiling((last + frame - now) * 1000));
                continue;
            }

            // deltaTime is the real time since the last frame, so a slow frame gives one larger
            // step.
            Time.deltaTime = (float)(now - last);
            last = now;
            behavior.Update();
            // fixed_time carries leftover time between frames. If fixedDeltaTime were 0.02 and
            // frames took 0.05 s, the first frame would run FixedUpdate twice and keep 0.01, and
            // the next would have 0.06 and run it three times.
            for (fixed_time += Time.deltaTime; fixed_time >= Time.fixedDeltaTime; fixed_time -= Time.fixedDeltaTime)
            {
                behavior.FixedUpdate();
            }
            // Tweens advance after Update and FixedUpdate, so LateUpdate sees their new values.
            DOTween.ManualUpdate(Time.deltaTime, Time.deltaTime);
            behavior.LateUpdate();
        }
    }

    /// <summary>
    /// Carries out one typed line; false when the program is to end.
    /// </summary>
    static bool run(string line)
    {
        // Null separators split on whitespace, and dropping empty entries keeps repeated spaces
        // from making empty words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        float x = 0, y = 0;
        // A point needs exactly two numbers after the verb. They are read with the invariant
        // culture, so a dot is always the decimal mark.
        bool has_point = words.Length == 3
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        if (verb == "quit")
            return false;

        // A click with no path, or with more than one word after it, falls through to the usage
        // line.
        if (verb == "click" && words.Length == 2)
            click(words[1]);
        else if (verb == "screen")
            screen();
        else if (has_point && (verb == "down" || verb == "drag" || verb == "up" || verb == "tap"))
            pointer(verb, x, y);
        else
            Console.WriteLine("commands: click <path> | down x y | drag x y | up x y | tap x y | screen | quit");
        return true;
    }

    static void click(string path)
    {
        // The first button whose path equals the given one, or ends with it after a slash, is
        // clicked. So "Play" matches "Canvas/Menu/Play" but not "Canvas/Menu/Replay".
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            string full = pathOf(button.transform);
            if (full == path || full.EndsWith("/" + path))
            {
                button.onClick.Invoke();
                return;
            }
        }
        Console.WriteLine("no such button is showing: " + path);
    }

    /// <summary>
    /// Sends the event to every active, enabled component that handles it; tap is down then up.
    /// </summary>
    static void pointer(string verb, float x, float y)
    {
        PointerEventData data = new PointerEventData();
        data.position = new Vector2(x, y);
        // For a tap, each target gets down and then up before the next target gets anything.
        foreach (Behaviour target in UnityEngine.Object.FindObjectsOfType<Behaviour>())
        {
            if (!target.enabled)
                continue;

            if ((verb == "down" || verb == "tap") && target is IPointerDownHandler)
                ((IPointerDownHandler)target).OnPointerDown(data);
            if (verb == "drag" && target is IDragHandler)
                ((IDragHandler)target).OnDrag(data);
            if ((verb == "up" || verb == "tap") && target is IPointerUpHandler)
                ((IPointerUpHandler)target).OnPointerUp(data);
        }
    }

    static void screen()
    {
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
        {
            print(canvas.transform);
        }
    }

    /// <summary>
    /// One line an active object: its path, its text or sprite name, and its anchoredPosition.
    /// </summary>
    static void print(Transform node)
    {
        // Returning before the loop over children leaves out the whole subtree of an inactive
        // object.
        if (!node.gameObject.activeSelf)
            return;

        Text text = node.GetComponent<Text>();
        Image image = node.GetComponent<Image>();
        string shown = "";
        // Text is shown in place of a sprite when an object has both, and newlines are escaped so
        // each object stays on one line.
        if (null != text)
            shown = " \"" + text.text.Replace("\n", "\\n") + "\"";
        else if (null != image && null != image.sprite)
            shown = " [" + image.sprite.name + "]";
        // Every object under a canvas must have a RectTransform, or this cast throws.
        Console.WriteLine(pathOf(node) + shown + " " + ((RectTransform)node).anchoredPosition);

        for (int i = 0; i < node.childCount; i++)
        {
            print(node.GetChild(i));
        }
    }

    static string pathOf(Transform node)
    {
        // Builds the path from the root down by recursing through parents, giving for example
        // Canvas/Menu/Play.
        return null == node.parent ? node.gameObject.name : pathOf(node.parent) + "/" + node.gameObject.name;
    }
}
