/*
 * Runs the in-level HUD and end-of-level flow of a shooting level. Awake resets the shared Global
 * counters, builds screen-relative layout rects and loads saved settings; Update then watches the
 * pause key, health and success each frame, and OnGUI draws whichever of the tutorial, game-over,
 * success, pause or play screens the Global flags select. The static playerHited lets other code
 * start a hit overlay without a reference to this component. Results such as best score, gold,
 * unlocked level and achievement flags are written through SecurePlayerPrefs and flushed with
 * PlayerPrefs.Save, and interstitial ads are spaced by a saved counter.
 */
using UnityEngine;
using System.Collections;

public class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Screen size is read once, when the component is created, so the layout rects built from SW
	/// and SH in Awake do not follow later resolution changes.
	/// </summary>
	float SW = Screen.width;
	float SH = Screen.height;
	public GUISkin guiSkin;
	public Texture texHited;
	public Texture texTutorial;
	public  AudioSource hitSound;
	/// <summary>
	/// Static so that the static playerHited can set it; it fades toward 0 while the overlay is
	/// drawn.
	/// </summary>
	public static float alphaHited = 0.5f;
	/// <summary>
	/// Starts at -5 so that hitedTime + 3 is already in the past at level start and no overlay
	/// shows.
	/// </summary>
	public static float hitedTime = -5;
	Color alphaColor = new Color (1, 1, 1, 1);
	float alpha = 1;
	public string gamePause;
	public string gameOver;
	public string gameSuccess;
	public AudioSource PlayerAudioSource;
	public GunHanddle gunHanddle;
	/// <summary>
	/// Latch for one-time dialog setup: the first OnGUI call of a pause, game-over or success
	/// dialog sets it, and DrawGamePlayGUI clears it again, so each new pause runs its setup once
	/// more.
	/// </summary>
	bool adIsShowing;
	bool isSoundOn = true;
	public AudioClip buttonClick;
	public EnergyBar energyBar;
	public Timer timer;
	/// <summary>
	/// Set by the Escape key so that Update can restart player audio and the sleep lock once the
	/// game is unpaused by any route.
	/// </summary>
	bool itWasPaused;
	
	int selectedLevel = 1;
	int bestScore;
	bool showTutorial;

	Rect rectTopAmmo;
	Rect rectTopGun;

	Rect rectGamePauseText;
	Rect rectGameResumeBtn;
	Rect rectRestart;
	Rect rectMenu;
	Rect rectRestartGameOver;
	Rect rectMenuGameOver;
	Rect rectGameSuccessText;
	Rect rectNextLevel;
	Rect rectPause;
	Rect rectScore;
	Rect rectBestScr;
	Rect rectTotalHits;
	Rect rectHeadShotMsg;
	Rect rectGameOverText;
	Rect rectFullScreen;
	Rect rectRateUs;
	Rect rectRate1To3;
	Rect rectRate4To5;

	Texture2D gunImage;
	bool successDone;
	float hitVoiceTime;

   	bool isFirstTimeUpdate=true; 

	/// <summary>
	/// Time of the last low rating; "Thanks" is shown while rateMsg + 2 &gt;= Time.time, and -5
	/// keeps it hidden at start.
	/// </summary>
	float rateMsg = -5;
	float topWeapon = 68; 
	bool rateUs;

    void Awake ()
	{
		// Globals are shared with other scripts and survive scene loads, so every level start must
		// reset them here.
		Global.score      = 0;//these values to be 0 when game strat
		Global.gold       = 0;
		Global.totalKill  = 0;
		Global.headShots  = 0;
		Global.isPause    = false;
		Global.isGameOver = false;
		Global.isSuccess  = false;
		Global.genObjs    = true;
		Global.playerHealth = 100;
		hitedTime = -5;

		rectFullScreen = new Rect (0, 0, SW, SH);
		// Button widths use SH rather than SW, so buttons keep the same shape on any aspect ratio.
		rectMenu = new Rect (SW * 0.62f, SH * 0.5f, SH * 0.18f, SH * 0.14f);
		rectRestart = new Rect (SW * 0.47f, SH * 0.5f, SH * 0.18f, SH * 0.14f);
		rectGameResumeBtn = new Rect (SW * 0.32f, SH * 0.5f, SH * 0.18f, SH * 0.14f);
		rectRate1To3 = new Rect (SW * 0.32f, SH * 0.5f, SH * 0.35f, SH * 0.14f);
		rectRate4To5 = new Rect (SW * 0.62f, SH * 0.5f, SH * 0.35f, SH * 0.14f);
		
		rectGamePauseText = new Rect (SW * 0.38f, SH * 0.25f, SW * 0.30f, SH * 0.1f);
		rectTopAmmo = new Rect (Screen.width/2-100+120, 7, 350, 200);
		rectTopGun = new Rect (Screen.width/2-100, 7, 100, 45);

		rectRestartGameOver = new Rect (SW * 0.38f, SH * 0.5f, SH * 0.18f, SH * 0.14f);
		rectMenuGameOver = new Rect (SW * 0.57f, SH * 0.5f, SH * 0.18f, SH * 0.14f);
		rectGameSuccessText = new Rect (SW * 0.38f, SH * 0.25f, SW * 0.30f, SH * 0.1f);
		rectNextLevel = new Rect (SW * 0.32f, SH * 0.5f, SH * 0.18f, SH * 0.14f);

		rectPause = new Rect (7, 11, 50, 50);
		rectScore = new Rect (SH * 0.027f, SH * 0.16f, SH * 0.2f, SH * 0.2f);
		rectBestScr = new Rect (SH * 0.027f, SH * 0.21f, SH * 0.2f, SH * 0.2f);
		rectTotalHits = new Rect (SH * 0.027f, SH * 0.26f, SH * 0.2f, SH * 0.2f);
		rectHeadShotMsg = new Rect (SH * 0.027f, SH * 0.31f, SH * 0.2f, SH * 0.2f);
		rectGameOverText = new Rect (SW * 0.38f, SH * 0.25f, SW * 0.30f, SH * 0.1f);
		rectRateUs = new Rect (SW * 0.46f - SW * 0.30f / 2, SH * 0.5f + 100, SW * 0.40f, SH * 0.14f);
		
		// The tutorial flag is saved as the text "true" or "false"; while it shows, isGameStart
		// stays false.
		showTutorial = SecurePlayerPrefs.GetString ("showTutorial", "true", Global.PASSWORD) == "true";
		Global.isGameStart = !showTutorial;
		selectedLevel = SecurePlayerPrefs.GetInt ("selectedLevel", "1", Global.PASSWORD);
		bestScore = SecurePlayerPrefs.GetInt ("bestScore", "0", Global.PASSWORD);
		// Sound is saved as "True" or "False"; any other stored text counts as off.
		isSoundOn = SecurePlayerPrefs.GetString ("MusicOn", "True", Global.PASSWORD) == "True";

		if (isSoundOn) {
			AudioListener.volume = 1;
			AudioListener.pause = false;
		} else {
			AudioListener.volume = 0;
			AudioListener.pause = true;
		}

		if (!gunHanddle) {
			gunHanddle = GetComponent<GunHanddle> ();
		}
		
		// Keeps the screen awake during play; pause and end dialogs hand control back to the
		// system setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
	}


	void Start ()
	{
		GoogleMobileAdsScript.RequestInterstitial();
		GoogleMobileAdsScript.RequestBanner();
		ChartboostSDK.Chartboost.setAutoCacheAds(true);
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
		// The banner is shown here, after Start has requested it.
		BannerAd ();
	}

	void Update ()
    {
        // The gun is picked and its image loaded on the first Update instead of in Awake, so the
        // gun handler has had its own Awake and Start.
        if (isFirstTimeUpdate == true)
        {
            isFirstTimeUpdate = false;
            int selectedGun = SecurePlayerPrefs.GetInt("selectedGunIndex", "0", Global.PASSWORD);
            gunHanddle.SwitchGun(selectedGun);
            gunImage = (Texture2D) Resources.Load ("m21-gun", typeof (Texture2D));

            
        }
					
		// Best score is saved as soon as the live score passes it, so it survives a quit
		// mid-level.
		if (bestScore < Global.score) {
			bestScore = Global.score;
			SecurePlayerPrefs.SetString ("bestScore", bestScore + string.Empty, Global.PASSWORD);
		}
	
		if (isSoundOn) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}

		if(energyBar){
			energyBar.ValueF = Global.playerHealth / 100;
		} else {
			print(Global.playerHealth / 100);
		}

		// Escape toggles pause both ways, but itWasPaused is set either way; the block below
		// restores audio and sleep in the same frame when Escape unpauses.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Global.isPause = !Global.isPause;
			if (PlayerAudioSource != null) {
				PlayerAudioSource.Stop ();
			}
			
			itWasPaused = true;
			
			// The device may sleep while paused. Unpausing restores NeverSleep.
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}

		// Also catches an unpause done by the Resume button, since that only clears
		// Global.isPause.
		if (!Global.isPause && itWasPaused) {
			if (PlayerAudioSource != null) {
				PlayerAudioSource.Play ();
			}
			itWasPaused = false;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}

		gameEnded ();
	}

	/// <summary>
	/// Game-over is only flagged here; the game-over dialog in OnGUI does the rest.
	/// </summary>
	void gameEnded ()
	{ 
		if (Global.playerHealth <= 0) {
			Global.isGameOver = true;
		}

		// successDone makes the rewards below run once per level, although isSuccess stays true on
		// every later frame.
		if (Global.isSuccess && !successDone) {
			successDone = true;
			int unlockLevel = SecurePlayerPrefs.GetInt ("unlockLevel", "1", Global.PASSWORD);
				// The next level is unlocked only when the level just cleared is the highest
				// unlocked one; replaying an earlier level leaves unlockLevel as it is.
				if(selectedLevel == unlockLevel){
					SecurePlayerPrefs.SetString ("unlockLevel", (selectedLevel + 1) + string.Empty, Global.PASSWORD);
				}
			int totalGold = SecurePlayerPrefs.GetInt ("totalGold", "0", Global.PASSWORD);
			SecurePlayerPrefs.SetString ("totalGold", (totalGold + Global.gold) + string.Empty, Global.PASSWORD);

			// Uses the unlockLevel value read before the update above, so for example clearing
			// level 8 while unlockLevel is 8 sets ACHIVEMENT_2.
			switch (unlockLevel)
			{
			    case 3:
					SecurePlayerPrefs.SetString ("ACHIVEMENT_1", "True", Global.PASSWORD);
			        break;
			    case 8:
					SecurePlayerPrefs.SetString ("ACHIVEMENT_2", "True", Global.PASSWORD);
			        break;
			    case 12:
					SecurePlayerPrefs.SetString ("ACHIVEMENT_3", "True", Global.PASSWORD);
			        break; 
			    case 17:
					SecurePlayerPrefs.SetString ("ACHIVEMENT_4", "True", Global.PASSWORD);
			        break;
			    case 18:
					SecurePlayerPrefs.SetString ("ACHIVEMENT_5", "True", Global.PASSWORD);
			        break;
			}

			PlayerPrefs.Save ();
			FB.Event4Js ("fb_mobile_level_achieved", selectedLevel + " Cleared");
			
		}
	}

    void OnGUI ()
    {
		// The tutorial covers the whole screen and hides every other screen; a tap anywhere closes
		// it for good and starts the game.
		if (showTutorial) {
			GUI.depth = -6;
			GUI.DrawTexture (rectFullScreen, texTutorial);
			if (GUI.Button (rectFullScreen, string.Empty, guiSkin.customStyles [0])) {
				showTutorial = false;
				Global.isGameStart = true;
				SecurePlayerPrefs.SetString ("showTutorial", "false", Global.PASSWORD);
				PlayerPrefs.Save ();
			}
			return;
		}

		GUI.skin = guiSkin;
		// Font sizes follow screen width: at 1920 pixels wide they are 64, 48 and 192.
		guiSkin.customStyles [1].fontSize = Screen.width / 30;//score
		guiSkin.customStyles [2].fontSize = Screen.width / 40;//bonus
		guiSkin.customStyles [3].fontSize = Screen.width / 10;//gmaover

		// Game-over is checked before success, so it wins if both flags are set.
		if (Global.isGameOver) {
			DrawGameOverDialog ();
			return;
		}

		if (Global.isSuccess) {
			DrawSuccessDialog ();
			return;
		}

		// The hit overlay is drawn under both the play HUD and the pause dialog, but not under the
		// end dialogs.
		PlayerHitedGui ();

		if (!Global.isPause) {//if not pause
			DrawGamePlayGUI ();
			adIsShowing = false;
		} else {
			DrawPauseDialog ();
		}
    }

	void PlayerHitedGui ()
	{
		// The overlay lasts 3 seconds after playerHited; each OnGUI call cuts alpha by 1/50, so 1
		// becomes 0.98 and then 0.9604.
		if (hitedTime + 3 >= Time.time) {
			alphaHited += (0 - alphaHited) / 50;
			alphaColor.a = alphaHited;
			GUI.color = alphaColor;
			GUI.DrawTexture (rectFullScreen, texHited);

			if (hitSound != null && hitSound.isPlaying == false) {
				// The hit voice plays at most once per 5 seconds, and only when it is not already
				// playing.
				if (hitVoiceTime + 5 < Time.time) {
					hitVoiceTime = Time.time;
					hitSound.Play ();
				}
			}
			// GUI.color is global state, so it is reset to opaque before later controls are drawn.
			alphaColor.a = 1;
			GUI.color = alphaColor;
		}
	}

	void DrawPauseDialog ()
	{
		if (!adIsShowing) {
			rateUs = false;
			adIsShowing = true;
			PlayerPrefs.Save ();
			ShowAdInterstitial ();
			alpha = 0.1f;
		}

		// While the rating choice is open, it replaces the pause dialog; a low rating only records
		// time and an event, while a high rating opens the store link.
		if(rateUs){
			if(GUI.Button(rectRate1To3, "1 to 3 Stars" , guiSkin.customStyles [15])){
				if (isSoundOn) {
					GetComponent<AudioSource> ().Play ();
				}
				rateMsg = Time.time;
				rateUs = false;
				FB.Event4Js("fb_mobile_rate", "1_3PlayRateUs");
			}
			
			
			if(GUI.Button(rectRate4To5, "4 to 5 Stars",  guiSkin.customStyles [16])){
				if (isSoundOn) {
					GetComponent<AudioSource> ().Play ();
				}
				rateUs = false;
				Application.OpenURL (Global.MarkeetLink);
				FB.Event4Js("fb_mobile_rate", "4_5PlayRateUs");
			}
			return;
		}
		
		if(rateMsg + 2 >= Time.time){
			GUI.Label(rectRate1To3, "Thanks! for feedback.",  guiSkin.customStyles [15]);
			return;
		}
		

		// Alpha starts at 0.1 in the setup block and grows by 5% per OnGUI call, so the dialog
		// fades in: 0.1, 0.105, 0.11025 and so on.
		alpha += (alpha) / 20;
		alphaColor.a = alpha;
		GUI.color = alphaColor;
		GUI.Label (rectGamePauseText, gamePause, guiSkin.customStyles [14]);
		if (PlayerAudioSource != null) {
			PlayerAudioSource.Stop ();
		}

		if (GUI.Button (rectRateUs, string.Empty, guiSkin.customStyles[12])) {
			rateUs = true;
			FB.Event4Js("fb_mobile_rate", "PlayRateUs");
		}

		if (GUI.Button (rectGameResumeBtn, string.Empty, guiSkin.customStyles[4])) {
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			if (PlayerAudioSource != null) {
				PlayerAudioSource.Play ();
			}
			Global.isPause = false;				
		}

		if (GUI.Button (rectRestart, string.Empty,  guiSkin.customStyles [5])) {
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			// The coroutine only starts the device's loading indicator; the scene load follows at
			// once.
			StartCoroutine (Load ());
			Global.isPause = false;
			if (PlayerAudioSource != null) {
				PlayerAudioSource.Play ();
			}
			Application.LoadLevel (Application.loadedLevel);
		}

		if (GUI.Button (rectMenu , string.Empty,  guiSkin.customStyles [6])) {
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			StartCoroutine (Load ());
			Application.LoadLevel ("MenuLoadLevel");
		}

		alphaColor.a = 1;
		GUI.color = alphaColor;
	}

	public GameObject Player;
	public GameObject deadPlayer;
	Gun gun;

	void DrawGameOverDialog ()
	{
		if (!adIsShowing) {
			adIsShowing = true;
			PlayerPrefs.Save ();
			// Position is read after Destroy; Unity removes the object at the end of the frame, so
			// the transform is still readable.
			Destroy (Player);
			Instantiate(deadPlayer, Player.transform.position, Quaternion.identity);
			HideGun ();				
			ShowAdInterstitial ();
			alpha = 0.1f;
			// Reads the saved level rather than selectedLevel for the failure event; both come
			// from the same key read in Awake.
			FB.Event4Js("fb_mobile_level_achieved", SecurePlayerPrefs.GetInt ("selectedLevel", "1", Global.PASSWORD) + " Failed");
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}

		alpha += (alpha) / 20; //duration

		alphaColor.a = alpha;
		GUI.color = alphaColor;
		if (PlayerAudioSource != null) {
			PlayerAudioSource.Stop ();
		}

		GUI.Label (rectGameOverText, gameOver, guiSkin.customStyles [14]);

		if (GUI.Button (rectRestartGameOver, string.Empty, guiSkin.customStyles [5])) {
			StartCoroutine (Load ());
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			Global.isPause = false;
			if (PlayerAudioSource != null) {
				PlayerAudioSource.Play ();
			}
			Application.LoadLevel (Application.loadedLevel);
		}

		if (GUI.Button (rectMenuGameOver, string.Empty, guiSkin.customStyles [6])) {
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			StartCoroutine (Load ());
			Application.LoadLevel ("MenuLoadLevel");
			
		}
		alphaColor.a = 1;
		GUI.color = alphaColor;
	}

	void DrawSuccessDialog ()
	{
		if (!adIsShowing) {
			rateUs = false;
			adIsShowing = true;
			// The setup block adds a time bonus once: the (int) cast applies to targetTime alone,
			// so with targetTime 30.7 on level 4 the score gains 30*5 + 4*7 = 178.
			Global.isSuccess = true;		
			Global.score += (int)timer.targetTime * 5 + (selectedLevel * 7);
			if (bestScore < Global.score) {
				bestScore = Global.score;
				SecurePlayerPrefs.SetString ("bestScore", bestScore + string.Empty, Global.PASSWORD);
			}
					
			PlayerPrefs.Save ();
			alpha = 0.1f;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
		
		if(rateUs){
			if(GUI.Button(rectRate1To3, "1 to 3 Stars" , guiSkin.customStyles [15])){
				if (isSoundOn) {
					GetComponent<AudioSource> ().Play ();
				}
				rateMsg = Time.time;
				rateUs = false;
				FB.Event4Js("fb_mobile_rate", "1_3PlayRateUs");
			}


			if(GUI.Button(rectRate4To5,  "4 to 5 Stars",  guiSkin.customStyles [16])){
				if (isSoundOn) {
					GetComponent<AudioSource> ().Play ();
				}
				rateUs = false;
				Application.OpenURL (Global.MarkeetLink);
				FB.Event4Js("fb_mobile_rate", "4_5PlayRateUs");
			}
			return;
		}
		
		if(rateMsg + 2 >= Time.time){
			GUI.Label(rectRate1To3, "Thanks! for feedback.",  guiSkin.customStyles [15]);
			return;
		}
		

		alpha += (alpha) / 20;
		alphaColor.a = alpha;
		GUI.color = alphaColor;
		if (PlayerAudioSource != null) {
			PlayerAudioSource.Stop ();
		}
		GUI.Label (rectGameSuccessText, gameSuccess, guiSkin.customStyles [14]);

		// No Next button on level 18; the check below keeps the saved level within 1 to 18.
		if (selectedLevel < 18) {
			if (GUI.Button (rectNextLevel, string.Empty , guiSkin.customStyles [4])) {
				if (isSoundOn) {
					GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
				}
				StartCoroutine (Load ());
				selectedLevel = selectedLevel + 1;
				if (selectedLevel <= 18) {
					SecurePlayerPrefs.SetString ("selectedLevel", selectedLevel + string.Empty, Global.PASSWORD);
					PlayerPrefs.Save ();
				}
				// Levels map to two scenes: 1 to 4 and 10 to 13 load GameScene1, while 5 to 9 and
				// 14 to 18 load GameScene2.
				switch (selectedLevel) {
				    case 1:
				    case 2:
				    case 3:
				    case 4:
				    case 10:
				    case 11:
				    case 12: 
				    case 13:
						Application.LoadLevel ("GameScene1");
				        break;
				    case 5:
				    case 6:
				    case 7:
				    case 8: 
				    case 9:
				    case 14:
				    case 15: 
				    case 16:
				    case 17:
				    case 18:
						Application.LoadLevel ("GameScene2");
				        break;
				}
			}
		}

		if (GUI.Button (rectRateUs, string.Empty, guiSkin.customStyles [12])) {
			rateUs = true;
		}

		if (GUI.Button (rectRestart, string.Empty,  guiSkin.customStyles [5])) {
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			StartCoroutine (Load ());
			Global.isPause = false;
			if (PlayerAudioSource != null) {
				PlayerAudioSource.Play ();
			}
			Application.LoadLevel (Application.loadedLevel);
		}

		if (GUI.Button (rectMenu , string.Empty,  guiSkin.customStyles [6])) {
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			StartCoroutine (Load ());
			Application.LoadLevel ("MenuLoadLevel");
			
		}
		alphaColor.a = 1;
		GUI.color = alphaColor;
	}

	void DrawGamePlayGUI ()
	{
		
		if (GUI.Button (rectPause, string.Empty, guiSkin.customStyles [7])) {
			if (isSoundOn) {
				GetComponent<AudioSource> ().PlayOneShot (buttonClick, 1f);
			}
			Global.isPause = true;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}

		topWeapon = 68;
		GUI.DrawTexture (rectTopGun, gunImage);
		// The ammo label reads the current gun, so it changes as soon as the gun handler switches
		// or reloads.
		GUI.Label (rectTopAmmo, gunHanddle.CurrentGun.AmmoPackMax+gunHanddle.CurrentGun.currentBulletsInMagazine + "/" + (gunHanddle.CurrentGun.AmmoPack + gunHanddle.CurrentGun.Clip), guiSkin.customStyles [9]);
		ShowScores ();

	}

	void ShowScores ()
	{
		GUI.Label (rectScore, "Score: " + Global.score, guiSkin.customStyles [1]);
		GUI.Label (rectBestScr, "Best: " + bestScore, guiSkin.customStyles [1]);
		GUI.Label (rectTotalHits, "Total Hits: " + Global.totalKill + " / " + Global.targetKill , guiSkin.customStyles [1]);
		string headShots = "Head Shots: " + Global.headShots;
		// The head-shot target is only shown when the level sets one above zero.
		if (Global.targetHeadShots > 0) {
			headShots += " / " + Global.targetHeadShots;
		}
		GUI.Label (rectHeadShotMsg, headShots, guiSkin.customStyles [1]);

		
	}


	/// <summary>
	/// The saved counter i starts at 1 and spaces ads out: an ad is tried only when i is 2 or a
	/// multiple of 3, so with ads loaded the tries come at the 2nd, 3rd, 6th and 9th dialog and so
	/// on.
	/// </summary>
	void ShowAdInterstitial ()
	{
		int i = SecurePlayerPrefs.GetInt ("totalIntertitialShown", "1", Global.PASSWORD);

		// Each branch tries the Google interstitial, then the Chartboost interstitial, then
		// Chartboost more-apps, and shows the first one ready; i advances only when something is
		// shown, so the next dialog tries again, and j advances only for a Google ad.
		if (i == 2 || i % 3 == 0) {
			int j = SecurePlayerPrefs.GetInt ("totalIntertitials", "1", Global.PASSWORD);
			if (j % 2 == 0) {
				if (GoogleMobileAdsScript.interstitial.IsLoaded ()) {
					j++;
					i++;
					GoogleMobileAdsScript.ShowInterstitial ();
				} else if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)) {
					i++;
					ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
				} else if (ChartboostSDK.Chartboost.hasMoreApps(ChartboostSDK.CBLocation.Default)) {
					i++;
					ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
				}
			} else {
				if (GoogleMobileAdsScript.interstitial.IsLoaded ()) {
					j++;
					i++;
					GoogleMobileAdsScript.ShowInterstitial ();
				} else if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default)) {
					i++;
					ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
				} else if (ChartboostSDK.Chartboost.hasMoreApps(ChartboostSDK.CBLocation.Default)) {
					i++;
					ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
				}
			}        
                        SecurePlayerPrefs.SetString ("totalIntertitials", j + string.Empty, Global.PASSWORD);
		} else {
			// Off-turn calls just advance the counter toward the next ad turn.
			i++;
		}

		SecurePlayerPrefs.SetString ("totalIntertitialShown", i + string.Empty, Global.PASSWORD);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Called from other scripts when the player is hit: it restarts the overlay at full opacity
	/// and opens its 3-second window.
	/// </summary>
	public static void playerHited()
	{
		alphaHited = 1;
		hitedTime = Time.time;
	}

	/// <summary>
	/// Yields zero seconds so that it can run as a coroutine; its work is turning on the large
	/// Android activity indicator.
	/// </summary>
	IEnumerator Load ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (0);
	}

	void HideGun ()
	{
		gunHanddle.HideAllGuns ();
	}

	void BannerAd ()
	{
		GoogleMobileAdsScript.bannerView.Show ();
	}
}
