/*
 * Runs the shared top menu: the coin counter, the store and sign-in buttons, and background panels
 * that other screens show or hide. It listens for coin changes from DataController and animates
 * the label from the last shown amount to the new one. It also credits coins reported by
 * FacadeListener's free-gold event. The show and hide methods only toggle the related GameObjects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SharedMenusController : MonoBehaviour {
	public Text coinsLabel;
	public GameObject signinButtonGO;
	public GameObject userInfoGO;
	public Text usernameLabel;
	public RawImage userPicture;
	
	public GameObject topMenu;
	public GameObject centerBG;
	public GameObject miniGameBG;
	public GameObject signInContainer;
	public GameObject storeOpenIcon;
	public GameObject storeCloseIcon;
	
	public GameObject containerGO;
	
	public ParticleSystem coinParticles;
	
	private static SharedMenusController _instance;
	/// <summary>
	/// Static and reset to 1 after each animation, so a caller can lengthen just the next coin
	/// animation by setting it first.
	/// </summary>
	public static float coinChangeAnimationDuration = 1;
	
	/// <summary>
	/// Last amount shown on the label; it stays -1 until Start reads the saved coins.
	/// </summary>
	private int oldCoins = -1;
	
	public void buttonSigninClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
		LoadingController.display();
	}
	public void buttonStoreClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
        Facade.Instance.ShowFreeCoin();
	}
	
	public void display() {
		containerGO.SetActive(true);
	}
	
	public void displayCenterBG() {
		centerBG.SetActive(true);
	}
	
	public void displayMiniGameBG() {
		miniGameBG.SetActive(true);
	}
	
	public void hide() {
		containerGO.SetActive(false);
	}
	
	public void hideCenterBG() {
		centerBG.SetActive(false);
	}
	
	public void hideMiniGameBG() {
		miniGameBG.SetActive(false);
	}
	
	void OnDisable() {
		DataController.coinsChanged -= updateCoins;
		ApplicationController.googleProfileChanged -= updateGoogleProfile;
        FacadeListener.GetFreeGoldSuccessEvent -= GetFreeCoin;
	}
	
	void OnEnable() {
		DataController.coinsChanged += updateCoins;
		ApplicationController.googleProfileChanged += updateGoogleProfile;
		updateGoogleProfile();
        // Removing before adding keeps the handler from being registered twice if OnEnable runs
        // again without a matching OnDisable.
        FacadeListener.GetFreeGoldSuccessEvent -= GetFreeCoin;
        FacadeListener.GetFreeGoldSuccessEvent += GetFreeCoin;
    }
	
	public static void playCoinParticles() {
		instance.coinParticles.Play();
	}
	
	void Start() {
		oldCoins = DataController.instance.coins;
		coinsLabel.text = oldCoins.ToString("N0");
	}

    public void GetFreeCoin(int coins)
    {
        DataController.instance.addCoins(coins);
    }
	
	public void storeClosed() {
		hideCenterBG();
		storeOpenIcon.SetActive(true);
		storeCloseIcon.SetActive(false);
	}
	
	public void storeOpened() {
		displayCenterBG();
		storeOpenIcon.SetActive(false);
		storeCloseIcon.SetActive(true);
		// Opening the store also shows the sign-in container; closing the store leaves it as it
		// is.
		signInActive = true;
	}
	
	private void updateCoins() {
		StartCoroutine(updateCoinsAnimation());
	}
	
	private IEnumerator updateCoinsAnimation() {
		float startTime = Time.time;
		int newCoins = DataController.instance.coins;
		
		Color newColor = new Color(1,0.77f,0);
		coinsLabel.color = newColor;
		Color oldColor = newColor;
		// Flashes green when coins rise or stay equal and red when they fall, starting from the
		// base gold color and returning to it.
		if(oldCoins<=newCoins)
			newColor = new Color(0.21f,0.7f,0.15f);
		else
			newColor = new Color(0.76f,0.03f,0);
		
		while(Time.time<startTime+coinChangeAnimationDuration) {
			float lerpPoint = (Time.time-startTime)/coinChangeAnimationDuration;
			// The color cycle repeats every second: the first half fades toward the flash color
			// and the second half fades back. With the default duration of 1 the label flashes
			// once.
			float colorLerpPoint = (Time.time-startTime)%1f;
			if(colorLerpPoint<0.5f) {
				coinsLabel.color = Color.Lerp(oldColor, newColor, colorLerpPoint*2);
			} else {
				coinsLabel.color = Color.Lerp(newColor, oldColor, (colorLerpPoint-0.5f)*2);
			}
			// Example: going from 100 to 200, at 0.25 s the label shows 125. The float is rounded
			// by the N0 format and shown with group separators.
			coinsLabel.text = Mathf.Lerp(oldCoins, newCoins, lerpPoint).ToString("N0");
			
			yield return new WaitForEndOfFrame();
		}
		// Sets the exact final amount and the base color, since the loop ends before lerpPoint
		// reaches 1.
		coinsLabel.text = newCoins.ToString("N0");
		coinsLabel.color = oldColor;
		oldCoins = newCoins;
		coinChangeAnimationDuration = 1;
	}
	
	private void updateGoogleProfile() {
	}
	
	private IEnumerator updatePicture() {
		yield return null;
	}
	
	public static SharedMenusController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<SharedMenusController>(); 
			return _instance;
		}
	}
	public bool signInActive {
		set {
			signInContainer.SetActive(value);
		}
	}
}
