/*
 * Shows a titled message in a popup whose buttons are built at run time. Callers call display
 * first, which drops the previous buttons and sets both texts, then addButton once per choice.
 * Each button becomes a new child of buttonsContainer with a Text and a Button. Every static call
 * goes through the instance found in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A message with buttons. A click on a button closes the popup, then runs its action.
/// </summary>
public class PopupController : MonoBehaviour {
	public GameObject container;
	public Text titleLabel;
	public Text messageLabel;
	public GameObject buttonsContainer;

	private static PopupController _instance;
	private List<GameObject> buttons = new List<GameObject>();

	public static void display(string title, string message) {
		foreach(GameObject button in instance.buttons) {
			// Unity defers Destroy to the end of the frame, but the list is cleared now, so later
			// addButton calls start from an empty list.
			Destroy(button);
		}
		instance.buttons.Clear();
		instance.titleLabel.text = title;
		instance.messageLabel.text = message;
		instance.container.SetActive(true);
	}

	public static void addButton(string label, UnityAction action, PopupButtonColor color) {
		GameObject button = new GameObject(label);
		button.transform.parent = instance.buttonsContainer.transform;
		Text text = button.AddComponent<Text>();
		text.text = label;
		// YELLOW gives (1, 0.85, 0), and any other color gives mid gray.
		text.color = color == PopupButtonColor.YELLOW ? new Color(1, 0.85f, 0) : new Color(0.5f, 0.5f, 0.5f);
		button.AddComponent<Button>().onClick.AddListener(delegate {
			hide();
			if(action != null) action();
		});
		instance.buttons.Add(button);
	}

	public static void hide() {
		instance.container.SetActive(false);
	}

	public static PopupController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<PopupController>();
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
