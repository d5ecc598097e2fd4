/*
 * Plays effect sounds whose volume follows CustomConfig's sound volume setting.
 */
using UnityEngine;

[AddComponentMenu("Audio")]
[RequireComponent(typeof(AudioSource))]
public class EffectSoundSource : MonoBehaviour
{
	[SerializeField]
	private AudioSource _audioSource;

	private void OnDestroy()
	{
		CustomConfig.OnSoundVolumeChange -= OnSoundVolumeChange;
	}

	private void OnSoundVolumeChange(float volume)
	{
		_audioSource.volume = volume;
	}

	public void Init()
	{
		// Setup and the volume subscription run only while _audioSource is unset, so each Play can
		// call Init without subscribing twice; OnDestroy removes the subscription.
		if (_audioSource == null)
		{
			_audioSource = GetComponent<AudioSource>();
			_audioSource.playOnAwake = false;
			_audioSource.loop = false;
			_audioSource.volume = CustomConfig.SoundVolume;
			CustomConfig.OnSoundVolumeChange += OnSoundVolumeChange;
		}
	}

	public void Play()
	{
		Init();
		_audioSource.Play();
	}

	public void Play(AudioClip clip)
	{
		Init();
		_audioSource.clip = clip;
		_audioSource.Play();
	}
}
