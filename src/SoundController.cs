using UnityEngine;

/// <summary>
/// The saved GlobalVariables.sSoundsString value is 1 when sound is off; 0 or a missing key means on.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Instance;
	public AudioClip _clickSound;
	AudioSource _audioSource;

	void Awake()
	{
		Instance = this;
		_audioSource = GetComponent<AudioSource>();
		_audioSource.mute = PlayerPrefs.GetInt(GlobalVariables.sSoundsString) == 1;
	}

	public void OnButtonClick()
	{
		_audioSource.PlayOneShot(_clickSound);
	}

	public void ChangeSoundState()
	{
		_audioSource.mute = !_audioSource.mute;
		PlayerPrefs.SetInt(GlobalVariables.sSoundsString, _audioSource.mute ? 1 : 0);
	}
}
