using UnityEngine;

public class StoreController : MonoBehaviour {
	public GameObject container;

	private static StoreController _instance;

	/// <summary>
	/// Opens the rate address. The first time it also gives the rate offer's coins, and the menu's
	/// rate icon gives way.
	/// </summary>
	public void buttonOfferRateClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
		Application.OpenURL(OnlineSettings.instance.settings.offerRateURL);
		if(!DataController.instance.offerRateCompleted) {
			DataController.instance.offerRateCompleted = true;
			DataController.instance.addCoins(OnlineSettings.instance.settings.offerRateCoins);
			if(!MenuController.instance.displayRateIcon()) {
				MenuController.instance.displayPlusOneIcon();
			}
		}
	}

	public void hide() {
		container.SetActive(false);
		SharedMenusController.instance.storeClosed();
	}

	public static StoreController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<StoreController>();
			return _instance;
		}
	}

	public static bool isOpen {
		get {
			if(instance==null || instance.container==null) return false;
			return instance.container.activeSelf;
		}
	}
}
