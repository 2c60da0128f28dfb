using UnityEngine;

/// <summary>
/// Sounds of one type. SoundController.Start fills length and sources from clips.
/// </summary>
[System.Serializable]
public class AudioPool
{
    public AudioType type;
    public AudioClip[] clips;

    [System.NonSerialized]
    public int length;
    [System.NonSerialized]
    public AudioSource[] sources;

    public void play() {
        sources[Random.Range(0, length)].Play();
    }

    public void setVolume(float volume) {
        foreach (AudioSource source in sources) {
            source.volume = volume;
        }
    }
}
