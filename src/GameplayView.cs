/*
 * Builds the in-game screen from a prefab and looks up its parts: the score label, pause button,
 * tip panel, selection handle and guide, plus the playground node that tiles are parented under.
 */
using UnityEngine;
using GameKit;
using UnityEngine.UI;

public class GameplayView : UIView
{
    public Text score;

    public RectTransform node_tip;
    public Text tip_label;

    public RectTransform node_ground;
    public RectTransform select_handle;
    public RectTransform guide;

    public Button pause;

    public GameplayView()
    {
    }

    public override void init()
    {
        base.init();

        this.root = UnityExten.Instance(AssetsMgr.Get().cache.getObject("views/GameplayView")).GetComponent<RectTransform>();

        // PushPlay.growUp attaches every new tile object under this node, so tile positions are
        // relative to it.
        node_ground = this.root.Find("playground").GetComponent<RectTransform>();
        score = this.root.Find("score").GetComponent<Text>();
        pause = this.root.Find("pause").GetComponent<Button>();
        select_handle = this.root.Find("select_handle").GetComponent<RectTransform>();
        node_tip = this.root.Find("node_tip").GetComponent<RectTransform>();
        // The tip's Text is looked up under node_tip rather than under root.
        tip_label = node_tip.Find("Text").GetComponent<Text>();
        guide = this.root.Find("guide").GetComponent<RectTransform>();

        node_tip.gameObject.UnActively();
    }

    public override void autoLayout()
    {
        base.autoLayout();

        // Runs after the base layout and does nothing until init has set root.
        if (null == root)
            return;

        this.root.Reset();
        // Stretches the screen over its whole parent with no padding.
        this.root.setAnchor(UIAnchor.StretchStretch)
                     .setPivot(UIPivot.MiddleCenter)
                     .setPading(0, 0, 0, 0);
    }
}
