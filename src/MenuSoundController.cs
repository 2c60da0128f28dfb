/*
 * Gives static access to the menu's sound controller and starts its music.
 */
using UnityEngine;

public class MenuSoundController : SoundController {
	private static MenuSoundController _instance;

	public static void startMenuMusic() {
		instance.startMusic();
	}

	public static new MenuSoundController instance {
		get {
			if(_instance==null) {
				_instance = FindObjectOfType<MenuSoundController>();
			}
			return _instance;
		}
	}
}
