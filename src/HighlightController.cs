/*
 * Hides the highlight overlay and reports whether it shows. isOpen is false without an instance or
 * container.
 */
using UnityEngine;

public class HighlightController : MonoBehaviour {
	public GameObject container;

	private static HighlightController _instance;

	public void hide() {
		container.SetActive(false);
	}

	public static HighlightController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<HighlightController>();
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
