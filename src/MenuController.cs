/*
 * Drives a Unity main menu: it routes button presses and the Escape key to popups and sub-screens,
 * records the active screen in the static menuState, and switches between the play-now view and
 * the garage. Start queues optional startup prompts (daily bonus, review request) in
 * startupActions. Each call to displayActiveScreen on the play-now screen runs the next queued
 * prompt, and the review popup's buttons run the one after it. While a transition coroutine is
 * held in playNowAnimationEnumerator, the play-now and garage-back buttons do nothing. Offer icons
 * are refreshed on display and whenever the online settings change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
	public GarageCameraController garageCameraController;
	public GameObject containerGO;
	public Camera menuCamera;

	public GameObject freeCarIconGO;
	public GameObject dailyBonusIconGO;
	public GameObject starterPackIconGO;
	public GameObject logoGO;
	public CanvasGroup logoGroup;
	public RectTransform logoRect;
	public GameObject playnowGO;
	public GameObject freeTicketGO;
	public GameObject rateIconGO;
	public Text rateIconCoinsLabel;
	public GameObject plusOneIconGO;
	public Text plusOneIconCoinsLabel;
	public ParticleSystem ticketParticles;
	public GarageController garageController;
	#pragma warning disable 414
	private TaskAfterSignIn taskAfterSignIn;
	#pragma warning restore 414
	/// <summary>
	/// Cached by the instance property on first lookup; static members such as
	/// executeNextStartupAction and playTicketParticles reach the scene object through it.
	/// </summary>
	private static MenuController _instance = null;
	/// <summary>
	/// Static, so the active screen survives scene reloads and is shared by every caller;
	/// hideActiveScreen, displayActiveScreen and the Escape handling all branch on it.
	/// </summary>
	public static MenuState menuState;

	public Image dailyBonusIcon;
	public Image starterPackIcon;
	public Image questsIcon;
	public Image freeCarIcon;

	/// <summary>
	/// Non-null while a transition coroutine runs, which blocks repeat presses of play-now and
	/// garage-back; stays null when qualityLevel is 0 because no coroutine is started.
	/// </summary>
	private IEnumerator playNowAnimationEnumerator;

	/// <summary>
	/// FIFO queue of startup prompts, filled in Start (daily bonus before review) and drained one
	/// entry per executeNextStartupAction call.
	/// </summary>
	private List<StartupActions> startupActions = new List<StartupActions>();
	public delegate void StartupActions();

	#region CONTROLLER_METHODS

	/// <summary>
	/// Static, so the review prompt is offered at most once per process even if the menu scene
	/// loads again.
	/// </summary>
	private static bool didAskForReview;
	private void askForReview()
	{
		didAskForReview = true;

		PopupController.display(ScriptLocalization.askforreviewtitle, ScriptLocalization.askforreview);
		// Both buttons continue the startup queue. Yes also marks the rating offer done before
		// opening the store page, and the next prompt still runs because it is deferred by a
		// coroutine.
		PopupController.addButton(ScriptLocalization.no, delegate {
			executeNextStartupAction();
		}, PopupButtonColor.GRAY);
		PopupController.addButton(ScriptLocalization.yes, delegate {
			DataController.instance.offerRateCompleted = true;
			executeNextStartupAction();
			Application.OpenURL(OnlineSettings.instance.settings.offerRateURL);
		}, PopupButtonColor.YELLOW);
	}

	#pragma warning disable 414
	private void authenticationSucceeded (string userId)
	{
		switch (taskAfterSignIn) {
			case TaskAfterSignIn.DISPLAYQUEST:
				break;
			case TaskAfterSignIn.DISPLAYLEADERBOARDS:
				break;
			case TaskAfterSignIn.DISPLAYACHIEVEMENTS:
				break;
		}
		
		taskAfterSignIn = TaskAfterSignIn.NONE;
	}
	#pragma warning restore 414

	public void buttonAchievementsClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);
	}

	public void buttonBonusGameClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);

		// Hides whichever screen menuState names, so the mini game opens over an empty menu.
		hideActiveScreen ();
		MiniGameController.instance.display();
	}

	#pragma warning disable 414
	private void askForQuit()
	{
		PopupController.display(ScriptLocalization.conform, ScriptLocalization.areyousurequit);
		PopupController.addButton(ScriptLocalization.ok,null,PopupButtonColor.YELLOW);
	}
	#pragma warning restore 414

	public void buttonDailyBonusClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);

		DailyBonusController.display ();
	}

	public void buttonFreeCarClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);

		PassCodeController.display ();
	}

	public void buttonGarageBackClicked ()
	{
		// Ignored while the garage keyboard is open or a transition is still running.
		if (GarageController.keyboard == null && playNowAnimationEnumerator == null) 
		{
			// Discards pending garage changes before leaving.
			garageController.buttonCancelClicked ();
			MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);

			garageCameraController.setCameraType (CameraType.PLAYNOW);
			menuState = MenuState.PLAYNOWSCREEN;
			
			garageController.hide ();
			showMainMenuUI ();

			playnowGO.SetActive (true);

			displayStarterPackIcon ();

			if (DataController.instance.qualityLevel > 0)
			{
				playNowAnimationEnumerator = garageBackAnimation ();
				StartCoroutine (playNowAnimationEnumerator);
			}
		}
	}

	public void buttonHighScoresClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);
	}

	public void buttonLikeUsClicked ()
	{
		Application.OpenURL(OnlineSettings.instance.settings.facebookPageURL);
	}

	public void buttonPlaynowClicked ()
	{
		if (playNowAnimationEnumerator == null) 
		{
			MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);
			garageCameraController.setCameraType(CameraType.GARAGE);
			showGarageUI();
			
			if (DataController.instance.qualityLevel > 0)
			{
				playNowAnimationEnumerator = playNowAnimation();
				StartCoroutine (playNowAnimationEnumerator);
			}

			freeCarIconGO.SetActive (false);
			dailyBonusIconGO.SetActive (false);
			starterPackIconGO.SetActive (false);
			playnowGO.SetActive (false);
		}
	}

	public void buttonPlusOneClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);
		LoadingController.display ();
		StartCoroutine (hideLoadingController ());
	}

	public void buttonQuestsClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);
		// Records when quests were last used, as a timestamp.
		DataController.instance.featureUsageQuests = Utilities.currentTimestamp;
	}

	public void buttonRateUsClicked()
	{
		StoreController.instance.buttonOfferRateClicked();
	}

	public void buttonSettingsClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);

		SettingsController.display ();
	}

	public void buttonStarterPackClicked ()
	{
		MenuSoundController.instance.playFromPool (AudioType.UI_CLICK);

		StarterPackController.display ();
	}

	private void checkHighlights ()
	{
		if (DataController.instance.tickets <= 0 ||
		    DataController.instance.featureUsageDailyBonus >= Utilities.currentTimestamp - 1209600)
		{
			if (DataController.instance.featureUsageQuests < Utilities.currentTimestamp - 864000 ||
			    (DataController.instance.codes < 3 && DataController.instance.featureUsagePasscode < Utilities.currentTimestamp - 2592000))
			{

			}
		}
	}

	public bool checkIfDailyBonusShouldBeDisplayed ()
	{
		if (DailyBonusController.canClaimBonus)
		{
			// Queues the popup instead of showing it, so it appears after the menu is laid out and
			// before any review request queued later.
			startupActions.Add(DailyBonusController.display);
			return true;
		}
		return false;
	}

	public bool checkIfReviewShouldBeAsked ()
	{
		int launchCount = DataController.instance.launchCount;
		// Example: launchCount 7 gives IndexOf 1, so the prompt is queued; launchCount 8 gives -1,
		// so it is not.
		List<int> validRateUsLaunchCounts = new List<int>(new int[] {3, 7, 10, 15, 20, 30, 40, 50});
		if (!didAskForReview && validRateUsLaunchCounts.IndexOf(launchCount) >= 0 && !DataController.instance.offerRateCompleted)
		{
			startupActions.Add(askForReview);
			return true;
		}
		return false;
	}

	public void displayActiveScreen ()
	{
		switch (menuState)
		{
			case MenuState.PLAYNOWSCREEN:
				displayFreeTicketBadge();
				// The rate offer takes precedence: the plus-one offer is refreshed only when no
				// rate icon applies.
				if (!displayRateIcon())
				{
					displayPlusOneIcon();
				}
				containerGO.SetActive (true);
				playnowGO.SetActive(true);
				displayStarterPackIcon ();

				// Pops one queued startup prompt. Every return to the play-now screen through this
				// method pops another, so queued prompts keep appearing until the queue is empty.
				executeNextStartupAction();

				break;
			case MenuState.CARSELECT:
				garageController.display();
				break;
			case MenuState.LEVELSELECT:
				LevelMenuController.instance.display();
				break;
			case MenuState.MODESELECT:
				ModeSelectController.instance.display();
				break;
		}
	}

	private void displayFreeTicketBadge ()
	{
		// Shown while tickets are left.
		freeTicketGO.SetActive (DataController.instance.tickets > 0);
	}

	/// <summary>
	/// When the offer applies, this only writes the amount, for example 1500 as "1,500" under an
	/// English culture, and leaves the icon's active state as it is. Otherwise it hides the icon.
	/// </summary>
	public bool displayPlusOneIcon ()
	{
		if (OnlineSettings.instance.settings.offerPlusOneCoins > 0 && !DataController.instance.offerPlusOneCompleted)
		{
			plusOneIconCoinsLabel.text = OnlineSettings.instance.settings.offerPlusOneCoins.ToString ("N0");
			return true;
		}
		else
		{
			plusOneIconGO.SetActive (false);
			return false;
		}
	}

	public bool displayRateIcon()
	{
		if (OnlineSettings.instance.settings.offerRateCoins > 0 && !DataController.instance.offerRateCompleted)
		{
			rateIconCoinsLabel.text = OnlineSettings.instance.settings.offerRateCoins.ToString("N0");
			return true;
		}
		else
		{
			rateIconGO.SetActive(false);
			return false;
		}
	}

	public void displaySelectedCarModelInGarage(string model)
	{
		buttonPlaynowClicked();
		GarageController.instance.displayCarModel(model);
	}

	public void displayStarterPackIcon ()
	{
		// With no starter pack configured, the icon is hidden.
		StarterPackData starterPack = OnlineSettings.instance.settings.starterPack;
		if (starterPack == null)
		{
			starterPackIconGO.SetActive (false);
		}
		else
		{
			// Seconds since the Unix epoch in UTC. With install time 1000 and duration 86400, the
			// icon is hidden from time 87400 on and shown before.
			int time = (int)DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).TotalSeconds;
			starterPackIconGO.SetActive (DataController.instance.installTimeStamp + starterPack.duration - time > 0);
		}
	}

	public static void executeNextStartupAction ()
	{
		// Static entry point, so popup callbacks can continue the queue without holding a
		// reference.
		instance.StartCoroutine (instance.executeNextStartupActionIEnumerator ());
	}

	private IEnumerator executeNextStartupActionIEnumerator ()
	{
		// Waiting three frames gives the caller time to finish. The current action is removed
		// before the next call reads the list, even when the invoked action requests the next one
		// immediately.
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		
		if (instance.startupActions.Count > 0)
		{
			instance.startupActions[0].Invoke();
			instance.startupActions.RemoveAt(0);
		}
	}

	private IEnumerator garageBackAnimation ()
	{
		// Together with the loop below, the buttons stay locked for about 0.55 seconds after
		// returning from the garage.
		yield return new WaitForSeconds (0.25f);

		float startTime = Time.time;
		float duration = 0.3f;
		float endTime = startTime + duration;
		
		while (Time.time < endTime)
		{
			yield return new WaitForEndOfFrame();
		}
		
		playNowAnimationEnumerator = null;
	}

	public void hideActiveScreen ()
	{
		switch (menuState)
		{
			case MenuState.PLAYNOWSCREEN:
				containerGO.SetActive (false);
				freeCarIconGO.SetActive (false);
				dailyBonusIconGO.SetActive (false);
				starterPackIconGO.SetActive (false);
				playnowGO.SetActive (false);
				break;
			case MenuState.CARSELECT:
				garageController.hide();
				break;
			case MenuState.LEVELSELECT:
				LevelMenuController.instance.hide();
				break;
			case MenuState.MODESELECT:
				ModeSelectController.instance.hide();
				break;
		}
	}

	private IEnumerator hideLoadingController ()
	{
		yield return new WaitForSeconds (3);
		LoadingController.hide ();
		// Marks the offer complete before refreshing, so the displayPlusOneIcon call at the end
		// hides the icon.
		DataController.instance.offerPlusOneCompleted = true;
		DataController.instance.addCoins (OnlineSettings.instance.settings.offerPlusOneCoins);
		PopupController.display (ScriptLocalization.thankyou, ScriptLocalization.coinsadded);
		PopupController.addButton (ScriptLocalization.ok, null, PopupButtonColor.YELLOW);
		displayPlusOneIcon ();
	}
	
	void OnDisable ()
	{
		// A new delegate over the same target and method compares equal, so this removes the
		// handler added in OnEnable. Keeping these two methods paired stops events reaching a
		// disabled menu.
		DataController.ticketsChanged -= new DataController.ticketsChangedDelegate (displayFreeTicketBadge);
		OnlineSettings.settingsChanged -= settingsChanged;
	}

	void OnEnable ()
	{
		DataController.ticketsChanged += new DataController.ticketsChangedDelegate (displayFreeTicketBadge);
		OnlineSettings.settingsChanged += settingsChanged;
	}

	private IEnumerator playNowAnimation ()
	{
		float startTime = Time.time;
		float duration = 0.3f;
		float endTime = startTime + duration;
		
		while (Time.time < endTime)
		{
			yield return new WaitForEndOfFrame();
		}
		
		playNowAnimationEnumerator = null;
	}

	public static void playTicketParticles (int count)
	{
		// Runs on the scene instance. Example: count 3 emits three single particles 0.3 seconds
		// apart; a count of zero or less emits nothing.
		instance.StartCoroutine (instance.playTicketParticlesCoroutine (count));
	}

	public IEnumerator playTicketParticlesCoroutine (int count)
	{
		for (int i = 0; i < count; i ++)
		{
			ticketParticles.Emit (1);
			yield return new WaitForSeconds (0.3f);
		}
	}

	/// <summary>
	/// Called when the online settings change, so the offer icons follow new coin amounts without a
	/// screen change.
	/// </summary>
	private void settingsChanged ()
	{
		if (!displayRateIcon ())
		{
			displayPlusOneIcon();
		}
	}

	private void showGarageUI()
	{
		containerGO.SetActive(false);

		garageController.display();
	}
	

	private void showMainMenuUI()
	{
		containerGO.SetActive(true);
		
		garageController.hide();
		
		SharedMenusController.instance.signInActive = true;
	}

	private void Start()
	{
		garageController.hide();
		Debug.Log ("cur=="+gameObject.name+",parent"+gameObject.transform.parent.name);

		// play main menu music
		MenuSoundController.startMenuMusic();

		// The state must be set before displayActiveScreen, which runs the first queued startup
		// prompt on the play-now screen.
		menuState = MenuState.PLAYNOWSCREEN;

		checkIfDailyBonusShouldBeDisplayed ();
		checkIfReviewShouldBeAsked ();
		displayActiveScreen ();
		settingsController.InitInstance ();
	}

	public SettingsController settingsController;

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Each press closes only the first open overlay in this priority order. Only with no
			// overlay open does it act on the current screen.
			if (PopupController.isOpen)
			{
				PopupController.hide();
			}
			else if (PassCodeController.isOpen)
			{
				PassCodeController.instance.hide ();
			}
			else if (StarterPackController.isOpen)
			{
				StarterPackController.instance.hide ();
			}
			else if (DailyBonusController.isOpen)
			{
				DailyBonusController.instance.hide();
			}
			else if (StoreController.isOpen)
			{
				StoreController.instance.hide ();
			}
			else if (HighlightController.isOpen)
			{
				HighlightController.instance.hide ();
			}
			else if (MiniGameController.isOpen)
			{
				MiniGameController.instance.buttonBackClicked ();
			} else if (menuState == MenuState.CARSELECT) {
				// In the garage, an open share picture is closed before the garage itself is left.
				if (ShareController.isOpen)
				{
					ShareController.instance.buttonPictureCloseClicked();
				}
				else
				{
					buttonGarageBackClicked();
				}
			}
			else if (menuState == MenuState.PLAYNOWSCREEN)
			{
				Facade.Instance.OnQuit();
			} else if (menuState == MenuState.LEVELSELECT) {
				LevelMenuController.instance.buttonBackClicked ();
			} else if (menuState == MenuState.MODESELECT) {
				ModeSelectController.instance.buttonBackClicked ();
			}
		}
	}

	public static MenuController instance
	{
		get
		{
			if (_instance == null)
			{
				// The lookup repeats on each access until a MenuController exists in the scene;
				// until then the property returns null.
				_instance = (MenuController) FindObjectOfType(typeof(MenuController));
			}
			return _instance;
		}
	}
	#endregion
}
