/*
 * Exercises GameKit through the stub engine: the ads config lookup, encrypted save and load, JSON
 * flattening, the timer manager, A* on a grid, the hex-to-pixel layout, language switching and
 * mouse-driven touch events. Several tests share process-wide state (GameGlobalData and InputMgr
 * through Get, Application.persistentDataPath, the static Input arrays). The save test points the
 * data path at a fresh temp folder first. The input test restores Input and unbinds its recorder
 * in a finally block, so a failed assertion leaves nothing bound for other tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameKit;
using GameKit.HexKit;
using LitJson;
using UnityEngine;
using Xunit;

public class GameKitTests
{
    [Fact]
    public void adsConfigLoadsByPath()
    {
        // The lookup takes a slash-separated key, and a key with no entry gives "*".
        Assert.Equal("YOUR_HEYZAP_PUBLISHER_ID", GameGlobalInfo.Get().load("ads/heyzap_publisher_id"));
        Assert.Equal("*", GameGlobalInfo.Get().load("ads/none"));
    }

    [Fact]
    public void saveDataRoundTripsEncrypted()
    {
        // A fresh temp folder holds no save file, so the first Load gives the defaults: high_score
        // 0 and is_music true.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Clearing the held instance makes Load read from disk and not from memory.
        GameGlobalData.Set(null);
        GameGlobalData.Load();
        Assert.Equal(0, GameGlobalData.Get().data.high_score);
        Assert.True(GameGlobalData.Get().data.is_music);

        GameData data = GameGlobalData.Get().data;
        data.high_score = 42;
        data.is_music = false;
        data.ad = false;
        GameGlobalData.Save();
        GameGlobalData.Set(null);
        GameGlobalData.Load();

        data = GameGlobalData.Get().data;
        Assert.Equal(42, data.high_score);
        Assert.False(data.is_music);
        Assert.False(data.ad);

        // The saved file is named "data". It must not be readable JSON, and a different
        // 32-character key must fail to decrypt it.
        string text = File.ReadAllText(Path.Combine(Application.persistentDataPath, "data"));
        Assert.DoesNotContain("high_score", text);
        Assert.ThrowsAny<Exception>(() => JsonMapper.ToObject(text));
        Assert.ThrowsAny<Exception>(() => Securer.AES.decrypt("ANOTHER_32_CHARACTER_KEY________", text));
    }

    [Fact]
    public void getDictionaryFlattensStringLeaves()
    {
        // Only string leaves are collected, under keys joined by "/" after the "k" prefix. That
        // gives k/a/b, k/a/c/d and k/e, for a count of 3; the number n and the array l are
        // skipped.
        JsonData json = JsonMapper.ToObject("{\"a\": {\"b\": \"x\", \"n\": 1, \"c\": {\"d\": \"y\"}}, \"e\": \"z\", \"l\": [\"w\"]}");
        Dictionary<string, string> flat = new Dictionary<string, string>();
        json.GetDictionary("k", ref flat);

        Assert.Equal(3, flat.Count);
        Assert.Equal("x", flat["k/a/b"]);
        Assert.Equal("y", flat["k/a/c/d"]);
        Assert.Equal("z", flat["k/e"]);
    }

    /// <summary>
    /// The name lets findTimer locate the timer, and completion appends that name to the log, so
    /// the order of firing can be checked.
    /// </summary>
    static Timer timer(string name, float seconds, List<string> log)
    {
        Timer t = new Timer().setTimer(seconds).setComplete(() => log.Add(name));
        t.name = name;
        return t;
    }

    [Fact]
    public void timersRunOnceInOrder()
    {
        List<string> log = new List<string>();
        TimerMgr mgr = TimerMgr.Create();
        mgr.push(timer("a", 0.1f, log));
        mgr.push(timer("b", 0.05f, log));
        mgr.push(timer("c", 0.1f, log));

        // Elapsed time after each step is 0.03, 0.06, 0.09 and 0.12. So b (0.05) fires on the
        // second step, and a and c (0.1) both fire on the fourth, in the order they were pushed.
        mgr.fixedUpdate(0.03f);
        Assert.Empty(log);
        mgr.fixedUpdate(0.03f);
        Assert.Equal(new[] { "b" }, log);
        mgr.fixedUpdate(0.03f);
        Assert.Equal(new[] { "b" }, log);
        mgr.fixedUpdate(0.03f);
        Assert.Equal(new[] { "b", "a", "c" }, log);
        Assert.Null(mgr.findTimer("a"));
        Assert.Null(mgr.findTimer("c"));

        // Finished timers are removed, so even a long step fires nothing again.
        mgr.fixedUpdate(1);
        Assert.Equal(3, log.Count);
    }

    [Fact]
    public void completeAllRunsOrDropsPending()
    {
        List<string> log = new List<string>();
        TimerMgr mgr = TimerMgr.Create();
        mgr.push(timer("a", 5, log));
        mgr.push(timer("b", 5, log));
        // With true, every pending completion runs at once in push order; with false, as used with
        // c below, the timers are dropped without calling their completions.
        mgr.completeAll(true);
        Assert.Equal(new[] { "a", "b" }, log);
        mgr.fixedUpdate(0.1f);
        Assert.Null(mgr.findTimer("a"));

        mgr.push(timer("c", 0.1f, log));
        mgr.completeAll(false);
        mgr.fixedUpdate(1);
        Assert.Equal(2, log.Count);
        Assert.Null(mgr.findTimer("c"));
    }

    [Fact]
    public void disabledTimersDoNotAdvance()
    {
        List<string> log = new List<string>();
        TimerMgr mgr = TimerMgr.Create();
        mgr.push(timer("a", 0.1f, log));
        // While the manager is disabled, the 1 second passes without counting. After enable, a
        // still needs its full 0.1.
        mgr.disable();
        mgr.fixedUpdate(1);
        Assert.Empty(log);
        mgr.enable();
        mgr.fixedUpdate(0.1f);
        Assert.Equal(new[] { "a" }, log);

        mgr.push(timer("x", 0.1f, log));
        mgr.push(timer("y", 0.1f, log));
        // Only x is paused. y fires after 0.2, and x's time starts counting only after enable: it
        // has not fired at 0.06 and fires at 0.12.
        mgr.disable("x");
        mgr.fixedUpdate(0.2f);
        Assert.Equal(new[] { "a", "y" }, log);
        mgr.enable("x");
        mgr.fixedUpdate(0.06f);
        Assert.Equal(2, log.Count);
        mgr.fixedUpdate(0.06f);
        Assert.Equal(new[] { "a", "y", "x" }, log);
    }

    class Cell : AStar.INode
    {
        public int x { get; set; }
        public int y { get; set; }
        public int g { get; set; }
        public int h { get; set; }
        /// <summary>
        /// The search orders cells by f = g + h through CompareTo.
        /// </summary>
        public int f { get { return g + h; } }
        public AStar.INode parent { get; set; }
        public AStar.NodeType type { get; set; }

        /// <summary>
        /// Resets the per-search fields but keeps a closed cell closed, so walls survive between
        /// searches.
        /// </summary>
        public void initNode()
        {
            g = 0;
            h = 0;
            parent = null;
            if (AStar.NodeType.Close != type)
                type = AStar.NodeType.Open;
        }

        public int CompareTo(object other)
        {
            return f.CompareTo(((Cell)other).f);
        }
    }

    [Fact]
    public void aStarGoesAroundWalls()
    {
        // Indexed [y, x] over 4 rows and 5 columns. The wall is column x = 2 for rows 0 to 2,
        // leaving row 3 as the only way across.
        Cell[,] grid = new Cell[4, 5];
        for (int y = 0; y < 4; y++)
            for (int x = 0; x < 5; x++)
                grid[y, x] = new Cell { x = x, y = y, type = 2 == x && y < 3 ? AStar.NodeType.Close : AStar.NodeType.Open };
        AStar astar = new AStar();

        AStar.INode[] path = astar.search(grid, grid[0, 0], grid[0, 4]).ToArray();
        // Going around takes 3 moves down, 4 right and 3 up, which is 10 steps. The loop below
        // checks that the start is included and the goal is not, and that each node is one step
        // from the next.
        Assert.Equal(10, path.Length);
        Assert.Same(grid[0, 0], path[0]);
        Assert.Contains(grid[3, 2], path);
        AStar.INode last = grid[0, 4];
        foreach (AStar.INode node in path.Reverse())
        {
            Assert.Equal(1, Math.Abs(node.x - last.x) + Math.Abs(node.y - last.y));
            Assert.NotEqual(AStar.NodeType.Close, node.type);
            last = node;
        }

        // Closing (x 3, y 0) and (x 4, y 1) walls off both open neighbours of the goal, so the
        // search finds nothing.
        grid[0, 3].type = AStar.NodeType.Close;
        grid[1, 4].type = AStar.NodeType.Close;
        Assert.Empty(astar.search(grid, grid[0, 0], grid[0, 4]));
    }

    [Fact]
    public void hexPixelRoundTrip()
    {
        Layout pointy = new Layout(Layout.pointy, new Vector2(2, 3), new Vector2(5, -7));
        Vector2 p = pointy.toPixel(new Hex(0, 1));
        // With size (2, 3) and origin (5, -7), hex (0, 1) lands at x = 5 + √3 and y = -7 + 3 × 1.5
        // = -2.5.
        Assert.Equal(5 + Math.Sqrt(3), p.x, 4);
        Assert.Equal(-2.5, p.y, 4);

        foreach (Layout layout in new[] { pointy, new Layout(Layout.flat, new Vector2(2, 3), new Vector2(5, -7)) })
        {
            foreach (Hex hex in new[] { new Hex(0, 0), new Hex(3, -1), new Hex(-2, 5) })
            {
                FractionalHex back = layout.toHex(layout.toPixel(hex));
                Assert.Equal(hex.q, back.q, 4);
                Assert.Equal(hex.r, back.r, 4);
                // The fractional result also carries the third cube coordinate, s = -q - r.
                Assert.Equal(-hex.q - hex.r, back.s, 4);
            }
        }
    }

    [Fact]
    public void localizationSwitchesLanguages()
    {
        LocalizationMgr mgr = LocalizationMgr.Get();
        mgr.init();
        mgr.disable();
        mgr.enable();
        // English comes first, so nextSupportLanguage moves to French and then wraps back to
        // English.
        mgr.supportLanguage(Language.Create("English"), Language.Create("French"));
        mgr.setLanguage("English");
        Assert.Equal("Hello", mgr.load("ui/hello"));
        Assert.Equal("Bye", mgr.load("ui/bye"));
        Assert.Equal("*", mgr.load("ui/none"));

        Assert.Equal("French", mgr.nextSupportLanguage().name);
        Assert.Equal("Bonjour", mgr.load("ui/hello"));
        // French has no entry for ui/bye, so the lookup falls back to "*".
        Assert.Equal("*", mgr.load("ui/bye"));

        Assert.Equal("English", mgr.nextSupportLanguage().name);
        Assert.Equal("Hello", mgr.load("ui/hello"));
    }

    class Recorder : ITouch
    {
        public List<string> events = new List<string>();
        public List<InputInfo> infos = new List<InputInfo>();

        void record(string what, InputInfo info)
        {
            events.Add(what);
            // Copies the fields at each call, so later changes to the passed object can't alter
            // what was recorded.
            infos.Add(new InputInfo { start_position = info.start_position, position = info.position, delta = info.delta, timer = info.timer });
        }

        public void touchBegan(InputInfo info) { record("began", info); }
        public void touchMove(InputInfo info) { record("move", info); }
        public void touchEnded(InputInfo info) { record("ended", info); }
    }

    /// <summary>
    /// Sets mouse button 0's down, held and up flags and the pointer position in the stub Input,
    /// for the next update to read.
    /// </summary>
    static void pointer(bool down, bool held, bool up, float x, float y)
    {
        UnityEngine.Input.buttons_down[0] = down;
        UnityEngine.Input.buttons_held[0] = held;
        UnityEngine.Input.buttons_up[0] = up;
        UnityEngine.Input.mousePosition = new Vector3(x, y);
    }

    [Fact]
    public void mousePressMovesAndEnds()
    {
        Recorder recorder = new Recorder();
        InputMgr.Get().bind(recorder);
        try
        {
            pointer(true, true, false, 10, 20);
            InputMgr.Get().update(0.1f);
            pointer(false, true, false, 15, 18);
            InputMgr.Get().update(0.1f);
            pointer(false, true, false, 16, 18);
            InputMgr.Get().update(0.2f);
            pointer(false, false, true, 17, 19);
            InputMgr.Get().update(0.1f);
            pointer(false, false, false, 0, 0);
            InputMgr.Get().update(0.1f);
            pointer(true, true, false, 3, 4);
            InputMgr.Get().update(0.1f);
        }
        finally
        {
            pointer(false, false, false, 0, 0);
            InputMgr.Get().unBind(recorder);
        }

        // The frames give: press at (10, 20) began; held at (15, 18) and (16, 18) move, with
        // deltas (5, -2) and (1, 0); release at (17, 19) ended. An idle frame gives nothing, and a
        // new press began. The timer starts at 0 on began and reaches 0.1 + 0.2 = 0.3 by the
        // second move. The start position stays (10, 20) until the next press resets it to (3, 4).
        Assert.Equal(new[] { "began", "move", "move", "ended", "began" }, recorder.events);
        List<InputInfo> infos = recorder.infos;
        Assert.Equal(10, infos[0].start_position.x);
        Assert.Equal(20, infos[0].start_position.y);
        Assert.Equal(0, infos[0].timer);
        Assert.Equal(5, infos[1].delta.x);
        Assert.Equal(-2, infos[1].delta.y);
        Assert.Equal(1, infos[2].delta.x);
        Assert.Equal(0, infos[2].delta.y);
        Assert.Equal(0.3f, infos[2].timer, 4);
        Assert.Equal(10, infos[2].start_position.x);
        Assert.Equal(17, infos[3].position.x);
        Assert.Equal(19, infos[3].position.y);
        Assert.Equal(3, infos[4].start_position.x);
        Assert.Equal(0, infos[4].timer);
    }
}
