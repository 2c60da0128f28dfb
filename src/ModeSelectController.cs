/*
 * Mode select screen. display records MODESELECT, and the back button hides it and returns to the
 * garage's car select.
 */
using UnityEngine;

public class ModeSelectController : MonoBehaviour {
	public GameObject container;

	private static ModeSelectController _instance;

	public void buttonBackClicked() {
		hide();
		GarageController.instance.display();
	}

	public void display() {
		container.SetActive(true);
		MenuController.menuState = MenuState.MODESELECT;
	}

	public void hide() {
		container.SetActive(false);
	}

	public static ModeSelectController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<ModeSelectController>();
			return _instance;
		}
	}
}
