using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds that belong to no place in the world (2D): each audio mixer group has a
/// source of its own under the manager, so a sound cuts only the previous one of its group.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum SoundMangerAudiomixers
	{
		FX,
		CARDS,
		COMMON_SFXS,
	}

	public static SoundManager Instance { get; private set; }

	private Dictionary<SoundMangerAudiomixers, AudioSource> sources = new Dictionary<SoundMangerAudiomixers, AudioSource>();

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public AudioSource Play2DSound(AudioClip _clip, SoundMangerAudiomixers _mixer)
	{
		AudioSource source;
		if (!sources.TryGetValue(_mixer, out source))
		{
			GameObject sourceObject = new GameObject(_mixer.ToString());
			sourceObject.transform.SetParent(transform, false);
			source = sourceObject.AddComponent<AudioSource>();
			sources[_mixer] = source;
		}
		source.clip = _clip;
		source.Play();
		return source;
	}

	public AudioSource Play2DSound(AudioClip _clip)
	{
		return Play2DSound(_clip, SoundMangerAudiomixers.FX);
	}

	/// <summary>
	/// A sound of a group, looping until stopped when _loop is set, at a pitch.
	/// </summary>
	public AudioSource Play2DSound(AudioClip _clip, bool _loop, float pitch = 1f, SoundMangerAudiomixers mixerType = SoundMangerAudiomixers.FX)
	{
		AudioSource source = Play2DSound(_clip, mixerType);
		source.loop = _loop;
		source.pitch = pitch;
		return source;
	}
}
