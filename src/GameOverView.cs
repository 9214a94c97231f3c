/*
 * Builds the game-over screen from a prefab and exposes its three buttons and two score labels;
 * the controller subscribes to the buttons and fills in the labels.
 */
using UnityEngine;
using GameKit;
using UnityEngine.UI;

public class GameOverView : UIView
{
    public Button replay, games, back;
    public Text high_score, score;

    public GameOverView()
    {
    }

    public override void init()
    {
        base.init();

        // The child paths below must match the prefab's hierarchy.
        this.root = UnityExten.Instance(AssetsMgr.Get().cache.getObject("views/GameOverView")).GetComponent<RectTransform>();

        replay     = root.Find("node_func/replay").GetComponent<Button>();
        games      = root.Find("node_func/games").GetComponent<Button>();
        back       = root.Find("node_func/back").GetComponent<Button>();
        high_score = root.Find("board/high_score").GetComponent<Text>();
        score      = root.Find("board/score").GetComponent<Text>();
    }

    public override void autoLayout()
    {
        // Layout is skipped until init has created root.
        if (null == root)
            return;

        root.Reset();
        root.setAnchor(UIAnchor.StretchStretch).setPivot(UIPivot.MiddleCenter).setPading(0, 0, 0, 0);
    }

    /// <summary>
    /// Implemented by the controller, which binds each method to one button.
    /// </summary>
    public interface IHandle
    {
        void replayEvent();
        void backEvent();
        void showMoreGamesEvent();
    }
}
