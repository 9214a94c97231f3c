/*
 * Drives the push-and-match game through its real Main object and checks menus, board moves,
 * scoring, ads, audio and saving. Most tests start a Play on a fresh save folder, press buttons by
 * invoking their onClick, tap board columns and advance time with wait so that tweens and timers
 * finish. Board setups go through Play.board, whose arrays list each column from row 0 on. Play.at
 * reads a cell as (column, row), while gameplay.map is indexed [row, column]. Ad behaviour is
 * checked through the console text that console captures. Passing Application.persistentDataPath
 * to Play.Start reopens the same folder, so the new run sees what the earlier run saved.
 */
using System;
using System.IO;
using System.Linq;
using GameKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tile.ColorTag;

public class JobTests
{
    /// <summary>
    /// Waits half a second after pressing start, so the gameplay screen has finished sliding in (it
    /// reaches y 0 by then) before a test sets up its board.
    /// </summary>
    static Play started()
    {
        Play play = Play.Start();
        play.game.gui_main.view.start.onClick.Invoke();
        play.wait(0.5f);
        return play;
    }

    static bool shown(Component c)
    {
        // True only when the object and every parent are active, so children of a hidden screen
        // root count as not shown.
        return c.gameObject.activeInHierarchy;
    }

    static string icon(Play play)
    {
        return play.game.gui_main.view.music.transform.Find("Image/Image").GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// Checks all seven columns of row y. With full true every cell must hold a tile, and with full
    /// false every cell must be empty. A half-filled row fails both checks.
    /// </summary>
    static bool row(Play play, int y, bool full)
    {
        return Enumerable.Range(0, 7).All(x => full == (null != play.at(x, y)));
    }

    static Tile.ColorTag[] stripes(int n)
    {
        // Alternates blue and green from row 0, so no two neighbours share a colour. For example,
        // stripes(4) gives blue, green, blue, green, and stripes(10) fills rows 0 to 9.
        return Enumerable.Range(0, n).Select(i => 0 == i % 2 ? blue : green).ToArray();
    }

    static Tile.ColorTag[] one(Tile.ColorTag c)
    {
        return new[] { c };
    }

    /// <summary>
    /// Returns everything written to Console.Out while action runs, which is how the tests see the
    /// [ads] lines. The finally restores the old writer even when an assertion inside action
    /// throws.
    /// </summary>
    static string console(System.Action action)
    {
        TextWriter old = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return text.ToString();
    }

    [Fact]
    public void startShowsMenuMusicAndAds()
    {
        // Clears the clip, so the background check below can pass only if Start sets the music
        // again.
        AudioMgr.Get().music_source.clip = null;
        console(Heyzap.HZIncentivizedAd.Show);
        Play play = Play.Start();
        MainView menu = play.game.gui_main.view;

        Assert.True(shown(menu.start));
        Assert.False(shown(menu.continue_game));
        Assert.False(shown(menu.high_score));
        Assert.False(shown(play.gui.view.root));
        Assert.Equal("music_on", icon(play));
        Assert.Equal("background", AudioMgr.Get().music_source.clip.name);
        Assert.False(AudioMgr.Get().music_source.mute);
        Assert.True(Heyzap.HZIncentivizedAd.IsAvailable());
    }

    [Fact]
    public void startRoundSlidesInThreeRowsAndBanner()
    {
        Play play = Play.Start();
        RectTransform root = play.gui.view.root;
        string text = console(() =>
        {
            play.game.gui_main.view.start.onClick.Invoke();
            // Right after the click, the gameplay root is one full 450-unit screen height down; it
            // must reach 0 within 0.5 s.
            Assert.Equal(-450f, root.anchoredPosition.y);
            play.wait(0.5f);
        });

        Assert.Contains("[ads] banner shown", text);
        Assert.True(shown(root));
        Assert.Equal(0f, root.anchoredPosition.y);
        Assert.False(shown(play.game.gui_main.view.root));
        Assert.True(row(play, 0, true) && row(play, 2, true));
        Assert.True(row(play, 3, false));
    }

    [Fact]
    public void pickHoldsBottomRun()
    {
        Play play = started();
        play.board(one(red), new[] { green, green, green });
        // map is indexed [row, column], so map[0, 1] is row 0 of column 1, the cell that at(1, 0)
        // reads.
        Tile top = play.gameplay.map[0, 1].element;

        play.tap(1);
        play.wait(0.5f);

        Assert.Equal(3, play.gameplay.tile_cache.Count(t => green == t.tag_color));
        Assert.Contains(top, play.gameplay.tile_cache);
        Assert.Null(play.at(1, 0));
        Assert.Equal(red, play.at(0, 0));
        // Held tiles are expected to sit 350 units below their former cell; tiles cut off in
        // tilesCutOffFromRowZeroLeaveAndScore get the same offset.
        Assert.Equal(play.gameplay.map[0, 1].position.y - 350, top.transform.anchoredPosition.y);
    }

    [Fact]
    public void pushPutsHeldTilesAfterLastTile()
    {
        Play play = started();
        play.board(one(red), new[] { blue, green });
        play.tap(0);
        play.wait(0.5f);
        Tile held = play.gameplay.tile_cache[0];

        // Column 1 holds blue in row 0 and green in row 1, so the pushed red must land in row 2
        // and reach that cell's position within 0.35 s.
        play.tap(1);
        play.wait(0.35f);

        Assert.Equal(red, play.at(1, 2));
        Assert.Null(play.at(0, 0));
        Assert.Equal(play.gameplay.map[2, 1].position, held.transform.anchoredPosition);
    }

    [Fact]
    public void matchOfFourClearsAndCountsScoreUp()
    {
        Play play = started();
        // Columns 2 to 6 get one filler each, alternating yellow and purple, so row 0 is full and
        // no filler is red.
        play.board(new[] { blue, red, red, red }, new[] { green, red },
            one(yellow), one(purple), one(yellow), one(purple), one(yellow));
        // Moving column 1's red onto column 0 makes a run of four reds in rows 1 to 4.
        play.tap(1);
        play.wait(0.5f);
        play.tap(0);

        // Samples the score every 0.02 s for 1.6 s. Seeing 2 along the way and 4 at the end shows
        // that the score counts up rather than jumping.
        string[] shown_scores = Enumerable.Range(0, 80).Select(i =>
        {
            play.wait(0.02f);
            return play.gui.view.score.text;
        }).ToArray();

        Assert.Contains("2", shown_scores);
        Assert.Equal("4", shown_scores.Last());
        Assert.Equal(blue, play.at(0, 0));
        Assert.Null(play.at(0, 1));
        Assert.Equal(green, play.at(1, 0));
        Assert.True(play.gui.listener.enabled);
    }

    [Fact]
    public void pushWithoutMatchGrowsRowAndPool()
    {
        Play play = started();
        // board() replaces the tiles on each pass but leaves the rule alone, so all six pushes
        // count toward pool_colors, as in colourPoolGrowsByModeAndResets.
        for (int i = 0; i < 6; i++)
        {
            play.board(one(red), one(blue));
            play.move(0, 1);
        }

        // A push without a match is expected to add a full row 0. That lifts column 1's blue to
        // row 1 and the pushed red to row 2.
        Assert.True(row(play, 0, true));
        Assert.Equal(blue, play.at(1, 1));
        Assert.Equal(red, play.at(1, 2));
        Assert.Null(play.at(0, 1));
        Assert.Equal(4, play.gameplay.rule.pool_colors.Count);
    }

    [Fact]
    public void overflowEndsRoundAndSavesBest()
    {
        Play play = started();
        // Moving column 2's red onto column 1's three reds scores a match of four, while the ten
        // stripes in column 0 leave it one row short of the overflow row.
        play.board(stripes(10), new[] { red, red, red }, one(red));
        play.move(2, 1);

        GameOverView over = play.game.gui_gameover.view;
        Assert.Equal("Game Over", play.gui.view.score.text);
        Assert.True(shown(over.root));
        Assert.Equal("4", over.score.text);
        Assert.Equal("4", over.high_score.text);
        // The raw save file must not contain the field name high_score as plain text, yet a
        // restart on the same folder must still read back 4.
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "data"));
        Assert.DoesNotContain("high_score", saved);

