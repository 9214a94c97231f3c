/*
 * Drives the gameplay screen: touches on the ground node move a selection handle that snaps to a
 * column, and releasing reports that column through onSelect. Points are counted in cache_score
 * and shown by tweening score up to it. fixedUpdate counts calls while not locked and, every
 * 14000, shows an eight-second countdown before an incentivized ad; the ad's hide event re-enables
 * play if a game is running.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameKit;
using Heyzap;

public class GameplayViewController : UIController
{
	public GameplayView view;
	public Canvas root_canvas;
	public UIEventListener listener;
	public Callback<int> onSelect;
	public Callback onPause;

	public Tweener tweener;

	public int score;
	public int cache_score;
	public int play_timer;
	public int ads_timer;

	public bool playing;


	public override void init()
	{
		base.init();

		view = createMainView<GameplayView>();

		GameObject ground = view.node_ground.gameObject;
		listener = UIEventListener.Get(ground);
		listener.onPointerDown += onHandle;
		listener.onDrag += onMoveHandle;
		listener.onPointerUp += offHandle;
		view.pause.onClick.AddListener (pauseEvent);

		view.select_handle.gameObject.UnActively ();
		// Ad display events arrive in AdCallback, where only the "hide" state is acted on.
		HZIncentivizedAd.SetDisplayListener(AdCallback);
	}


	public void reset()
	{
		cache_score = 0;
		score = 0;
		view.score.text = "0";
		// Clears the column listener, so the owner must assign onSelect again after each reset.
		onSelect = null;
	}


	public void gameover()
	{
		if(tweener != null)
		{
			tweener.Kill ();
		}
		view.score.text = "Game Over";
		playing = false;
	}


	//暂停
	public void pauseEvent()
	{
		if(onPause != null)
		{
			onPause();
		}
	}



	public override void fixedUpdate (float dt)
	{
		if(locked)
		{
			return;
		}

		play_timer++;
		if(play_timer >= 14000)
		{
			play_timer = 0;

			if (HZIncentivizedAd.IsAvailable())
			{
				// Disabled only while an ad is coming; endAds enables it again when the ad closes.
				disable ();
				ads_timer = 8;
				view.node_tip.gameObject.Actively ();
				// Tweens ads_timer from 8 to 0 over 8 seconds, refreshing the tip text on each
				// update and showing the ad on completion.
				DOTween.To(() => ads_timer, (end) => ads_timer = end, 0,8).OnUpdate(updateAdsTimer).OnComplete(playAds);
			}
		}

	}


	//广告
	public void AdCallback(string state, string tag)
	{
		if (state == "hide") endAds ();
	}


	public void hideGuide()
	{
		view.guide.gameObject.UnActively ();
	}


	public void updateAdsTimer()
	{
		view.tip_label.text = string.Format("<color=red>{0}</color> seconds later.\nit will enter the advertising time!",ads_timer);
	}

	public void playAds()
	{
		view.node_tip.gameObject.UnActively ();
		HZIncentivizedAd.Show();
		// Requests the next ad after showing this one so IsAvailable can be true on a later cycle.
		HZIncentivizedAd.Fetch ();
	}


	public void endAds()
	{
		if(playing)
		{
			enable ();
		}
	}
		
	public void addScore()
	{
		cache_score++;
	}

	public void reflashScore()
	{
		if(tweener != null)
		{
			tweener.Kill ();
		}
		// The old tween is killed first so two tweens never write score at once; the new one
		// starts from the currently shown value and reaches cache_score in 0.6 seconds.
		tweener = DOTween.To(() => score, (x) => score = x, cache_score,0.6f).OnUpdate(updateScore);
	}

	//更新
	public void updateScore()
	{
		view.score.text = score.ToString ();
	}
		
	public void setOn()
	{
		listener.enabled = true;
	}

	public void setOff()
	{
		listener.enabled = false;
	}




	//界面曝光
	public override void show(bool anim = false, float duration = 0)
	{
		showAds ();
		// Finishes a slide-out still running first, so its end cannot deactivate the view later.
		main_view.root.DOKill (true);
		main_view.root.gameObject.Actively ();
		if (anim)
		{
			// Animated shows start 450 units below and slide up to 0.
			main_view.root.setAnchoredPositionY (-450);
			main_view.root.DOAnchorPosY (0, duration);
		}
		else
		{
			main_view.root.setAnchoredPositionY (0);	
		}
	}



	//触点处理
	public void onHandle(PointerEventData eventData)
	{
		Vector2 actionPos = new Vector2(0,0);
		// Converts the screen point into view.root's local space using the canvas camera; only x
		// is used to pick a column.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(view.root,eventData.position,root_canvas.worldCamera,out actionPos);
		view.select_handle.gameObject.Actively ();
		updateSelectHandle (actionPos.x);
	}


	public void onMoveHandle(PointerEventData eventData)
	{
		Vector2 actionPos = new Vector2(0,0);
		RectTransformUtility.ScreenPointToLocalPointInRectangle(view.root,eventData.position,root_canvas.worldCamera,out actionPos);
		updateSelectHandle (actionPos.x);
	}


	public void offHandle(PointerEventData eventData)
	{
		Vector2 actionPos = new Vector2(0,0);
		RectTransformUtility.ScreenPointToLocalPointInRectangle(view.root,eventData.position,root_canvas.worldCamera,out actionPos);
		int column = updateSelectHandle (actionPos.x);
		view.select_handle.gameObject.UnActively ();
		if(onSelect != null)
		{
			onSelect(column);
		}
	}



	/// <summary>
	/// Clamps x to ±96, snaps to the nearest tile and returns a 0-based column by adding 3. With
	/// Tile_Size 32, x = 50 gives 1 with remainder 18 &gt; 16, so tile 2 and column 5.
	/// </summary>
	public int updateSelectHandle(float offset_x)
	{
		offset_x = offset_x<-96? -96 : offset_x;
		offset_x = offset_x>96? 96 : offset_x;
		// The cast truncates toward zero, so negatives round by the remainder below: x = -50 gives
		// -1 with remainder -18 < -16, so tile -2 and column 1.
		int x = (int)(offset_x / PushPlay.Tile_Size);
		float left = offset_x % PushPlay.Tile_Size;
		if (left > 0) 
		{
			x += left > PushPlay.Tile_Size / 2f ? 1 : 0;
		}
		if (left < 0) 
		{
			x -= left < -(PushPlay.Tile_Size / 2f) ? 1 : 0;
		}
		view.select_handle.setAnchoredPositionX (x*PushPlay.Tile_Size);

		return x + 3;
	}


	//设置广告
	public void showAds()
	{
		HZBannerAd.ShowWithOptions(new HZBannerShowOptions () {
			Position = "bottom"
		});
	}

	public void hideAds()
	{
		HZBannerAd.Hide();
	}
}
