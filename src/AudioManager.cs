using UnityEngine;

/// <summary>Plays the game's sound effects through one audio source; the base of AudioMgr.</summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance { get; private set; }

	protected virtual void Awake()
	{
		Instance = this;
		GameAudio.s_GameAudio = this as AudioMgr;
	}

	public void PlaySoundEffect(AudioClip clip, float volume)
	{
		if (clip == null)
			return;
		AudioSource source = GetComponent<AudioSource>();
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, volume);
	}
}
