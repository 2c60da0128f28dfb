/*
 * Plays the in-game audio: dedicated sources for engine, brake and music, plus pools of one-shot
 * effects keyed by AudioType. Start builds one AudioSource per pooled clip under a new "AudioPool"
 * object, applies the saved volumes and starts a random music track. Volume changes come from
 * DataController events, and pause, resume and restart come from GameController events; all are
 * subscribed only while the component is enabled. Engine and music pitch can follow Time.timeScale
 * for slow motion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SoundController : MonoBehaviour {
	public AudioSource audioCarEngine;
	public AudioSource audioCarBrake;
	public AudioSource audioMusic;
	public AudioClip[] musicSounds;
	public AudioPool[] pool;
	
	private static SoundController _instance;
	
	/// <summary>
	/// Handle of the running brake fade, kept so that a new brake can stop the fade before it
	/// silences the new sound.
	/// </summary>
	private IEnumerator audioCarBrakeEnumerator;
	private Dictionary<AudioType,AudioPool> audioList;
	
	private float musicVolume;
	/// <summary>
	/// Last applied effect volume; brake and engine playback start at this level.
	/// </summary>
	private float sfxVolume;
	
	public void endBrakeSound() {
		audioCarBrakeEnumerator = endBrakeSoundEnumerator();
		StartCoroutine(audioCarBrakeEnumerator);
	}
	
	public IEnumerator endBrakeSoundEnumerator() {
		float timeStart = Time.time;
		float duration = 0.3f;
		float timeEnd = timeStart+duration;
		float startVolume = sfxVolume;
		float endVolume = 0;
		while(Time.time<timeEnd) {
			// Linear fade over 0.3 s; for example, at 0.15 s the volume is half of sfxVolume.
			audioCarBrake.volume = Mathf.Lerp(startVolume, endVolume, (Time.time-timeStart)/duration);
			yield return new WaitForEndOfFrame();
		}
		audioCarBrake.Stop();
		audioCarBrakeEnumerator = null;
	}
	
	public void endSlowDownAudio() {
		audioMusic.pitch = 1;
	}
	
	public void fadeInAll() {
		fadeInMusicVolume();
		fadeInCarEngineVolume();
	}
	
	public void fadeInCarEngineVolume() {
	}
	
	public void fadeInMusicVolume() {
	}
	
	public void fadeOutAll() {
		fadeOutMusicVolume();
		fadeOutCarEngineVolume();
	}

	public void fadeOutCarEngineVolume() {
	}
	
	public void fadeOutMusicVolume() {
	}
	
	void gamePaused() {
		fadeOutAll();
	}
	
	void gameRestarted() {
		fadeInMusicVolume();
	}
	
	void gameResumed() {
		fadeInAll();
	}
	
	public static SoundController instance {
		get {
			if(_instance==null) {
				_instance = FindObjectOfType<SoundController>();
			}
			return _instance;
		}
	}
	
	public void musicVolumeChanged(float newVolume) {
		musicVolume = newVolume;
		audioMusic.volume = newVolume;
	}
	
	void OnDisable() {
		DataController.sfxVolumeChanged -= sfxVolumeChanged;
		DataController.musicVolumeChanged -= musicVolumeChanged;
		GameController.gamePaused -= gamePaused;
		GameController.gameResumed -= gameResumed;
		GameController.gameRestarted -= gameRestarted;
	}
	void OnEnable() {
		DataController.sfxVolumeChanged += sfxVolumeChanged;
		DataController.musicVolumeChanged += musicVolumeChanged;
		GameController.gamePaused += gamePaused;
		GameController.gameResumed += gameResumed;
		GameController.gameRestarted += gameRestarted;
	}
	
	public void playFromPool(AudioType audioType) {
		// Throws KeyNotFoundException for a type that had no pool in the inspector array.
		// audioList exists only after Start.
		audioList[audioType].play();
	}
	
	public void resumeMusic() {
		audioMusic.Play();
	}

	public void setCarEngineSound(int id) {
		// The clip is looked up in Resources by id, and a missing asset leaves the source with a
		// null clip.
		AudioClip clip = Resources.Load("Sounds/Car/[000001]engine_"+id) as AudioClip;
		audioCarEngine.clip = clip;
	}
	
	public void setCarEngineSoundPitch(float pitch) {
		// Scaling by timeScale lowers the engine pitch while the game runs in slow motion.
		audioCarEngine.pitch = pitch * Time.timeScale;
	}
	
	public void sfxVolumeChanged(float newVolume) {
		sfxVolume = newVolume;
		audioCarEngine.volume = newVolume;
		foreach(KeyValuePair<AudioType,AudioPool> entry in audioList) {
			entry.Value.setVolume(newVolume);
		}
	}
	
	public void slowDownAudio() {
		audioMusic.pitch = Time.timeScale;
	}
	
	void Start() {
		GameObject audioPool = new GameObject();
		audioPool.name = "AudioPool";
		
		audioList = new Dictionary<AudioType,AudioPool>();
		foreach(AudioPool sounds in this.pool) {
			sounds.length = sounds.clips.Length;
			sounds.sources = new AudioSource[sounds.length];
			for(int i = 0 ; i < sounds.length ; i++) {
				AudioClip clip 			= sounds.clips[i];
				GameObject go 			= new GameObject();
				go.name					= clip.name;
				go.transform.parent		= audioPool.transform;
				go.AddComponent<AudioSource>();
				go.GetComponent<AudioSource>().clip		= clip;
				
				sounds.sources[i]					= go.GetComponent<AudioSource>();
				// panLevel 0 makes each pooled source play as 2D sound regardless of its position.
				sounds.sources[i].panLevel		= 0;
			}
			// A later pool with the same type replaces an earlier one.
			audioList[sounds.type] = sounds;
		}
		sfxVolumeChanged(DataController.instance.sfxVolume);
		musicVolumeChanged(DataController.instance.musicVolume);
		
		startMusic();
	}
	
	public void startBrakeSound() {
		if(audioCarBrakeEnumerator != null) {
			StopCoroutine(audioCarBrakeEnumerator);
			audioCarBrakeEnumerator = null;
		}
		// A random pitch between 0.9 and 1.1 varies repeated brake sounds.
		audioCarBrake.pitch = Random.Range(0.9f,1.1f);
		audioCarBrake.volume = sfxVolume;
		audioCarBrake.Play();
	}
	
	public void startCarEngineSound() {
		audioCarEngine.volume = sfxVolume;
		audioCarEngine.Play();
	}
	
	public void startMusic() {
		// The integer Random.Range excludes its upper bound, so the index falls inside the array
		// whenever it holds at least one clip.
		audioMusic.clip = musicSounds[Random.Range(0,musicSounds.Length)];
		audioMusic.Play();
	}
	
	public void stopCarEngineSound() {
		audioCarEngine.Stop();
	}
	
	public void stopMusic() {
		audioMusic.Pause();
	}
}
