using System.IO;
using DG.Tweening;
using GameKit;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The game's singletons are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts Main as the host does, on a fresh save folder, and lets time pass as the host's frames do.
/// </summary>
public class Play
{
    public Main main;
    public PushGame game;

    public PushPlay gameplay { get { return game.gameplay; } }
    public GameplayViewController gui { get { return game.gui_gameplay; } }

    public static Play Start(string data_path = null)
    {
        Application.persistentDataPath = data_path ?? Directory.CreateTempSubdirectory().FullName;
        GameGlobalData.Set(null);
        Play play = new Play();
        play.main = new GameObject("Main").AddComponent<Main>();
        play.main.Awake();
        play.main.Start();
        play.game = (PushGame)play.main.game;
        return play;
    }

    public void wait(float seconds)
    {
        Time.deltaTime = Time.fixedDeltaTime;
        for (float t = 0; t < seconds; t += Time.fixedDeltaTime)
        {
            main.Update();
            main.FixedUpdate();
            DOTween.ManualUpdate(Time.fixedDeltaTime, Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// Taps a board column at its screen x on the default 300 x 450 screen, as the engine would:
    /// only while the listener is enabled.
    /// </summary>
    public void tap(int column)
    {
        PointerEventData data = new PointerEventData();
        data.position = new Vector2(54 + column * 32, 200);
        if (gui.listener.enabled && gui.listener.gameObject.activeInHierarchy)
        {
            gui.listener.OnPointerDown(data);
            gui.listener.OnPointerUp(data);
        }
    }

    /// <summary>
    /// Picks from one column, then pushes onto another and waits until the board has settled.
    /// </summary>
    public void move(int from, int to)
    {
        tap(from);
        wait(0.5f);
        tap(to);
        wait(1.6f);
    }

    /// <summary>
    /// Empties the board, then fills each column from row 0 on with the given colours.
    /// </summary>
    public void board(params Tile.ColorTag[][] columns)
    {
        for (int i = 0; i <= gameplay.map.column; i++)
        {
            for (int j = 0; j < gameplay.map.row; j++)
            {
                if (null != gameplay.map[i, j].element)
                    gameplay.map[i, j].element.destroy();
                gameplay.map[i, j].element = null;
            }
        }
        for (int x = 0; x < columns.Length; x++)
        {
            for (int y = 0; y < columns[x].Length; y++)
            {
                Tile tile = Tile.Create(columns[x][y]);
                UnityExten.AddChild(gui.view.node_ground, tile.obj);
                tile.transform.anchoredPosition = gameplay.map[y, x].position;
                gameplay.map[y, x].element = tile;
            }
        }
    }

    public Tile.ColorTag? at(int x, int y)
    {
        Tile tile = gameplay.map[y, x].element;
        return null == tile ? (Tile.ColorTag?)null : tile.tag_color;
    }
}
