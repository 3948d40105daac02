using UnityEngine;

/// <summary>
/// Plays one-shot sounds, on its own source or on the object that makes the sound.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	public AudioSource source;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// With _atSource the clip plays on the source object's own AudioSource (added when it has none);
	/// otherwise on the manager's source.
	/// </summary>
	public void PlaySound(AudioClip _clip, GameObject _source, float _volume, AudioType _type = AudioType.CLIP, bool _atSource = false)
	{
		AudioSource player = source;
		if (_atSource && _source != null)
		{
			player = _source.GetComponent<AudioSource>();
			if (player == null)
			{
				player = _source.AddComponent<AudioSource>();
			}
		}
		player.PlayOneShot(_clip, _volume);
	}
}