        MainView menu = Play.Start(Application.persistentDataPath).game.gui_main.view;
        Assert.True(shown(menu.high_score));
        Assert.Equal("4", menu.high_score.text);
    }

    [Fact]
    public void pauseAndContinueKeepRound()
    {
        Play play = started();
        // Column 0 ends in blue, so the pick after continuing takes only the blue, which then
        // lands in row 0 of empty column 1.
        play.board(new[] { red, blue });
        MainView menu = play.game.gui_main.view;

        play.gui.view.pause.onClick.Invoke();
        play.wait(0.5f);
        Assert.True(shown(menu.continue_game));
        Assert.False(shown(menu.start));
        Assert.Equal(0f, menu.root.anchoredPosition.y);
        Assert.False(shown(play.gui.view.root));

        menu.continue_game.onClick.Invoke();
        play.wait(0.5f);
        Assert.False(shown(menu.root));
        Assert.Equal(0f, play.gui.view.root.anchoredPosition.y);
        Assert.False(play.gui.locked);
        play.tap(0);
        play.wait(0.5f);
        play.tap(1);
        Assert.Equal(blue, play.at(1, 0));
        Assert.Equal(red, play.at(0, 0));
    }

    [Fact]
    public void quickPauseAndContinueLeaveScreenShown()
    {
        Play play = Play.Start();
        MainView menu = play.game.gui_main.view;
        menu.start.onClick.Invoke();
        // Each press lands 0.1 s into the previous slide, before its 0.5 s tween ends. After the
        // last continue and a full 0.5 s, only the gameplay screen may be shown, at y 0.
        play.wait(0.1f);
        play.gui.view.pause.onClick.Invoke();
        play.wait(0.5f);
        Assert.True(shown(menu.root));
        Assert.False(shown(play.gui.view.root));

        menu.continue_game.onClick.Invoke();
        play.wait(0.1f);
        play.gui.view.pause.onClick.Invoke();
        play.wait(0.1f);
        menu.continue_game.onClick.Invoke();
        play.wait(0.5f);
        Assert.True(shown(play.gui.view.root));
        Assert.Equal(0f, play.gui.view.root.anchoredPosition.y);
        Assert.False(shown(menu.root));
    }

    [Fact]
    public void replayStartsNewRoundAndBackShowsMenu()
    {
        Play play = started();
        // The non-matching move of yellow from column 1 to column 2 ends the round, because column
        // 0 already fills rows 0 to 9.
        play.board(stripes(10), one(yellow));
        play.move(1, 2);
        GameOverView over = play.game.gui_gameover.view;

        string text = console(() =>
        {
            over.replay.onClick.Invoke();
            play.wait(0.5f);
        });
        Assert.Contains("[ads] interstitial ad showed", text);
        Assert.False(shown(over.root));
        // Replay must start a fresh round with score 0, rows 0 to 2 full, row 3 empty and input
        // enabled.
        Assert.Equal("0", play.gui.view.score.text);
        Assert.True(row(play, 2, true) && row(play, 3, false));
        Assert.True(play.gui.playing && play.gui.listener.enabled);

        MainView menu = play.game.gui_main.view;
        play.gui.view.pause.onClick.Invoke();
        play.wait(0.5f);
        menu.continue_game.onClick.Invoke();
        play.wait(0.5f);
        play.board(stripes(10), one(yellow));
        play.move(1, 2);
        // After a second game over, back must show the menu with start visible and continue
        // hidden.
        over.back.onClick.Invoke();
        play.wait(0.5f);
        Assert.True(shown(menu.start));
        Assert.False(shown(menu.continue_game));
        Assert.False(shown(over.root));
        Assert.False(shown(play.gui.view.root));
    }

    [Fact]
    public void musicToggleFlipsAudioIconAndSaves()
    {
        Play play = Play.Start();
        play.game.gui_main.view.music.onClick.Invoke();
        Assert.True(AudioMgr.Get().music_source.mute);
        Assert.True(AudioMgr.Get().effect_source.mute);
        Assert.Equal("music_off", icon(play));

        // Restarting on the same save folder must bring back the muted state and its icon.
        play = Play.Start(Application.persistentDataPath);
        Assert.True(AudioMgr.Get().music_source.mute);
        Assert.Equal("music_off", icon(play));

        play.game.gui_main.view.music.onClick.Invoke();
        Assert.False(AudioMgr.Get().music_source.mute);
        Assert.False(AudioMgr.Get().effect_source.mute);
        Assert.Equal("music_on", icon(play));
    }

    [Fact]
    public void rewardedAdBreakAfterCountdown()
    {
        Play play = started();
        GameplayView view = play.gui.view;
        // Advances 14000 × 0.02 = 280 seconds of game time, after which the countdown tip must be
        // up and the board locked.
        play.wait(14000 * 0.02f);

        Assert.True(shown(view.node_tip));
        Assert.True(play.gui.locked);
        Assert.InRange(play.gui.ads_timer, 1, 8);
        Assert.Contains("<color=red>" + play.gui.ads_timer + "</color> seconds later", view.tip_label.text);

        // The tip must still be up 7 seconds later and gone one second after that, once the
        // rewarded ad has been shown.
        play.wait(7);
        Assert.True(shown(view.node_tip));
        string text = console(() => play.wait(1));
        Assert.Contains("[ads] rewarded ad showed", text);
        Assert.False(shown(view.node_tip));
        Assert.False(play.gui.locked);

        // After a rewarded ad is shown directly, another 280 seconds must pass with no tip and no
        // lock.
        Heyzap.HZIncentivizedAd.Show();
        play.wait(14000 * 0.02f);
        Assert.False(shown(view.node_tip));
        Assert.False(play.gui.locked);
    }

    [Fact]
    public void settingsPanelSlidesInAndOut()
    {
        Play play = Play.Start();
        MainView menu = play.game.gui_main.view;
        // The settings button object starts inactive, but its onClick is invoked directly anyway.
        Assert.False(menu.setting.gameObject.activeSelf);

        menu.setting.onClick.Invoke();
        play.wait(0.5f);
        // Opening moves the function panel left by the 300-unit screen width and brings the
        // settings panel from 300 to 0; closing reverses both.
        Assert.Equal(-300f, menu.node_func.anchoredPosition.x);
        Assert.Equal(0f, menu.node_setting.anchoredPosition.x);

        menu.close_setting.onClick.Invoke();
        play.wait(0.5f);
        Assert.Equal(0f, menu.node_func.anchoredPosition.x);
        Assert.Equal(300f, menu.node_setting.anchoredPosition.x);
    }

    [Fact]
    public void pointerXPicksNearestColumnClamped()
    {
        GameplayViewController gui = Play.Start().gui;
        // An x of 0 maps to centre column 3, and columns are 32 units apart, as in Play.tap. A
        // point exactly half a step out (16, 48) stays with the inner column, one unit further
        // (17, 49) goes to the outer one, and far points clamp to 0 and 6.
        float[] xs = { -200, 200, 0, 16, 17, -16, -17, 48, 49, -49 };
        int[] columns = { 0, 6, 3, 3, 4, 3, 2, 4, 5, 1 };

        Assert.Equal(columns, xs.Select(gui.updateSelectHandle).ToArray());
    }

    [Fact]
    public void colourPoolGrowsByModeAndResets()
    {
        PushPlay.PlayRule rule = new PushPlay.PlayRule();
        rule.init();
        Assert.Equal(3, rule.pool_colors.Distinct().Count());

        // Cumulative push counts of 3, 6, 10, 15 and 18 must give pool sizes of 3, 4, 5, 6 and
        // back to 4, with no repeated colour.
        int[] pushes = { 3, 3, 4, 5, 3 };
        int[] sizes = { 3, 4, 5, 6, 4 };
        for (int k = 0; k < pushes.Length; k++)
        {
            for (int i = 1; i < pushes[k]; i++)
                rule.push();
            // Just before the last push of each pass, the pool must still have the previous size,
            // or the starting 3 on the first pass.
            Assert.Equal(0 == k ? 3 : sizes[k - 1], rule.pool_colors.Count);
            rule.push();
            Assert.Equal(sizes[k], rule.pool_colors.Count);
            Assert.Equal(sizes[k], rule.pool_colors.Distinct().Count());
        }

        // reset restores three colours and restarts the count, so six pushes again give 4.
        rule.reset();
        Assert.Equal(3, rule.pool_colors.Count);
        for (int i = 0; i < 6; i++)
            rule.push();
        Assert.Equal(4, rule.pool_colors.Count);
    }

    [Fact]
    public void pickStopsAtOtherColourInColumn()
    {
        Play play = started();
        // The pick from column 0 takes only the two reds above the blue, leaving column 1
        // untouched. No wait follows the tap, because the cells are expected to change at once.
        play.board(new[] { red, red, blue, red, red }, new[] { green, yellow, green, red });

        play.tap(0);

        Assert.Equal(2, play.gameplay.tile_cache.Count(t => red == t.tag_color));
        Assert.Equal(new Tile.ColorTag?[] { red, red, blue, null, null },
            Enumerable.Range(0, 5).Select(y => play.at(0, y)).ToArray());
        Assert.Equal(red, play.at(1, 3));
    }

    [Fact]
    public void pushIntoFullColumnKeepsTilesHeld()
    {
        Play play = started();
        play.board(stripes(10), one(red));
        play.tap(1);
        play.wait(0.5f);

        // Pushing onto the full ten-tile column is refused: the red stays held and input stays
        // enabled. The next tap places it in row 0 of column 2.
        play.tap(0);
        Assert.True(play.gui.listener.enabled);
        Assert.Single(play.gameplay.tile_cache);

        play.tap(2);
        Assert.Equal(red, play.at(2, 0));
    }

    [Fact]
    public void matchOfThreeStaysAndGrows()
    {
        Play play = started();
        play.board(new[] { red, red }, new[] { blue, red },
            one(green), one(yellow), one(green), one(yellow), one(green));
        // Three reds in a column score nothing. The push adds a new row 0, so the reds are
        // expected in rows 1 to 3.
        play.move(1, 0);

        Assert.Equal(0, play.gui.cache_score);
        Assert.Equal(new Tile.ColorTag?[] { red, red, red },
            Enumerable.Range(1, 3).Select(y => play.at(0, y)).ToArray());
        Assert.True(row(play, 0, true));
    }

    [Fact]
    public void tilesCutOffFromRowZeroLeaveAndScore()
    {
        Play play = started();
        // Moving column 4's red into empty column 3 puts reds in row 0 of columns 0 to 3. The blue
        // and green above column 0's red must then leave, and the score must reach 6.
        play.board(new[] { red, blue, green }, one(red), one(red), new Tile.ColorTag[0], one(red));
        Tile cut = play.gameplay.map[1, 0].element;
        play.move(4, 3);

        Assert.Equal(6, play.gui.cache_score);
        Assert.Equal("6", play.gui.view.score.text);
        Assert.Null(play.at(0, 1));
        Assert.Null(play.at(0, 2));
        Assert.Equal(play.gameplay.map[1, 0].position.y - 350, cut.transform.anchoredPosition.y);
    }

    [Fact]
    public void overflowOnlyAtRowTen()
    {
        Play play = started();
        // Nine stripes leave column 0 one row lower than in overflowEndsRoundAndSavesBest. The
        // first non-matching move lifts the column to row 9 and play continues; the second reaches
        // row 10 and ends the round.
        play.board(stripes(9), one(yellow));
        play.move(1, 2);

        Assert.True(play.gui.playing);
        Assert.NotNull(play.at(0, 9));
        Assert.False(shown(play.game.gui_gameover.view.root));

        play.move(5, 6);
        Assert.False(play.gui.playing);
        Assert.NotNull(play.gameplay.map[10, 0].element);
        Assert.True(shown(play.game.gui_gameover.view.root));
    }

    [Fact]
    public void highScoreOnlyOnGreaterScore()
    {
        GameData data = new GameData { high_score = 5 };

        // Only a score above the stored best returns true and replaces it; an equal 5 or a lower 4
        // leaves 5.
        Assert.False(data.setHighScore(5));
        Assert.False(data.setHighScore(4));
        Assert.Equal(5, data.high_score);
        Assert.True(data.setHighScore(6));
        Assert.Equal(6, data.high_score);
    }
}
