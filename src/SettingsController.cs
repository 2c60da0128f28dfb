/*
 * Drives the settings panel by mapping the labels shown in the select boxes to the enum or integer
 * values held by DataController, and back again. Each UI change is written straight into
 * DataController, and every control is refreshed from DataController whenever the panel is shown.
 * Awake fills the label-to-value maps and derives the reverse maps from them, so the reverse maps
 * exist before any control is set. display activates the object and, at the end of the frame,
 * rebuilds button visibility and control values; hide only turns off the inner container. A lazily
 * found static instance lets other code open the panel without a reference.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {
	public GameObject container;
	
	public GameObject resetButton;
	public GameObject signOutButton;
	public GameObject cloudSaveButton;
	
	public Checkbox sfxToggle;
	public Checkbox musicToggle;
	
	public SelectBox controlList;
	public SelectBox cameraList;
	public SelectBox accelerationList;
	public SelectBox qualityList;
	public SelectBox languageList;
	
	public Slider sensitivitySlider;
	
	/// <summary>
	/// Set by InitInstance, or filled on first use of the instance property.
	/// </summary>
	private static SettingsController _instance;
	
	/// <summary>
	/// Label-to-value maps are filled in Awake. Each select-box callback looks its string up here,
	/// so the labels must match these keys exactly, including case.
	/// </summary>
	public Dictionary<string,string> stringToLanguageCodes = new Dictionary<string,string>();
	public Dictionary<string,int> stringToQuality = new Dictionary<string,int>();
	public Dictionary<string,ControlMode> stringToControlModes = new Dictionary<string,ControlMode>();
	public Dictionary<ControlMode,string> controlModesToString = new Dictionary<ControlMode,string>();
	public Dictionary<string,AccelerationMode> stringToAccelerationModes = new Dictionary<string,AccelerationMode>();
	public Dictionary<AccelerationMode,string> accelerationModesToString = new Dictionary<AccelerationMode,string>();
	public Dictionary<string,CameraMode> stringToCameraModes = new Dictionary<string,CameraMode>();
	public Dictionary<CameraMode,string> cameraModesToString = new Dictionary<CameraMode,string>();
	/// <summary>
	/// Reverse maps are built in Awake by swapping the pairs of the forward maps, so every value in
	/// a forward map must be unique or Dictionary.Add throws.
	/// </summary>
	public Dictionary<string,string> languageCodesToString = new Dictionary<string, string>();
	public Dictionary<int,string> qualityToString = new Dictionary<int, string>();
	
	public void accelerationChanged(string newAcceleration) {
		// Throws KeyNotFoundException if the label is not one of the two keys added in Awake.
		DataController.instance.accelerationMode = stringToAccelerationModes[newAcceleration];
	}
	
	public void InitInstance() {
		_instance = this;
	}

	void Awake() {
		Debug.Log("Awake");
		stringToControlModes.Add("GYRO", ControlMode.GYRO);
		stringToControlModes.Add("BUTTONS", ControlMode.BUTTONS);
		stringToControlModes.Add("STEERING WHEEL", ControlMode.STEERING_WHEEL);
		stringToControlModes.Add("joystick", ControlMode.JOYSTICK);
		
		
		stringToAccelerationModes.Add("MANUAL", AccelerationMode.MANUEL);
		stringToAccelerationModes.Add("AUTO", AccelerationMode.AUTO);
		
		stringToCameraModes.Add("TOP", CameraMode.TOP);
		stringToCameraModes.Add("HOOD", CameraMode.HOOD);
		stringToCameraModes.Add("BACK", CameraMode.BACK);
		
		stringToQuality.Add("LOW", 0);
		stringToQuality.Add("MEDIUM", 1);
		stringToQuality.Add("HIGH", 2);
		
		// Inversion runs after all forward maps are filled; for example the pair ("HIGH", 2)
		// becomes (2, "HIGH") in qualityToString.
		foreach(KeyValuePair<string,ControlMode> pair in stringToControlModes) {
			controlModesToString.Add(pair.Value, pair.Key);
		}
		foreach(KeyValuePair<string,AccelerationMode> pair in stringToAccelerationModes) {
			accelerationModesToString.Add(pair.Value, pair.Key);
		}
		foreach(KeyValuePair<string,CameraMode> pair in stringToCameraModes) {
			cameraModesToString.Add(pair.Value, pair.Key);
		}
		foreach(KeyValuePair<string,string> pair in stringToLanguageCodes) {
			languageCodesToString.Add(pair.Value, pair.Key);
		}
		foreach(KeyValuePair<string,int> pair in stringToQuality) {
			qualityToString.Add(pair.Value, pair.Key);
		}
		
		// Sets the initial control states from saved data, and a saved value with no label in a
		// reverse map throws here. The sound toggles are checked for any volume above zero.
		sfxToggle.isChecked = DataController.instance.sfxVolume>0;
		musicToggle.isChecked = DataController.instance.musicVolume>0;
		sensitivitySlider.value = DataController.instance.sensitivity;
		controlList.setValue(controlModesToString[DataController.instance.controlMode]);
		cameraList.setValue(cameraModesToString[DataController.instance.cameraMode]);
		accelerationList.setValue(accelerationModesToString[DataController.instance.accelerationMode]);
		qualityList.setValue(qualityToString[DataController.instance.qualityLevel]);
	}
	
	public void buttonCloseClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
		hide();
	}
	
	public void buttonCloudClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
	}
	
	public void buttonResetGameClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
		PopupController.display(ScriptLocalization.warning, ScriptLocalization.resetgamerecords);
		PopupController.addButton(ScriptLocalization.cancel, null, PopupButtonColor.GRAY);
		// The reset callback wipes all saved data and reloads the current scene, so the whole menu
		// starts again from the cleared state. The cancel button passes null and only closes the
		// popup.
		PopupController.addButton(ScriptLocalization.reset, delegate() {
			DataController.instance.clearAll();
			Application.LoadLevel(Application.loadedLevel);
		}, PopupButtonColor.YELLOW);
	}
	
	public void buttonSignoutClicked() {
		MenuSoundController.instance.playFromPool(AudioType.UI_CLICK);
		ApplicationController.instance.userSignedOut();
		hide();
	}

	void loadSnapshotFailed(string error) {
		LoadingController.hide();
		PopupController.display ("ERROR", error);
		PopupController.addButton("OK", null, PopupButtonColor.YELLOW);
	}
	
	public void cameraChanged(string newCamera) {
		DataController.instance.cameraMode = stringToCameraModes[newCamera];
	}
	
	public void controlChanged(string newControl) {
		DataController.instance.controlMode = stringToControlModes[newControl];
	}
	
	public void languageChanged(string newLanguage) {
	}
	
	public void qualityChanged(string newQuality) {
		// Example: "MEDIUM" stores 1 and also applies Unity quality level 1 at once.
		DataController.instance.qualityLevel = stringToQuality[newQuality];
		QualitySettings.SetQualityLevel (stringToQuality[newQuality]);
	}
	
	public static void display() {
		// The object must be active before StartCoroutine, since Unity does not start coroutines
		// on an inactive GameObject.
		if(!instance.gameObject.activeSelf) {
			instance.gameObject.SetActive(true);
		}
		instance.StartCoroutine(instance.displayDelayed());
	}
	
	public IEnumerator displayDelayed() {
		// The refresh waits until the current frame is done. Values are read again here so that
		// changes made elsewhere since Awake are shown.
		yield return new WaitForEndOfFrame();
		updateButtons();
		container.SetActive(true);
		sfxToggle.isChecked = DataController.instance.sfxVolume>0;
		musicToggle.isChecked = DataController.instance.musicVolume>0;
		sensitivitySlider.value = DataController.instance.sensitivity;
		controlList.setValue(controlModesToString[DataController.instance.controlMode]);
		cameraList.setValue(cameraModesToString[DataController.instance.cameraMode]);
		accelerationList.setValue(accelerationModesToString[DataController.instance.accelerationMode]);
		qualityList.setValue(qualityToString[DataController.instance.qualityLevel]);
	}
	
	public void hide() {
		container.SetActive(false);
	}
	
	public void musicChanged(bool isChecked) {
		// Maps the checkbox to full or zero volume; this panel sets no level in between.
		DataController.instance.musicVolume = isChecked?1:0;
	}
	
	/// <summary>
	/// Pairs with OnEnable so the handler is removed while the object is disabled and is not added
	/// twice.
	/// </summary>
	void OnDisable() {
		ApplicationController.googleProfileChanged -= updateButtons;
	}
	
	void OnEnable() {
		ApplicationController.googleProfileChanged += updateButtons;
	}
	
	public void sensitivityChanged(float newSensitivity) {
		DataController.instance.sensitivity = newSensitivity;
	}
	
	public void sfxChanged(bool isChecked) {
		DataController.instance.sfxVolume = isChecked?1:0;
	}
	
	void snapshotListUserRequestedNewSnapshot() {
		var saveData = CloudSaveData.create();
		// The success popup is shown right after CloudSaveData.create returns.
		PopupController.display(ScriptLocalization.success, ScriptLocalization.cloudsaved);
		PopupController.addButton(ScriptLocalization.ok, null, PopupButtonColor.YELLOW);
	}
	
	void Start() {
		updateButtons();
	}
	
	private void updateButtons() {
		// In game all three account buttons are hidden. In the menus only the reset button is
		// shown; sign-out and cloud save stay hidden in both states.
		if(MenuController.menuState == MenuState.INGAME) {
			resetButton.SetActive(false);
			signOutButton.SetActive(false);
			cloudSaveButton.SetActive(false);
		} else {
			resetButton.SetActive(true);
			signOutButton.SetActive(false);
			cloudSaveButton.SetActive(false);
		}
	}
	
	public static SettingsController instance {
		get {
			// Falls back to a scene search when InitInstance has not run or the cached object was
			// destroyed, and returns null if none exists.
			if(_instance==null) {
				_instance = FindObjectOfType<SettingsController>();
			}
			return _instance;
		}
	}
}
