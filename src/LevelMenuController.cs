/*
 * Level select screen. display records LEVELSELECT as the menu state, and back hides it and
 * reopens mode select.
 */
using UnityEngine;

public class LevelMenuController : MonoBehaviour {
	public GameObject container;
	public LevelData[] levels;

	private static LevelMenuController _instance;

	public void buttonBackClicked() {
		hide();
		ModeSelectController.instance.display();
	}

	public void display() {
		container.SetActive(true);
		MenuController.menuState = MenuState.LEVELSELECT;
	}

	public void hide() {
		container.SetActive(false);
	}

	public static LevelMenuController instance {
		get {
			// Cached after the first successful find.
			if(_instance == null)
				_instance = FindObjectOfType<LevelMenuController>();
			return _instance;
		}
	}
}
