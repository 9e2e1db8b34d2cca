/*
 * Runs the in-game interface: the menu and reward buttons drawn in OnGUI, the HUD text, health bar
 * and countdown refreshed every frame in Update, and the popups for buying bullets, coins,
 * diamonds and weapons. Start resets the static flags and seeds PlayerPrefs defaults before Update
 * reads them, and Update also awards level clears by writing "LevelN_kClear" keys. Those keys
 * later decide which level buttons keep their lock overlay. Progress moves between this class and
 * others only through static fields such as WeaponBehavior.hitCount, PlayerKinematics flags,
 * myTimer and missionClear, and through PlayerPrefs strings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
public class GameUI : MonoBehaviour
{
	/// <summary>
	/// Fill runs from 0 to 1; each enemy collision in Update removes 0.2, and reaching 0 ends the
	/// run.
	/// </summary>
	public Image healthBar;
	private GameObject player;
	/// <summary>
	/// Level-select buttons; child 0 of each is the lock overlay that Update shows or hides from
	/// the stored clear flags.
	/// </summary>
	public GameObject level2, level3, level4, level5;
	/// <summary>
	/// Must be true for the timed reward button in OnGUI to appear and for an empty health bar to
	/// end the run; Start sets it to true.
	/// </summary>
	public static bool isBarEmpty;
	private RaycastHit hit;
	public GameObject FPSWeapon;
	public Text hitCountText; 								// For enemy count text.
	public Text diamondCountText;							// For Diamonds count in a life.
	public Text speedText;									// For speed travel.
	public Text coinCount;									// coin count text.
	int diamondCount;										// for zero diamond condition.

	/// <summary>
	/// Static fields keep their values across scene loads, so the flags and timers are reset here
	/// before any Update or OnGUI pass reads them.
	/// </summary>
	void Start ()
	{
		isBarEmpty = true;
		showBuyPopUp = false;
		purchaseBullet = false;
		buyAk = false;
		showBtnClicked = false;
		selectedWeaponCount = 0;
		buyBulletPopup.SetActive (false);
		notEnoughCoinPopUp.SetActive (false);
		notEnoughCoinForReloadPopUp.SetActive (false);
		buyGunPopup.SetActive (false);
		buyGun1Popup.SetActive (false);
		buyGun2Popup.SetActive (false);
		purshedPopUp.SetActive (false);
		unlockAdsPopuUpBtn.SetActive (true);
		unlockEnvPopuUpBtn.SetActive (true);
		purchasePopUp.transform.GetChild (1).gameObject.SetActive (false);
		purchasePopUp.transform.GetChild (2).gameObject.SetActive (false);
		showWindow = true;
		isShowAd = true;
		isShowAdQ = true;
		showDBtnClicked=false;
		showBtnClicked=false;
		missionClear = false;
		timesUp = false;
		distCovered = 0.0f;
		// The countdown starts at 180 seconds, which is three minutes, and Update shows it as "03
		// : 00".
		myTimer = 180.0f;
		mins = 0;
		secs = 0;
		timerToShowBtn=0;
		// Needs an object tagged "GameplayManagers" that carries a HighwayGameplay; coins and the
		// started flag are read from it every frame.
		gameplayManager = GameObject.FindGameObjectWithTag ("GameplayManagers").GetComponent<HighwayGameplay> ();
		// Shows the stored diamond total at once; Update keeps rewriting it each frame.
		currencyBar.transform.FindChild ("DiamondsItem/ValueTextField").GetComponent<UITextField> ().text = PlayerPersistentData.Instance.Diamonds + "";
		uiRoot = Manager<UIRoot>.Get ();
		uiSharedData = uiRoot.GetComponent<UISharedData>();

		okPressed = false;
		// A key that has never been written reads back empty, so these blocks seed defaults only
		// on the first run and keep later progress.
		if(PlayerPrefs.GetString("firstTime")==string.Empty)
		{
			PlayerPrefs.SetString ("levelUnlock1", "false");
			PlayerPrefs.SetString ("levelUnlock2", "false");
			PlayerPrefs.SetString ("levelUnlock3", "false");
			PlayerPrefs.SetString ("levelUnlock4", "false");
			PlayerPrefs.SetString ("levelUnlock5", "false");
			PlayerPrefs.SetString ("levelUnlock6", "false");
			PlayerPrefs.SetString ("firstTime", "false");
			PlayerPrefs.Save ();
		}
		if(PlayerPrefs.GetString("firstTimeD")==string.Empty)
		{
			PlayerPrefs.SetString ("firstTimeD", "false");
			PlayerPrefs.Save ();
		}

		// Written on every Start, so the plain "LevelNClear" branches in Update apply only after
		// other code sets this key to "true".
		PlayerPrefs.SetString ("levelUnlock0","false");
		// The weapon flags are seeded as "False" with a capital letter, unlike the other keys;
		// whatever reads them must compare that exact text.
		if(PlayerPrefs.GetString("AKBuy")==string.Empty)
		{
			PlayerPrefs.SetString ("AKBuy", "False");
		}
		if(PlayerPrefs.GetString("ShotgunBuy")==string.Empty)
		{
			PlayerPrefs.SetString ("ShotgunBuy", "False");
		}
		if(PlayerPrefs.GetString("SniperBuy")==string.Empty)
		{
			PlayerPrefs.SetString ("SniperBuy", "False");
		}
		if(PlayerPrefs.GetString("ads_removed")==string.Empty)
		{
			PlayerPrefs.SetString ("ads_removed", "false");
			PlayerPrefs.Save ();
		}
		if(PlayerPrefs.GetString("purchased")==string.Empty)
		{
			PlayerPrefs.SetString ("purchased", "false");
			PlayerPrefs.Save ();
		}
		if(PlayerPrefs.GetString("purchasedW")==string.Empty)
		{
			PlayerPrefs.SetString ("purchasedW", "false");
			PlayerPrefs.Save ();
		}
		// Writes to disk the weapon keys, whose blocks do not save on their own.
		PlayerPrefs.Save ();
		// During the tutorial, play starts straight away on the gameplay camera instead of the
		// menu camera.
		if (HighwayTutorialManager.Instance.TutorialActive) {
			menuCam.SetActive (false);//for tutorial
			gamePlayCam.GetComponent<Camera> ().enabled = true;//for tutorial
			startPage.SetActive (true);//for tutorial
		}
		startPage.SetActive (true);//for tutorial
		RewardBottomBar.SetActive (true);
		// Opens the bottom banner ad as soon as the scene starts.
		HZBannerAd.ShowWithOptions (new HZBannerShowOptions () { Position = "bottom" });
		isShieldOn = true;
		btnPressed = false;

		closeInApp = false;
	}

	/// <summary>
	/// Refills the selected weapon after the player agrees to buy bullets. The weapon comes from
	/// SelectionLevel.selectedWeaponCount, not from this class's own field of the same name.
	/// </summary>
	public void showButBulletsPopUp ()
	{
		// Sets the clip straight to 100, whatever was left in it.
		guns [SelectionLevel.selectedWeaponCount].GetComponent<WeaponBehavior> ().bulletsLeft = 100;

		// Jumping each camera reload clip to its end takes the camera out of any reload pose
		// before the weapon's own reload plays.
		fpsCam.transform.animation ["CameraReloadMP5"].normalizedTime = 1.0f;
		fpsCam.transform.animation ["CameraReloadAK47"].normalizedTime = 1.0f;
		fpsCam.transform.animation ["CameraReloadPistol"].normalizedTime = 1.0f;
		fpsCam.transform.animation ["CameraReloadSingle"].normalizedTime = 1.0f;
		fpsCam.transform.animation ["CameraSwitch"].normalizedTime = 1.0f;
		// Only indices 0 to 3 get a reload crossfade of 0.35 seconds; any other index is refilled
		// without animation.
		if (SelectionLevel.selectedWeaponCount == 0) {
			weaponMesh [0].animation.CrossFade ("Reload", 0.35f, PlayMode.StopAll);
		}
		if (SelectionLevel.selectedWeaponCount == 1) {
			weaponMesh [1].animation.CrossFade ("Reload", 0.35f, PlayMode.StopAll);
		}
		if (SelectionLevel.selectedWeaponCount == 2) {
			weaponMesh [2].animation.CrossFade ("Reload", 0.35f, PlayMode.StopAll);
		}
		if (SelectionLevel.selectedWeaponCount == 3) {
			weaponMesh [3].animation.CrossFade ("Reload", 0.35f, PlayMode.StopAll);
		}
		// The 5-coin price is charged only when at least 5 coins are held; with fewer, the refill
		// goes through for free.
		if(gameplayManager.CoinsCollected >= 5)
		{
			gameplayManager.CoinsCollected = gameplayManager.CoinsCollected - 5;
		}

		// Clearing the flag lets Update open the buy popup again the next time the clip runs dry.
		purchaseBullet = false;
		buyBulletPopup.SetActive (false);
		// Calls StopReloading by name two seconds later.
		Invoke ("StopReloading", 2.0f);
	}

	private void OffAnim()
	{
		alertPopUp.SetActive (false);
	}

	public GUISkin guiSkin;
	public static bool isShowAd;
	/// <summary>
	/// Draws immediate-mode buttons. Unity can call OnGUI several times per frame, once per GUI
	/// event, so anything that counts time must run on only one event type.
	/// </summary>
	void OnGUI ()
	{
		GUI.skin = guiSkin;

		// Outside gameplay, three square buttons sit along the top, each 6% of the screen width
		// wide; share is at 22%, coins at 75% and diamonds at 95% of the width.
		if (HighwayGameplay.isGamePlay == false) {
			// Multiplying by 223/221 keeps the button at the artwork's width-to-height ratio.
			// Clicking calls SocialNetworks.ShareURL with a fixed title and page.
			if (GUI.Button (new Rect (Screen.width * 0.22f, Screen.height * 0.02f, Screen.width * 0.06f, Screen.width * 0.06f * 223f / 221f), string.Empty, guiSkin.customStyles [2])) {
				SocialNetworks.ShareURL ("Ultimate Highway Chase", 
				"https://play.google.com/store/apps/details?id=com.welnerix.ultimate.highway.chase.car");
			}

			// Opens the diamond store. The two click flags are always set as opposites, so other
			// code can tell which currency was asked for.
			if (GUI.Button (new Rect (Screen.width * 0.95f, Screen.height * 0.02f, Screen.width * 0.06f, Screen.width * 0.06f * 223f / 221f), string.Empty, guiSkin.customStyles [2])) {
				purchaseDiamondPopUp.SetActive (true);

				showBtnClicked = false;
				showDBtnClicked = true;
			}

			// Opens the coin store and marks a coin request rather than a diamond one.
			if (GUI.Button (new Rect (Screen.width * 0.75f, Screen.height * 0.02f, Screen.width * 0.06f, Screen.width * 0.06f * 223f / 221f), " ", guiSkin.customStyles [2])) {
				purchaseCoinPopUp.SetActive (true);
				showDBtnClicked = false;
				showBtnClicked = true;
			}
		}

		// The reward button appears only during play, before the mission is cleared, once at least
		// 5 enemies have been hit, and while the bar flag is set.
		if (isBarEmpty && HighwayGameplay.isGamePlay && missionClear == false && WeaponBehavior.hitCount >= 5) {
			// Time is added only on Repaint, so each frame counts once even though OnGUI runs
			// several times in it.
			if (Event.current.type == EventType.Repaint)
				timerToShowBtn+=Time.deltaTime;
			// Truncated seconds set the coin-reward windows: 0 to 20 and 61 to 79. At 20.9 s the
			// cast gives 20, so the first window really lasts until 21 s.
			if((int)timerToShowBtn<=20 || ((int)timerToShowBtn>60 && (int)timerToShowBtn<80)){
				if (GUI.Button (new Rect (Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.12f, Screen.width * 0.12f * 76f / 205f), string.Empty, guiSkin.customStyles [1])) {
					showBtnClicked = true;
					showDBtnClicked = false;
					ShowAds();
					// Ten seconds after a click, changeTimerValue resets the cycle, so the windows
					// start again from zero.
					Invoke ("changeTimerValue",10);
				}
			}

			// The second reward, drawn with style 3, appears only while the truncated time is 41
			// to 49 and marks a diamond request.
			if (((int)timerToShowBtn > 40 && (int)timerToShowBtn < 50) && GUI.Button (new Rect (Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.12f, Screen.width * 0.12f * 76f / 205f), string.Empty, guiSkin.customStyles [3])) {
				showDBtnClicked = true;
				showBtnClicked = false;
				ShowAds();
				Invoke ("changeTimerValue",10);
			}
			// Once past 80 s, a reset is scheduled on every GUI pass. changeTimerValue cancels the
			// calls still pending, so only one reset takes effect.
			if((int)timerToShowBtn>80){
				Invoke ("changeTimerValue",10);
			}
		}
	}
	/// <summary>
	/// Restarts the reward-button cycle at zero and drops any other queued copies of itself.
	/// </summary>
	void changeTimerValue()
	{	timerToShowBtn=0f;
		CancelInvoke ("changeTimerValue");
	}

	/// <summary>
	/// Runs once per frame. It refreshes the HUD, counts the timer down, applies damage and bullet
	/// checks, updates the level-button locks and awards at most one clear per frame, because
	/// missionClear is tested in every branch.
	/// </summary>
	void Update ()
	{
		// On the menu, Back or Escape shows an interstitial ad and the quit popup.
		if(Input.GetKeyDown(KeyCode.Escape) && HighwayGameplay.isGamePlay==false)
		{
			Heyzap.HZInterstitialAd.Show ();
			isShowAdQ = false;
			QuitPopUp.SetActive(true);
		}
		// Both objects are looked up by name every frame; the player is needed later for turbo and
		// for ending the run.
		player = GameObject.Find ("Player");
		gameManager = GameObject.Find ("Game");
		hitCountText.text = WeaponBehavior.hitCount.ToString ();
		diamondCountText.text = PlayerKinematics.diamondCount.ToString ();
		speedText.text = ((int)PlayerKinematics.speed).ToString () + " Km/h";
		// Distance comes from the shared UI data, in the same units as the 10000, 15000 and 20000
		// thresholds below.
		distCovered=uiSharedData.InterfaceDistance;
		coin = gameplayManager.CoinsCollected;
		// In stored level 5, turbo is forced on through the ingame page and the player every frame
		// while isShieldOn is true.
		if (PlayerPrefs.GetInt(UIStartPage.levelCount)==5 && isShieldOn) {
			ingamePage.OnTurboActive(true);
			player.SendMessage ("OnTurboActive", true, SendMessageOptions.DontRequireReceiver);
		}
		// Only stored levels 3, 4 and 5 count down, and only during play; in every other case the
		// timer panel is hidden and myTimer stays where it was.
		if (HighwayGameplay.isGamePlay == true && myTimer >= 0)
		{
			if (PlayerPrefs.GetInt(UIStartPage.levelCount) == 3 || PlayerPrefs.GetInt(UIStartPage.levelCount) == 4 || PlayerPrefs.GetInt(UIStartPage.levelCount) == 5) {
				timerUI.gameObject.transform.parent.gameObject.SetActive (true);
				myTimer -= Time.deltaTime;
				// Example: myTimer 125.7 gives 125 % 60 = 5 seconds and 125 / 60 = 2 minutes, so
				// the label reads "02 : 05", because the format places argument 1 first.
				secs = (int)myTimer % 60;
				mins = (int)myTimer / 60;
				timeLeft = string.Format ("{1:00} : {0:00}", secs, mins);
				timerUI.text = timeLeft;
			}
			else
			{
				timerUI.gameObject.transform.parent.gameObject.SetActive (false);
			}
		}
		else
		{
			// The timer panel is also hidden once the countdown has gone below zero or play has
			// stopped.
			timerUI.gameObject.transform.parent.gameObject.SetActive (false);
		}
		// Expects the coin field to hold a whole number whose only separators are commas, so
		// "12,500" parses as 12500; other text makes Int32.Parse throw.
		totalCoin = Int32.Parse (currencyBar.transform.FindChild("CoinsItem/ValueTextField").GetComponent<UITextField>().text.Replace(separator, string.Empty));
		currencyBar.transform.FindChild ("DiamondsItem/ValueTextField").GetComponent<UITextField> ().text = PlayerPersistentData.Instance.Diamonds + "";

		// Consumes the one-shot collision flag, so each diamond pickup adds exactly one to the
		// stored total; the label shows it on the next frame.
		if (PlayerKinematics.onDiamondCollision == true) {
			PlayerPersistentData.Instance.Diamonds++;
			PlayerKinematics.onDiamondCollision = false;
		}
		if (gameplayManager.Gameplaystarted == true)
		{
			// With the selected clip empty and no purchase pending, the player is offered bullets
			// only when holding more than 5 coins; with 5 or fewer, only the not-enough-coins
			// popup shows.
			if (guns[SelectionLevel.selectedWeaponCount].GetComponent<WeaponBehavior> ().bulletsLeft <= 0 && purchaseBullet == false)
			{
				if (gameplayManager.CoinsCollected > 5)
				{
					buyBulletPopup.SetActive (true);
					notEnoughCoinForReloadPopUp.SetActive (false);
					purchaseBullet = true;
				}
				else
				{
					buyBulletPopup.SetActive (false);
					notEnoughCoinForReloadPopUp.SetActive (true);
					purchaseBullet = false;
				}
			}

			// The coin label is updated only after gameplay has started.
			coinCount.text = coin.ToString ();
		}
		// Each collision flag removes 0.2 from the bar and is then cleared, so one collision costs
		// damage only once.
		if(healthBar.fillAmount>0 && OpponentKinematics.isCollisionWithEnemy == true && TrafficManager.instantiate == true)
		{
			healthBar.fillAmount -= 0.2f;
			OpponentKinematics.isCollisionWithEnemy = false;
		}
		if(PlayerPrefs.GetInt(UIStartPage.levelCount) < 7) // because last levelis tutorial
		{
			// An empty bar ends the run once; clearing TrafficManager.instantiate stops this and
			// the damage step from firing again.
			if (healthBar.fillAmount <= 0 && isBarEmpty == true && TrafficManager.instantiate == true)
			{
				player.GetComponent<PlayerKinematics> ().OnTimeEndedForReal ();
				TrafficManager.instantiate = false;
			}

			// For stored levels below 5, reaching zero counts as failure. The timer then goes back
			// to the challenge time when levelCount equals "levelchallange", and to 180 seconds
			// otherwise.
			if ((int)myTimer <= 0 && missionClear == false && PlayerPrefs.GetInt(UIStartPage.levelCount) < 5)
			{
				timesUp = true;
				player.GetComponent<PlayerKinematics> ().OnTimeEndedForReal ();
				if (UIStartPage.levelCount == "levelchallange") {
					myTimer = UIStartPage.timeTex;
				} else {
					myTimer = 180.0f;
				}
			}
		}
		// Only the first environment whose unlock key is "true" updates the level buttons. Unlock
		// flags use lowercase "true", while clear flags use "True".
		if (PlayerPrefs.GetString ("levelUnlock1") == "true")
		{
			// All locks are turned back on first; then the lock on the next level's button is
			// hidden for each cleared level, e.g. a stored "Level1_1Clear" of "True" unlocks
			// level2.
			BackToActive();
			if (PlayerPrefs.GetString ("Level1_1Clear") == "True") {
				level2.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level2.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level2_1Clear") == "True") {
				level3.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level3.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level3_1Clear") == "True") {
				level4.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level4.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level4_1Clear") == "True") {
				level5.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level5.SetActive (true);
			}
		}
		else if (PlayerPrefs.GetString ("levelUnlock2") == "true")
		{
			BackToActive();
			if (PlayerPrefs.GetString ("Level1_2Clear") == "True") {
				level2.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level2.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level2_2Clear") == "True") {
				level3.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level3.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level3_2Clear") == "True") {
				level4.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level4.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level4_2Clear") == "True") {
				level5.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level5.SetActive (true);
			}
		}
		else if (PlayerPrefs.GetString ("levelUnlock3") == "true")
		{
			BackToActive();
			if (PlayerPrefs.GetString ("Level1_3Clear") == "True") {
				level2.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level2.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level2_3Clear") == "True") {
				level3.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level3.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level3_3Clear") == "True") {
				level4.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level4.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level4_3Clear") == "True") {
				level5.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level5.SetActive (true);
			}
		}
		else if (PlayerPrefs.GetString ("levelUnlock4") == "true")
		{
			BackToActive();
			if (PlayerPrefs.GetString ("Level1_4Clear") == "True") {
				level2.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level2.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level2_4Clear") == "True") {
				level3.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level3.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level3_4Clear") == "True") {
				level4.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level4.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level4_4Clear") == "True") {
				level5.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level5.SetActive (true);
			}
		}
		else if (PlayerPrefs.GetString ("levelUnlock5") == "true")
		{
			BackToActive();
			if (PlayerPrefs.GetString ("Level1_5Clear") == "True") {
				level2.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level2.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level2_5Clear") == "True") {
				level3.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level3.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level3_5Clear") == "True") {
				level4.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level4.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level4_5Clear") == "True") {
				level5.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level5.SetActive (true);
			}
		}
		else if (PlayerPrefs.GetString ("levelUnlock0") == "true")
		{
			BackToActive();
			if (PlayerPrefs.GetString ("Level1Clear") == "True") {
				level2.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level2.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level2Clear") == "True") {
				level3.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level3.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level3Clear") == "True") {
				level4.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level4.SetActive (true);
			}
			if (PlayerPrefs.GetString ("Level4Clear") == "True") {
				level5.transform.GetChild(0).gameObject.SetActive (false);
			} else {
				level5.SetActive (true);
			}
		}

		// Win checks for the environment without a suffix. Each block writes clear keys only after
		// its own unlock key is "true", and missionClear keeps a clear from firing twice.
		if (PlayerPrefs.GetString ("levelUnlock0") == "true")
		{
			// Level 1 is won with exactly 25 hits and at least 10000 coins held at the same time.
			if (WeaponBehavior.hitCount == 25 && gameplayManager.CoinsCollected >= 10000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 1)
			{
				leveltext.text = "Congratulation for the completion\n of Chase Attack";
				// Setting the time scale to zero freezes gameplay behind the completion popup.
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level1Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 30 && distCovered >= 15000.0f && gameplayManager.CoinsCollected >= 15000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 2)
			{
				// Level 2 needs exactly 30 hits, a distance of at least 15000 and at least 15000
				// coins; this branch does not pause the game.
				leveltext.text = "Congratulation for the completion \n of Thunder Attack";
				PlayerPrefs.SetString ("Level2Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 25 && (int)myTimer >= 0 && (int)myTimer < 180 && distCovered >= 10000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 3)
			{
				// Level 3 needs exactly 25 hits and a distance of 10000 while the timer is between
				// 0 and 179 whole seconds, so the countdown must have started.
				leveltext.text = "Congratulation for the completion \n of Time Attack";
				PlayerPrefs.SetString ("Level3Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if ( (int)myTimer >= 0 && (int)myTimer <180 && distCovered >= 20000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 4)
			{
				// Level 4 needs only a distance of 20000 before the countdown runs out.
				leveltext.text = "Congratulation for the completion \n of Challange Attack";
				PlayerPrefs.SetString ("Level4Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (missionClear == false && (int)myTimer <= 0 && PlayerPrefs.GetInt(UIStartPage.levelCount) == 5)
			{
				// In level 5, surviving until the timer reaches zero wins. Level 5 is excluded
				// from the times-up failure above, so there the same moment counts as success.
				leveltext.text = "Congratulation for the completion \n of Dusk Dessert Runner";
				PlayerPrefs.SetString ("Level5Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				missionCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
		}

		// Same rules as above, writing keys with the "_1" suffix; every branch except level 5 also
		// pauses the game.
		if (PlayerPrefs.GetString ("levelUnlock1") == "true")
		{
			if (WeaponBehavior.hitCount == 25 && gameplayManager.CoinsCollected >= 10000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 1)
			{
				leveltext.text = "Congratulation for the completion \n of Chase Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level1_1Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 30 && distCovered >= 15000.0f && gameplayManager.CoinsCollected >= 15000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 2)
			{
				leveltext.text = "Congratulation for the completion \n of Thunder Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level2_1Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 25 && (int)myTimer >= 0 && (int)myTimer < 180 && distCovered >= 10000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 3)
			{
				leveltext.text = "Congratulation for the completion \n of Time Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level3_1Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if ( (int)myTimer >= 0 && (int)myTimer <180 && distCovered >= 20000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 4)
			{
				leveltext.text = "Congratulation for the completion \n of Challange Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level4_1Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (missionClear == false && (int)myTimer <= 0 && PlayerPrefs.GetInt(UIStartPage.levelCount) == 5)
			{
				// Level 5 sets timesUp along with the clear, and does not pause.
				leveltext.text = "Congratulation for the completion \n of Christmas Eve";
				timesUp = true;
				PlayerPrefs.SetString ("Level5_1Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				missionCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
		}
		// Environment 2 mirrors the rules with the "_2" suffix.
		if (PlayerPrefs.GetString ("levelUnlock2") == "true")
		{
			if (WeaponBehavior.hitCount == 25 && gameplayManager.CoinsCollected >= 10000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 1)
			{
				leveltext.text = "Congratulation for the completion \n of Chase Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level1_2Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 30 && distCovered >= 15000.0f && gameplayManager.CoinsCollected >= 15000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 2)
			{
				leveltext.text = "Congratulation for the completion \n of Thunder Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level2_2Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 25 && (int)myTimer >= 0 && (int)myTimer < 180 && distCovered >= 10000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 3)
			{
				leveltext.text = "Congratulation for the completion \n of Time Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level3_2Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if ( (int)myTimer >= 0 && (int)myTimer <180 && distCovered >= 20000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 4)
			{
				Time.timeScale = 0;
				leveltext.text = "Congratulation for the completion \n of Challange Attack";
				PlayerPrefs.SetString ("Level4_2Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (missionClear == false && (int)myTimer <= 0 && PlayerPrefs.GetInt(UIStartPage.levelCount) == 5)
			{
				leveltext.text = "Congratulation for the completion \n of Dead Villie";
				timesUp = true;
				PlayerPrefs.SetString ("Level5_2Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				missionCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
		}

		// Environment 3 mirrors the rules with the "_3" suffix.
		if (PlayerPrefs.GetString ("levelUnlock3") == "true")
		{
			if (WeaponBehavior.hitCount == 25 && gameplayManager.CoinsCollected >= 10000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 1)
			{
				leveltext.text = "Congratulation for the completion \n of Chase Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level1_3Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 30 && distCovered >= 15000.0f && gameplayManager.CoinsCollected >= 15000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 2)
			{
				leveltext.text = "Congratulation for the completion \n of Thunder Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level2_3Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 25 && (int)myTimer >= 0 && (int)myTimer < 180 && distCovered >= 10000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 3)
			{
				leveltext.text = "Congratulation for the completion \n of Time Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level3_3Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if ( (int)myTimer >= 0 && (int)myTimer <180 && distCovered >= 20000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 4)
			{
				leveltext.text = "Congratulation for the completion \n of Challange Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level4_3Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (missionClear == false && (int)myTimer <= 0 && PlayerPrefs.GetInt(UIStartPage.levelCount) == 5)
			{
				leveltext.text = "Congratulation for the completion \n of Mid Town Chase";
				timesUp = true;
				PlayerPrefs.SetString ("Level5_3Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				missionCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
		}

		// Environment 4 mirrors the rules with the "_4" suffix; its level 5 clear opens
		// levelCompletePopUp rather than missionCompletePopUp.
		if (PlayerPrefs.GetString ("levelUnlock4") == "true")
		{
			if (WeaponBehavior.hitCount == 25 && gameplayManager.CoinsCollected >= 10000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 1)
			{
				leveltext.text = "Congratulation for the completion \n of Chase Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level1_4Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 30 && distCovered >= 15000.0f && gameplayManager.CoinsCollected >= 15000 && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 2)
			{
				leveltext.text = "Congratulation for the completion \n of Thunder Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level2_4Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 25 && (int)myTimer >= 0 && (int)myTimer < 180 && distCovered >= 10000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 3)
			{
				leveltext.text = "Congratulation for the completion \n of Time Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level3_4Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if ( (int)myTimer >= 0 && (int)myTimer <180 && distCovered >= 20000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 4)
			{
				leveltext.text = "Congratulation for the completion \n of Challange Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level4_4Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (missionClear == false && (int)myTimer <= 0 && PlayerPrefs.GetInt(UIStartPage.levelCount) == 5)
			{
				leveltext.text = "Congratulation for the completion \n of Big City Persuit";
				timesUp = true;
				PlayerPrefs.SetString ("Level5_4Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
		}
		// In environment 5, level 1 needs only exactly 20 hits, with no coin target.
		if (PlayerPrefs.GetString ("levelUnlock5") == "true")
		{
			if (missionClear == false && WeaponBehavior.hitCount == 20 && PlayerPrefs.GetInt(UIStartPage.levelCount) == 1)
			{
				leveltext.text = "Congratulation for the completion \n of Chase Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level1_5Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 30 && distCovered >= 15000.0f && gameplayManager.CoinsCollected >= 15000 && missionClear == false
				&& PlayerPrefs.GetInt (UIStartPage.levelCount) == 2) {
				leveltext.text = "Congratulation for the completion \n of Thunder Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level2_5Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (WeaponBehavior.hitCount == 25 && (int)myTimer >= 0 && (int)myTimer < 180 && distCovered >= 10000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 3)
			{
				leveltext.text = "Congratulation for the completion\n  of Time Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level3_5Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if ( (int)myTimer >= 0 && (int)myTimer <180 && distCovered >= 20000.0f && missionClear == false
				&& PlayerPrefs.GetInt(UIStartPage.levelCount) == 4)
			{
				leveltext.text = "Congratulation for the completion \n of Challange Attack";
				Time.timeScale = 0;
				PlayerPrefs.SetString ("Level4_5Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				levelCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
			else if (missionClear == false && (int)myTimer <= 0 && PlayerPrefs.GetInt(UIStartPage.levelCount) == 5)
			{
				leveltext.text = "Congratulation for the completion \n of Exotic Attack";
				timesUp = true;
				PlayerPrefs.SetString ("Level5_5Clear", "True");
				PlayerPrefs.Save ();
				missionClear = true;
				missionCompletePopUp.SetActive (true);
				WeaponBehavior.fireButton = false;
			}
		}
		else if (missionClear == false && PlayerPrefs.GetString ("levelChallange") == "true" && WeaponBehavior.hitCount >= UIStartPage.enemyTex
			&& distCovered >= UIStartPage.distanceTex * 1000 && (int)myTimer >= 0 && (int)myTimer < UIStartPage.timeTex)
		{
			// The custom challenge is checked only when environment 5 is not unlocked. It needs
			// enemyTex hits, distanceTex thousand distance units (e.g. 12 means 12000) and a timer
			// still under timeTex.
			missionCompletePopUp.SetActive (true);
			missionClear = true;
		}
	}

	/// <summary>
	/// Closes both completion popups and shows the end-of-run bar. The game-over canvas and the
	/// player's end call happen only once until Start resets showWindow.
	/// </summary>
	public void ShowGameOverWindow ()
	{
		missionCompletePopUp.SetActive (false);
		levelCompletePopUp.SetActive (false);
		leveltext.text = string.Empty;
		buttonsBar.SetActive (true);
		// 200 seconds is above both the 180-second ceiling and zero, so the level 3, 4 and 5 timer
		// clears and the times-up check cannot fire while this screen is up.
		myTimer = 200f;
		if (showWindow) {
			gamePlayCanvas.SetActive (true);
			player.GetComponent<PlayerKinematics> ().OnTimeEndedForReal ();
			showWindow = false;
		}
	}

	public void CancelQuit ()
	{
		QuitPopUp.SetActive (false);
	}

	public void Quit ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Starts a rewarded video through the RewardedAds singleton, then closes the store and
	/// purchase popups via Cancel.
	/// </summary>
	public void ShowAds ()
	{
		RewardedAds.instance.PlayHZMediationVideoAd ();
		Cancel ();
	}

	private void StopReloading ()
	{
		StopCoroutine ("guns [SelectionLevel.selectedWeaponCount].GetComponent<WeaponBehavior> ().Reload");
	}
	/// <summary>
	/// Shows the lock overlay on every level button, so that Update can hide only the cleared ones
	/// again.
	/// </summary>
	private void BackToActive()
	{
		level2.transform.GetChild(0).gameObject.SetActive (true);
		level3.transform.GetChild(0).gameObject.SetActive (true);
		level4.transform.GetChild(0).gameObject.SetActive (true);
		level5.transform.GetChild(0).gameObject.SetActive (true);
	}
	/// <summary>
	/// Shows the banner and an interstitial only while isShowAd is true, then clears it, so
	/// repeated calls show nothing until something sets it again.
	/// </summary>
	public void showAdNow() {

		if (isShowAd) {
			Heyzap.HZBannerAd.ShowWithOptions (new HZBannerShowOptions () { Position = "bottom" });
			Heyzap.HZInterstitialAd.Show ();
			isShowAd = false;
		}
		// Drops any scheduled repeats of this method, whether or not an ad was shown.
		CancelInvoke ("showAdNow");
	}
	public void OffPopUp ()
	{
		notEnoughCoinPopUp.SetActive (false);
		notEnoughCoinForReloadPopUp.SetActive (false);
	}
	/// <summary>
	/// Closes every store, weapon and ad popup. The rewarded-ad failure flag is cleared first so
	/// the next ad attempt starts fresh.
	/// </summary>
	public void Cancel ()
	{
		RewardedAds.fetchFailed = false;
		levelModePopUp.SetActive (false);
		buyGunPopup.SetActive (false);
		buyGun1Popup.SetActive (false);
		buyGun2Popup.SetActive (false);
		purshedPopUp.SetActive (false);
		purchaseCoinPopUp.SetActive (false);
		purchaseDiamondPopUp.SetActive (false);
		notEnoughCoinPopUp.SetActive (false);
		showCongoPopUp.SetActive (false);
		noAdsAvlaiblePopup.SetActive (false);
	}
	public GameObject RewardBottomBar;
	public Text leveltext;
	public GameObject testbtn;
	public GameObject welcomePopUp;
	public GameObject alertPopUp;
	public GameObject gamePlayCanvas;
	public GameObject cameraForEffect;
	public GameObject menuCam, gamePlayCam, fpsCam;
	public GameObject gameManager;
	public GameObject startPage;
	/// <summary>
	/// Indexed by SelectionLevel.selectedWeaponCount; each entry must carry a WeaponBehavior for
	/// the bullet checks.
	/// </summary>
	public GameObject[] guns;
	public GameObject[] gunSelection;
	public GameObject levelModePopUp;
	public GameObject buyBulletPopup;
	public GameObject notEnoughCoinPopUp, notEnoughCoinForReloadPopUp;
	public GameObject buyGunPopup, buyGun1Popup, buyGun2Popup, purshedPopUp, purchaseCoinPopUp,
	purchaseDiamondPopUp;
	/// <summary>
	/// The reload animation is played only for entries 0 to 3.
	/// </summary>
	public GameObject[] weaponMesh;
	public GameObject currencyBar;
	public GameObject showCongoPopUp, noAdsAvlaiblePopup;
	public GameObject missionCompletePopUp, levelCompletePopUp;
	public GameObject QuitPopUp;
	/// <summary>
	/// Zeroed in Start; the weapon index actually used in this class is SelectionLevel's.
	/// </summary>
	public static int selectedWeaponCount;
	public static bool purchaseBullet; 	//in case of buying bullets
	private bool buyAk;
	/// <summary>
	/// missionClear blocks repeated clears and the reward button; the two click flags record
	/// whether the last reward or store click was for coins or diamonds.
	/// </summary>
	public static bool missionClear, showBtnClicked, showDBtnClicked;
	public static bool timesUp = false;
	protected HighwayGameplay gameplayManager;
	private int coin;
	private int totalCoin, totalDiamond;
	private float distCovered;
	/// <summary>
	/// Seconds left in the countdown; it is static, so other classes read the same value.
	/// </summary>
	public static float myTimer;
	private bool showBuyPopUp;
	public GameObject unlockWeaponBtn, disableAdsBtn, unlockEnvBtn, unlockEnvPopuUpBtn, purchasePopUp,
	purchasePopUpBtn1;
	public GameObject unlockAdsPopuUpBtn;
	public GameObject enableAdsBtn, enableLevelBtn, alreadyPurchasedTxt, alreadyPurchasedTxt1;
	public GameObject weaponpurchasePopUp;

	protected UISharedData uiSharedData;
	protected UIRoot uiRoot;
	public UIIngamePage ingamePage;
	/// <summary>
	/// Seconds counted on Repaint events that drive the reward-button windows in OnGUI.
	/// </summary>
	float timerToShowBtn;
	private bool isShieldOn;
	public Text timerUI;
	string timeLeft;
	int secs, mins;
	string totDiamond;
	public static int diamond;
	bool isShowAdQ, btnPressed;
	public static bool closeInApp;
	/// <summary>
	/// showWindow lets ShowGameOverWindow end the run once per scene load.
	/// </summary>
	public static bool okPressed, showWindow;
	public GameObject buttonsBar;
	/// <summary>
	/// Thousands separator removed from the coin text before parsing.
	/// </summary>
	protected string separator = ",";
}
