using UnityEngine;

/// <summary>
/// The game's settings, read from Resources/settings.json.
/// </summary>
public class OnlineSettings : MonoBehaviour {
	public SettingsData settings;

	private static OnlineSettings _instance;

	public delegate void settingsChangedDelegate();
	public static event settingsChangedDelegate settingsChanged;

	void Awake() {
		TextAsset file = Resources.Load("settings") as TextAsset;
		settings = JsonUtility.FromJson<SettingsData>(file.text);
	}

	/// <summary>
	/// Raised after every script has subscribed in OnEnable.
	/// </summary>
	void Start() {
		if(settingsChanged != null) settingsChanged();
	}

	public static OnlineSettings instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType<OnlineSettings>();
			return _instance;
		}
	}
}
