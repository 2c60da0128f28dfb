/*
 * Runs the car select screen. display shows its container, records CARSELECT as the menu state and
 * puts the saved car's model on the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageController : MonoBehaviour {
	public GameObject containerGO;
	public Text carModelLabel;

	public static TouchScreenKeyboard keyboard;
	private static GarageController _instance;

	/// <summary>
	/// Shows the last selected car again.
	/// </summary>
	public void buttonCancelClicked() {
		// Uses the saved index, which defaults to 0, so an unset save shows the first car, COUPE
		// here.
		carModelLabel.text = ApplicationController.instance.cars[DataController.instance.lastSelectedCarIndex].model;
	}

	public void display() {
		containerGO.SetActive(true);
		MenuController.menuState = MenuState.CARSELECT;
		buttonCancelClicked();
	}

	public void displayCarModel(string model) {
		CarData car = ApplicationController.getCarWithModel(model);
		if(car != null) carModelLabel.text = car.model;
	}

	public void hide() {
		containerGO.SetActive(false);
	}

	public static GarageController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<GarageController>();
			return _instance;
		}
	}
}
