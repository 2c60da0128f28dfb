/*
 * Shows the starter pack offer with its contents, prices and a countdown. The component is enabled
 * only while the panel is shown, so Update runs the once-a-second timer only then. Prices are
 * refreshed on start, on display and whenever the online settings change. When the countdown runs
 * out, the panel hides itself and the menu shows the starter pack icon instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StarterPackController : MonoBehaviour {

	public GameObject container;
	public Text 	coinLabel;
	public Text 	ticketLabel;
	public Text 	oldPriceLabel;
	public Text 	priceLabel;
	public Text 	timeLeftLabel;
	
	private static StarterPackController _instance;
	/// <summary>
	/// Static timestamp of the last countdown refresh; the starting value of -5 lets the first call
	/// pass the one-second check.
	/// </summary>
	public static float 		lastTimerUpdate = -5;
	public static bool			isTimerActive = false;
	
	public void buttonBuyClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
		LoadingController.display();
	}
	
	public void buttonCloseClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
		hide();
	}
	
	public static void display() {
		instance.StartCoroutine(instance.displayDelayed());
		instance.enabled=true;
	}
	
	public IEnumerator displayDelayed() {
		yield return new WaitForEndOfFrame();
		updateValues();
		container.SetActive(true);
	}
	
	public void hide() {
		container.SetActive(false);
		instance.enabled=false;
	}
	
	void OnDisable() {
		OnlineSettings.settingsChanged -= updateValues;
	}
	
	void OnEnable() {
		OnlineSettings.settingsChanged += updateValues;
	}
	
	void Start() {
		updateValues();
	}
	
	void Update() {
		updateTimer();
	}
	
	void updateTimer() {
		if(lastTimerUpdate < Time.time - 1 && OnlineSettings.instance.settings.starterPack!=null) {
			lastTimerUpdate = Time.time;
		
			// Seconds left are the install time plus the offer duration minus the current Unix
			// time. For example, 1000 + 86400 − 50000 = 37400 s, shown as 10:23:20. Hours come
			// from TotalHours, so they can exceed 23.
			int currentTimeStamp = (int)(System.DateTime.UtcNow - new System.DateTime(1970,1,1)).TotalSeconds;
			System.TimeSpan timeLeft = System.TimeSpan.FromSeconds( DataController.instance.installTimeStamp+OnlineSettings.instance.settings.starterPack.duration-currentTimeStamp );
			timeLeftLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", Mathf.FloorToInt((float)timeLeft.TotalHours), timeLeft.Minutes, timeLeft.Seconds);
			
			if(timeLeft.TotalSeconds<1) {
				hide();
				MenuController.instance.displayStarterPackIcon();
			}
		}
	}
	
	private void updateValues() {
		if(OnlineSettings.instance.settings.starterPack!=null) {
			coinLabel.text = string.Format(ScriptLocalization.bonus_coin, OnlineSettings.instance.settings.starterPack.coins.ToString("N0"));
			ticketLabel.text = string.Format(ScriptLocalization.bonus_ticket, OnlineSettings.instance.settings.starterPack.tickets);
			// The old price is twice the current price, rounded; for example, 4.99 shows 10 as the
			// old price and 5 as the price.
			oldPriceLabel.text = OnlineSettings.instance.settings.starterPack.currency + (Mathf.RoundToInt( (float)OnlineSettings.instance.settings.starterPack.price*2 ).ToString("N0"));
			priceLabel.text = OnlineSettings.instance.settings.starterPack.currency + (OnlineSettings.instance.settings.starterPack.price.ToString("N0"));
			updateTimer();
		}
	}

	public static StarterPackController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<StarterPackController>(); 
			return _instance;
		}
	}
	
	public static bool isOpen {
		get {
			// Reports the panel as closed instead of throwing when no controller or container
			// exists.
			if(instance==null || instance.container==null) return false;
			return instance.container.activeSelf;
		}
	}
}
