/*
 * The pass code screen is shown through a static call and hidden through the instance. isOpen
 * reports the container's own active flag, or false without an instance.
 */
using UnityEngine;

public class PassCodeController : MonoBehaviour {
	public GameObject container;

	private static PassCodeController _instance;

	public static void display() {
		instance.container.SetActive(true);
	}

	public void hide() {
		container.SetActive(false);
	}

	public static PassCodeController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<PassCodeController>();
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
