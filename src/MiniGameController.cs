/*
 * The mini game screen, shown over a shared background. Its back button hides the screen and the
 * background, then MenuController shows its active screen again.
 */
using UnityEngine;

public class MiniGameController : MonoBehaviour {
	public GameObject container;

	private static MiniGameController _instance;

	public void buttonBackClicked() {
		container.SetActive(false);
		SharedMenusController.instance.hideMiniGameBG();
		MenuController.instance.displayActiveScreen();
	}

	public void display() {
		container.SetActive(true);
		SharedMenusController.instance.displayMiniGameBG();
	}

	public static MiniGameController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<MiniGameController>();
			return _instance;
		}
	}

	public static bool isOpen {
		get {
			// Gives false rather than failing when there is no instance or container.
			if(instance==null || instance.container==null) return false;
			return instance.container.activeSelf;
		}
	}
}
