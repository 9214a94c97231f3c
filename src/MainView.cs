/*
 * Builds the main menu view from the "views/MainView" prefab and exposes its buttons, panels and
 * high score label to a controller; IHandle lists the menu events such a controller handles.
 */
using UnityEngine;
using UnityEngine.UI;
using GameKit;
using DG.Tweening;


public class MainView : UIView
{
	public interface IHandle
	{
		void startEvent();
		void showLeadboardEvent();
		void showSettingEvent();
		void showGamesEvent();
		void buyNoAdsEvent();
		void hideSettingEvent();
		void setMusicEvent();
		void restoreEvent();
	}


	public RectTransform node_func;
	public RectTransform node_setting;

	public Button start;
	public Button continue_game;
	public Button setting;
	public Button leadboard;
	public Button games;
	public Button music;
	public Button ads;
	public Button restore;
	public Button close_setting;
	public Text high_score;
	public IHandle handle;


	public override void init ()
	{
		base.init ();
		// Each Find below uses a path inside the prefab; if a path is missing, Find returns null
		// and GetComponent throws.
		root = AssetsMgr.Get().cache.getObject("views/MainView").Instance().GetComponent<RectTransform>();

		node_func = root.Find ("node_func").GetComponent<RectTransform>();
		node_setting = root.Find ("node_setting").GetComponent<RectTransform>();

		start = root.Find ("node_play/start").GetComponent<Button> ();
		continue_game = root.Find ("node_play/continue").GetComponent<Button> ();
		leadboard = root.Find ("node_func/leadboard").GetComponent<Button> ();
		games = root.Find ("node_func/moregame").GetComponent<Button> ();
		ads = root.Find ("node_setting/ads").GetComponent<Button> ();
		restore = root.Find ("node_setting/restore").GetComponent<Button> ();
		close_setting = root.Find ("node_setting/close").GetComponent<Button> ();
		high_score = root.Find ("node_play/high_score").GetComponent<Text> ();
		setting = root.Find ("node_func/setting").GetComponent<Button> ();
		music = root.Find ("node_func/music").GetComponent<Button> ();

		// The setting button starts hidden, so the settings panel it opens stays shut until code
		// activates the button.
		setting.gameObject.UnActively ();
	}


	public override void autoLayout ()
	{
		base.autoLayout ();
		root.Reset ();
		// Stretches the root over its whole parent with zero padding and a centred pivot.
		root.setAnchor(UIAnchor.StretchStretch).setPivot(UIPivot.MiddleCenter).setPading(0,0,0,0);
	}

}
