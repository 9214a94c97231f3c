/*
 * Drives the game-over screen. It wires the view's buttons to its own handlers, which forward to
 * the onReplay and onBack callbacks set by the game. It also writes the final and best scores into
 * the labels.
 */
using UnityEngine;
using GameKit;

public class GameOverViewController
    : UIController
    , GameOverView.IHandle
{
    public GameOverView view;

    public Callback onReplay;
    public Callback onBack;

    public GameOverViewController()
    {

    }

    public override void init()
    {
        base.init();

        view = createMainView<GameOverView>();

        view.replay.onClick.AddListener(replayEvent);
        view.back.onClick.AddListener(backEvent);
        view.games.onClick.AddListener(showMoreGamesEvent);
    }

    public override void show(bool anim = false, float duration = 0)
    {
        base.show(anim, duration);

        // The root object is activated here only while the ad flag in the saved data is set.
        if (GameGlobalData.Get().data.ad)
        {
            view.root.gameObject.Actively();
        }
    }

    public override void hide(bool anim = false, float duration = 0)
    {
        base.hide(anim, duration);

        // Hiding always deactivates the root, whatever the ad flag is.
        view.root.gameObject.UnActively();
    }

    public void setScore(int score, int high_score)
    {
        view.score.text = score.ToString();
        view.high_score.text = high_score.ToString();
    }

    public void replayEvent()
    {
        // If no callback is assigned, the button does nothing.
        if (null != onReplay)
            onReplay();
    }

    public void backEvent()
    {
        if (null != onBack)
            onBack();
    }

    #region Events
    public void showMoreGamesEvent()
    {
    }
    #endregion
}
