/*
 * Sets up the UI canvas and the three screen controllers and wires their callbacks to the play
 * logic. It then switches screens as a round starts, pauses, continues, ends and returns to the
 * menu. Pausing and game over disable the play logic and the gameplay UI so their updates stop.
 * Starting, replaying or continuing enables them again.
 */
using UnityEngine;
using UnityEngine.UI;
using GameKit;

public class PushGame : Game 
{
    public PushPlay gameplay;
    public GameplayViewController gui_gameplay;
    public GameOverViewController gui_gameover;
    public MainViewController gui_main;

    public override void init()
    {
        base.init();

        UIRoot gui_root = GUIMgr.Get().createRoot("GUI_ROOT");

        gui_root.canvas.renderMode = RenderMode.ScreenSpaceCamera;
        gui_root.canvas.worldCamera = Camera.main;
        gui_root.canvas.pixelPerfect = true;
        gui_root.canvas.planeDistance = 10;
        gui_root.scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        // Scales the UI from a 300 by 450 reference and matches height only, since
        // matchWidthOrHeight is 1.
        gui_root.scaler.referenceResolution = new Vector2(300, 450);
        gui_root.scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        gui_root.scaler.matchWidthOrHeight = 1;

        gui_gameplay = UIController.Create<GameplayViewController>(gui_root);
        gui_gameplay.root_canvas = gui_root.canvas;
        gui_gameplay.onPause += pauseGame;
        gui_gameplay.hide();

        gui_main = UIController.Create<MainViewController>(gui_root);
        gui_main.onStart += startGame;
        gui_main.onContinue += continueGame;
        gui_main.show();
        gui_main.selectMode(MainViewController.GameMode.ready);

        gui_gameover = UIController.Create<GameOverViewController>(gui_root);
        gui_gameover.hide();
        gui_gameover.onReplay += replayGame;
        gui_gameover.onBack += backMain;

        gameplay = new PushPlay();
        gameplay.init();
        gameplay.onGameOver += overGame;
        gameplay.gui_gameplay = gui_gameplay;
        updates.Add(gameplay);
        updates.Add(gui_gameplay);

        // Nothing plays until startGame enables these.
        gameplay.disable();
        gui_gameplay.disable();


        AudioMgr.Get().playMusic("background", true, 0.4f);
    }

    public void startGame()
    {
        gameplay.enable();
        gui_gameplay.enable();
        gui_main.hide(true, 0.45f);
        gui_gameplay.show(true, 0.45f);
        gameplay.start();
    }

    public void replayGame()
    {
        gui_gameover.hide();
        // start resets the board itself, so a replay begins with a fresh grid.
        gameplay.start();
        gameplay.enable();
        gui_gameplay.enable();
    }

    public void pauseGame()
    {
        gui_gameplay.hide(true, 0.45f);
        gui_main.show(true, 0.45f);
        gui_gameplay.disable();
        // Disabling leaves the board as it is, so continueGame resumes the same round.
        gameplay.disable();

        gui_main.selectMode(MainViewController.GameMode.pause);
    }

    public void continueGame()
    {
        gui_main.hide(true, 0.45f);
        gui_gameplay.show(true, 0.45f);
        gui_gameplay.enable();
        gameplay.enable();
    }

    public void overGame()
    {
        gameplay.disable();
        gui_gameplay.disable();

        gui_gameover.show();

        // Reads the round's score from the gameplay UI. setHighScore keeps the old best unless
        // this score is higher, and the result is saved at once.
        int score = gui_gameplay.cache_score;
        bool best = GameGlobalData.Get().data.setHighScore(score);
        int high_score = GameGlobalData.Get().data.high_score;

        gui_gameover.setScore(score, high_score);

        GameGlobalData.Save();
    }

    public void backMain()
    {
        gui_gameplay.hide(true, 0.45f);
        gui_main.show(true, 0.45f);
        // Gameplay stays disabled from overGame, so the next round begins from the main menu.
        gui_gameover.hide();

        gui_main.selectMode(MainViewController.GameMode.ready);
    }

    public override void destroy()
    {
        base.destroy();
    }
}
