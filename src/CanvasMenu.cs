/*
 * Drives the main menu canvas: Start resets time and audio, shows the GSSdk banner and sequence
 * unless cts_unlock_remove_ads is set, and picks the opening panels. Button handlers toggle the
 * menu, level selection, help and exit panels, and level handlers store a level in Preferences
 * before loading scene 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class CanvasMenu : MonoBehaviour {

	public Animator mainMenuAnim;
	public GameObject pleaseWait;

	public GameObject menu;
	public GameObject levelselection;
	public GameObject help;
	public GameObject like;
	public GameObject exit;


	void Start () {

		// Time scale and audio pause outlast scene loads, so they are reset in case the menu is
		// reached from a paused game.
		Time.timeScale = 1;
		AudioListener.pause = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads")) {
			GSSdk.Instance.ShowBanner ();
			GSSdk.Instance.ShowSequence(0);
		}
		GSSdk.Instance.LogScreen ("Main menu");
		pleaseWait.SetActive (false);
		menu.SetActive (true);
		levelselection.SetActive (false);
		exit.SetActive (false);
		help.SetActive (false);
		// Bumped on each menu start; the rate prompt shows when it hits a multiple of three, e.g.
		// 5 to 6 shows it, 6 to 7 does not.
		Preferences.Instance.RateUs++;
		if (Preferences.Instance.RateUs % 3 == 0) {
			mainMenuAnim.Play ("RateUsAnim");
			like.SetActive (true);
		}
	}

	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			exit.SetActive (true);
		}
	}

	public void btnBackToMenu(){
		menu.SetActive (true);
		levelselection.SetActive (false);
	}

	public void Play(){
		menu.SetActive (false);
		levelselection.SetActive (true);
		if (!PlayerPrefsX.GetBool ("cts_unlock_remove_ads")) {
			GSSdk.Instance.ShowSequence(1);
		}
	}

	public void RemoveAdsUp(){
		Debug.Log ("Remove ADs btn pressed");
		// Buys the first good in the SoomlaTest goods list by its item id.
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods[0].ItemId);
		GSSdk.Instance.LogEvent("ButtonClick", "MainMenuScreen", "RemoveAds", 0L);
	}

	public void Help(){
		help.SetActive (true);
	}
	public void CloseHelp(){
		menu.SetActive (true);
		help.SetActive (false);
	}
	public void MoreFun(){
		Application.OpenURL (GSSdk.Instance.MoreFunURL());
	}

	public void menustart () {
		mainMenuAnim.Play ("MainMenuAnim");
	}

	public void menuback () {
		mainMenuAnim.Play ("menuback");
	}

	public void restore () {
		Soomla.Store.SoomlaStore.RestoreTransactions ();
	}

	public void Rate () {
		Application.OpenURL (GSSdk.Instance.RateUsURL());
	}

	public void Exit () {
		exit.SetActive (true);
	}

	public void YesExit () {
		Application.Quit ();
	}

	public void NoExit () {
		menu.SetActive (true);
		exit.SetActive (false);
	}

	public void Later () {
		mainMenuAnim.Play ("RateUsOut");
	}

	/// <summary>
	/// Every level button shows the wait panel, writes its level number to Preferences and loads
	/// scene 1; _1 and _1a both use level 1 and differ only in the GameManager.level2check flag.
	/// </summary>
	public void _1 () {
		pleaseWait.SetActive (true);
		GameManager.level2check = false;
		Preferences.Instance.Level = 1;
		Application.LoadLevel (1);
	}

	public void _1a () {
		pleaseWait.SetActive (true);
		Preferences.Instance.Level = 1;
		Application.LoadLevel (1);
		GameManager.level2check = true;
	}

	public void _2 () {
		pleaseWait.SetActive (true);
		Preferences.Instance.Level = 2;
		Application.LoadLevel (1);
	}


	public void _3 () {
		pleaseWait.SetActive (true);
		Preferences.Instance.Level = 3;
		Application.LoadLevel (1);
	}
	public void _4 () {
		pleaseWait.SetActive (true);
		Preferences.Instance.Level = 4;
		Application.LoadLevel (1);
	}

	public void _5 () {
		pleaseWait.SetActive (true);
		Preferences.Instance.Level = 5;
		Application.LoadLevel (1);
	}

}
