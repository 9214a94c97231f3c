/*
 * Controls the main menu: button clicks go to handlers that raise onStart or onContinue, slide the
 * function and settings panels, or toggle music. selectMode shows either the start or the continue
 * button, and show refreshes the high score before revealing the view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GameKit;
using DG.Tweening;

public class MainViewController : UIController,MainView.IHandle
{
	public enum GameMode
	{
		ready,
		pause
	}


	public MainView view;


	public Callback onStart;
	public Callback onContinue;


	public override void init ()
	{
		base.init ();
		view = createMainView<MainView>();

		view.start.onClick.AddListener (startEvent);
		view.leadboard.onClick.AddListener (showLeadboardEvent);
		view.setting.onClick.AddListener (showSettingEvent);
		view.games.onClick.AddListener (showGamesEvent);
		view.music.onClick.AddListener (setMusicEvent);
		view.ads.onClick.AddListener (buyNoAdsEvent);
		view.close_setting.onClick.AddListener (hideSettingEvent);
		view.restore.onClick.AddListener (restoreEvent);
		view.continue_game.onClick.AddListener (continueGameEvent);

		// Integer arithmetic gives the screen width in units where the height is 450, truncated:
		// 1080 by 1920 gives 486000 / 1920 = 253. The settings panel waits that far to the right.
		float sw = Screen.width*450/Screen.height;
		view.node_func.setAnchoredPositionX (0);
		view.node_setting.setAnchoredPositionX (sw);
		updateMusicButton ();
	}


	//选择模式
	public void selectMode(GameMode mode)
	{
		if(mode == GameMode.ready)
		{
			view.start.gameObject.Actively ();
			view.continue_game.gameObject.UnActively ();
		}
		else
		{
			view.continue_game.gameObject.Actively ();
			view.start.gameObject.UnActively ();
		}
	}

	//设置高分
	public void setHighScore(int score)
	{
		// A score of 0 or less hides the label instead of showing 0.
		if(score > 0)
		{
			view.high_score.gameObject.Actively ();
			view.high_score.text = score.ToString ();
		}
		else
		{
			view.high_score.gameObject.UnActively ();
		}
	}


	//界面曝光
	public override void show(bool anim = false, float duration = 0)
	{
		setHighScore (GameGlobalData.Get().data.high_score);

		// Finishes a slide-out still running first, so its end cannot deactivate the view later.
		main_view.root.DOKill (true);
		main_view.root.gameObject.Actively ();
		if (anim)
		{
			// No start position is set, so the slide begins wherever the root currently sits.
			main_view.root.DOAnchorPosY (0, duration);
		}
		else
		{
			main_view.root.setAnchoredPositionY (0);	
		}
	}


	public void restoreEvent()
	{


	}


	public void continueGameEvent()
	{
		if(onContinue != null)
		{
			onContinue ();
		}
	}

	public void showSettingEvent()
	{
		updateMusicButton ();
		float sw = Screen.width*450/Screen.height;
		view.node_func.DOAnchorPosX(-sw,0.45f);
		// The settings panel is snapped to the right first so it always slides in from there while
		// the function panel slides out to the left.
		view.node_setting.setAnchoredPositionX (sw);
		view.node_setting.DOAnchorPosX (0, 0.45f);
	}

	public void hideSettingEvent()
	{
		float sw = Screen.width*450/Screen.height;
		view.node_func.DOAnchorPosX (0,0.45f);
		view.node_setting.DOAnchorPosX (sw,0.45f);
	}


	public void buyNoAdsEvent()
	{


	}


	public void startEvent()
	{
		if(onStart != null)
		{
			onStart ();
		}
	}


	public void setMusicEvent()
	{
		GameGlobalData.Get().data.setMusic ();
		updateMusicButton ();
		// Data is saved only after the new setting has been applied to audio and the icon.
		GameGlobalData.Save ();
	}


	public void updateMusicButton()
	{
		// The one is_music flag is passed to both setAudio and setMusic, and also picks the icon
		// from the "Atlas/ui" atlas.
		AudioMgr.Get ().setAudio (GameGlobalData.Get().data.is_music);
		AudioMgr.Get ().setMusic (GameGlobalData.Get().data.is_music);
		string icon_name = GameGlobalData.Get ().data.is_music ? "music_on" : "music_off";
		view.music.transform.Find ("Image/Image").GetComponent<Image> ().sprite = AssetsMgr.Get().cache.getAtlas("Atlas/ui").GetSprite(icon_name);
	}

	//排行榜
	public void showLeadboardEvent()
	{
	}

	public void showGamesEvent()
	{
	}
}
