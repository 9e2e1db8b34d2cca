/*
 * Each test builds a new Host, drives it with Do commands, and then checks GameUI's objects,
 * PlayerPrefs and the game's static fields. The constructor sends console output into a
 * StringWriter so that Printed can count the lines written on ad, share and quit. It points
 * PlayerPrefs at a new empty file and resets the statics that every Host shares. Because this
 * state is static, tests run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays one thing the game does through the example's own scene, frames and commands, on fresh PlayerPrefs.
public class GameUITests
{
	StringWriter output = new StringWriter ();
	Host host;

	public GameUITests ()
	{
		Console.SetOut (output);
		// The prefs dictionary is cached statically, so changing the path alone would keep an
		// earlier test's values; DeleteAll empties the cache, and the new file starts empty.
		PlayerPrefs.path = Path.GetTempFileName ();
		PlayerPrefs.DeleteAll ();
		HighwayGameplay.isGamePlay = false;
		WeaponBehavior.hitCount = 0;
		// Starts true so that a test can see it turned off.
		WeaponBehavior.fireButton = true;
		PlayerKinematics.diamondCount = 0;
		PlayerKinematics.speed = 0;
		PlayerKinematics.onDiamondCollision = false;
		OpponentKinematics.isCollisionWithEnemy = false;
		TrafficManager.instantiate = false;
		SelectionLevel.selectedWeaponCount = 0;
		UIStartPage.timeTex = UIStartPage.enemyTex = UIStartPage.distanceTex = 0;
	}

	/// <summary>
	/// Builds a new Host, which runs Awake and Start, then runs the given commands.
	/// </summary>
	void Start (params string[] commands)
	{
		host = new Host ();
		Run (commands);
	}

	void Run (params string[] commands)
	{
		foreach (string command in commands)
			host.Do (command);
	}

	int Printed (string text)
	{
		// Counts occurrences: splitting "ab ab" on "ab" gives three pieces, which is two matches.
		return output.ToString ().Split (text).Length - 1;
	}

	[Fact]
	public void StartSavesFirstRunDefaultsOnceShowsDiamondsBannerAndTutorialCamera ()
	{
		// Set before Start, so Awake and Start read level 7 and seven diamonds.
		PlayerPrefs.SetInt ("Diamonds", 7);
		PlayerPrefs.SetInt (UIStartPage.levelCount, 7);
		Start ();
		Assert.Equal ("false", PlayerPrefs.GetString ("levelUnlock6"));
		Assert.Equal ("False", PlayerPrefs.GetString ("SniperBuy"));
		Assert.Equal ("false", PlayerPrefs.GetString ("purchasedW"));
		Assert.False (host.ui.buyBulletPopup.activeSelf);
		Assert.False (host.ui.purchasePopUp.transform.GetChild (2).gameObject.activeSelf);
		Assert.Equal ("7", host.Currency ("DiamondsItem"));
		Assert.Equal (1, Printed ("banner ad at the bottom"));
		Assert.False (host.ui.menuCam.activeSelf);
		Assert.True (host.ui.gamePlayCam.GetComponent<Camera> ().enabled);

		// A second Host over the same prefs must keep values that already exist and show the menu
		// camera for level 1.
		PlayerPrefs.SetString ("AKBuy", "True");
		PlayerPrefs.SetString ("levelUnlock2", "true");
		PlayerPrefs.SetInt (UIStartPage.levelCount, 1);
		Start ();
		Assert.Equal ("True", PlayerPrefs.GetString ("AKBuy"));
		Assert.Equal ("true", PlayerPrefs.GetString ("levelUnlock2"));
		Assert.True (host.ui.menuCam.activeSelf);
	}

	[Fact]
	public void MenuButtonsShareAndOpenTheShopsOutsideGameplayOnly ()
	{
		// Each tap reaches only the first frame of its wait.
		Start ("click 300 40", "wait 0.1", "click 1000 40", "wait 0.1");
		Assert.Equal (1, Printed ("https://play.google.com/store/apps/details?id=com.welnerix.ultimate.highway.chase.car"));
		Assert.True (host.ui.purchaseCoinPopUp.activeSelf);
		Assert.False (host.ui.purchaseDiamondPopUp.activeSelf);
		Run ("click 1250 40", "wait 0.1");
		Assert.True (host.ui.purchaseDiamondPopUp.activeSelf);
		// During gameplay the share button is expected to do nothing, so the count stays at 1.
		Run ("set HighwayGameplay.isGamePlay true", "click 300 40", "wait 0.1");
		Assert.Equal (1, Printed ("SocialNetworks"));
	}

	[Fact]
	public void HudShowsTheRunAndTheTimerOnlyOnLevelsThreeToFive ()
	{
		// 45 frames run; the expected line shows speed 87.9 as 87 and the timer as 02 : 58.
		Start ("set WeaponBehavior.hitCount 3", "set PlayerKinematics.diamondCount 2", "set PlayerKinematics.speed 87.9",
			"set HighwayGameplay.CoinsCollected 40", "set HighwayGameplay.Gameplaystarted true", "pref level 3",
			"set HighwayGameplay.isGamePlay true", "wait 1.5", "show");
		Assert.Contains ("hits 3 | diamonds 2 | speed 87 Km/h | coins 40 | timer 02 : 58", output.ToString ());
		// Level 2 is outside three to five, so the timer's parent should go inactive.
		Run ("pref level 2", "wait 0.1", "show");
		Assert.Contains ("timer hidden", output.ToString ());
	}

	[Fact]
	public void DiamondPickupAddsAPersistedDiamond ()
	{
		Start ("set PlayerKinematics.onDiamondCollision true", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Diamonds"));
		Assert.Equal ("1", host.Currency ("DiamondsItem"));
		Assert.Contains ("Diamonds\t1", File.ReadAllText (PlayerPrefs.path));
	}

	[Fact]
	public void EnemyCollisionsEmptyTheHealthBarAndEndTheRun ()
	{
		Start ("set TrafficManager.instantiate true", "set HighwayGameplay.isGamePlay true", "set OpponentKinematics.isCollisionWithEnemy true", "wait 0.1");
		// One hit takes the bar to 0.8, compared to four decimal places; five more hits end the
		// run.
		Assert.Equal (0.8f, host.ui.healthBar.fillAmount, 4);
		Assert.True (HighwayGameplay.isGamePlay);
		for (int i = 0; i < 5; i++)
			Run ("set OpponentKinematics.isCollisionWithEnemy true", "wait 0.1");
		Assert.False (HighwayGameplay.isGamePlay);
		Assert.False (TrafficManager.instantiate);
	}

	[Fact]
	public void TimeUpEndsTheRunAndRestartsTheTimer ()
	{
		Start ("pref level 4", "set HighwayGameplay.isGamePlay true", "set PlayerKinematics.speed 90", "set GameUI.myTimer 0.5", "wait 0.1");
		Assert.False (HighwayGameplay.isGamePlay);
		Assert.Equal (0f, PlayerKinematics.speed);
		Assert.True (GameUI.timesUp);
		Assert.Equal (180f, GameUI.myTimer);
	}

	[Fact]
	public void OutOfBulletsOffersReloadForCoinsElseTellsNotEnoughCoins ()
	{
		// With 6 coins, a reload is expected to leave 1, which is too few for a second reload.
		Start ("set HighwayGameplay.Gameplaystarted true", "set HighwayGameplay.CoinsCollected 6", "set WeaponBehavior.bulletsLeft 0", "wait 0.1");
		Assert.True (host.ui.buyBulletPopup.activeSelf);
		Run ("press showButBulletsPopUp");
		Assert.Equal (100, host.ui.guns [0].GetComponent<WeaponBehavior> ().bulletsLeft);
		Assert.Equal (1, GameObject.Find ("Game").GetComponent<HighwayGameplay> ().CoinsCollected);
		Assert.True (host.ui.weaponMesh [0].animation ["Reload"].enabled);
		Assert.False (host.ui.buyBulletPopup.activeSelf);

		Run ("set WeaponBehavior.bulletsLeft 0", "wait 0.1");
		Assert.False (host.ui.buyBulletPopup.activeSelf);
		Assert.True (host.ui.notEnoughCoinForReloadPopUp.activeSelf);
		Run ("press OffPopUp");
		Assert.False (host.ui.notEnoughCoinForReloadPopUp.activeSelf);
	}

	[Fact]
	public void ClearedLevelsHideTheNextLockOnlyInTheUnlockedEnvironment ()
	{
		// Cleared flags alone keep level 2 locked until levelUnlock2 is set; the other locks stay.
		Start ("pref Level1_2Clear True", "pref Level3_1Clear True", "wait 0.1");
		Assert.True (host.ui.level2.transform.GetChild (0).gameObject.activeSelf);
		Run ("pref levelUnlock2 true", "wait 0.1");
		Assert.False (host.ui.level2.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (host.ui.level3.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (host.ui.level4.transform.GetChild (0).gameObject.activeSelf);
	}

	[Fact]
	public void ReachedGoalSavesTheLevelShowsThePopupAndStopsFire ()
	{
		// 9999 coins must not clear the level and 10000 must; clearing also sets timeScale to 0.
		Start ("pref levelUnlock1 true", "pref level 1", "set WeaponBehavior.hitCount 25", "set HighwayGameplay.CoinsCollected 9999", "wait 0.1");
		Assert.Equal ("", PlayerPrefs.GetString ("Level1_1Clear"));
		Assert.False (GameUI.missionClear);
		Run ("set HighwayGameplay.CoinsCollected 10000", "wait 0.1");
		Assert.Equal ("True", PlayerPrefs.GetString ("Level1_1Clear"));
		Assert.Equal ("Congratulation for the completion \n of Chase Attack", host.ui.leveltext.text);
		Assert.True (host.ui.levelCompletePopUp.activeSelf);
		Assert.False (WeaponBehavior.fireButton);
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void DuskDessertRunnerEndsWithTheTimeAndKeepsTimeRunning ()
	{
		// Level 5 ends with the time but keeps timeScale at 1.
		Start ("pref levelUnlock0 true", "pref level 5", "set GameUI.myTimer 0.5", "wait 0.1");
		Assert.Equal ("True", PlayerPrefs.GetString ("Level5Clear"));
		Assert.Contains ("Dusk Dessert Runner", host.ui.leveltext.text);
		Assert.True (host.ui.missionCompletePopUp.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ChallengeGoalShowsMissionComplete ()
	{
		// 1999 m is short of the 2 km goal and 2000 m meets it, with the time and enemy goals
		// already met.
		Start ("pref levelChallange true", "set UIStartPage.timeTex 120", "set UIStartPage.enemyTex 3", "set UIStartPage.distanceTex 2",
			"set GameUI.myTimer 100", "set WeaponBehavior.hitCount 3", "set UISharedData.InterfaceDistance 1999", "wait 0.1");
		Assert.False (host.ui.missionCompletePopUp.activeSelf);
		Run ("set UISharedData.InterfaceDistance 2000", "wait 0.1");
		Assert.True (host.ui.missionCompletePopUp.activeSelf);
		Assert.True (GameUI.missionClear);
	}

	[Fact]
	public void LevelFiveTurnsTheTurboShieldOn ()
	{
		Start ("wait 0.1");
		Assert.False (host.ui.ingamePage.turbo.activeSelf);
		Run ("pref level 5", "wait 0.1");
		Assert.True (host.ui.ingamePage.turbo.activeSelf);
	}

	[Fact]
	public void RewardButtonsPlayTheVideoAndTheirTimerStartsAgain ()
	{
		// The tap at 100 280 should press the reward button, which plays a video each time it is
		// available.
		Start ("set HighwayGameplay.isGamePlay true", "set WeaponBehavior.hitCount 5", "wait 1");
		host.ui.purchaseCoinPopUp.SetActive (true);
		Run ("click 100 280", "wait 0.1");
		Assert.Equal (1, Printed ("rewarded video ad"));
		Assert.True (GameUI.showBtnClicked);
		Assert.False (host.ui.purchaseCoinPopUp.activeSelf);
		Run ("wait 51", "click 100 280", "wait 0.1");
		Assert.Equal (2, Printed ("rewarded video ad"));
		Assert.True (GameUI.showDBtnClicked);
		// 10 s after that press the timer restarts; counted once a frame, the coin button is there 15 s later
		Run ("wait 25", "click 100 280", "wait 0.1");
		Assert.Equal (3, Printed ("rewarded video ad"));
	}

	[Fact]
	public void EscapeAsksToQuitCancelHidesItQuitCloses ()
	{
		// Escape is ignored during gameplay and asks to quit otherwise.
		Start ("set HighwayGameplay.isGamePlay true", "key Escape", "wait 0.1");
		Assert.False (host.ui.QuitPopUp.activeSelf);
		Run ("set HighwayGameplay.isGamePlay false", "key Escape", "wait 0.1");
		Assert.Equal (1, Printed ("interstitial ad"));
		Assert.True (host.ui.QuitPopUp.activeSelf);
		Run ("press CancelQuit");
		Assert.False (host.ui.QuitPopUp.activeSelf);
		Run ("press Quit");
		Assert.Equal (1, Printed ("Application.Quit"));
	}

	[Fact]
	public void GameOverWindowClosesMissionPopupsAndShowsTheCanvasOnce ()
	{
		Start ("set HighwayGameplay.isGamePlay true", "wait 0.1");
		host.ui.missionCompletePopUp.SetActive (true);
		host.ui.leveltext.text = "Congratulation";
		Run ("press ShowGameOverWindow");
		Assert.False (host.ui.missionCompletePopUp.activeSelf);
		Assert.Equal ("", host.ui.leveltext.text);
		Assert.True (host.ui.buttonsBar.activeSelf);
		Assert.True (host.ui.gamePlayCanvas.activeSelf);
		Assert.False (HighwayGameplay.isGamePlay);
		host.ui.gamePlayCanvas.SetActive (false);
		Run ("press ShowGameOverWindow");
		Assert.False (host.ui.gamePlayCanvas.activeSelf);
	}

	[Fact]
	public void ShowAdNowShowsItsAdsOnce ()
	{
		// Two presses should give two banners but only one interstitial.
		Start ("press showAdNow", "press showAdNow");
		Assert.Equal (2, Printed ("banner ad"));
		Assert.Equal (1, Printed ("interstitial ad"));
	}

	[Fact]
	public void CancelClosesTheShopGunNoticeAndNoAdsPopups ()
	{
		Start ();
		// Each popup is opened by hand so that one Cancel press can be shown to close all of them.
		GameObject[] popups = { host.ui.levelModePopUp, host.ui.buyGun2Popup, host.ui.purshedPopUp, host.ui.purchaseDiamondPopUp,
			host.ui.notEnoughCoinPopUp, host.ui.showCongoPopUp, host.ui.noAdsAvlaiblePopup };
		foreach (GameObject popup in popups)
			popup.SetActive (true);
		Run ("press Cancel");
		Assert.All (popups, p => Assert.False (p.activeSelf));
	}
}
