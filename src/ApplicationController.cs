using UnityEngine;

/// <summary>
/// Holds the game's cars and counts the program's launches.
/// </summary>
public class ApplicationController : MonoBehaviour {
	public CarData[] cars;

	private static ApplicationController _instance;

	public delegate void googleProfileChangedDelegate();
	public static event googleProfileChangedDelegate googleProfileChanged;

	void Awake() {
		DataController.instance.launchCount = DataController.instance.launchCount + 1;
	}

	public static CarData getCarWithModel(string model) {
		foreach(CarData car in instance.cars) {
			if(car.model == model) return car;
		}
		return null;
	}

	/// <summary>
	/// The sign-in service is not part of this code; its sign-out changes the profile.
	/// </summary>
	public void userSignedOut() {
		if(googleProfileChanged != null) googleProfileChanged();
	}

	public static ApplicationController instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<ApplicationController>();
			return _instance;
		}
	}
}
