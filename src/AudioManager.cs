using UnityEngine;

/// <summary>
/// Menu music, game music and the shield loop. The Switch methods mute and unmute them for the settings.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;
	public AudioSource menuMusic;
	public AudioSource gameMusic;
	public AudioSource shieldSound;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// The saved music setting applies from the start (SettingsState.Start applies the effects one).
		if (!Global.playerProfile.isSoundOn)
		{
			SwitchOffBgs();
		}
		PlayMenuBgSound();
	}

	public void PlayGameBgSound()
	{
		gameMusic.Play();
	}

	public void StopGameBgSound()
	{
		gameMusic.Stop();
	}

	public void PlayMenuBgSound()
	{
		menuMusic.Play();
	}

	public void StopMenuBgSound()
	{
		menuMusic.Stop();
	}

	public void PlayShieldSound()
	{
		shieldSound.Play();
	}

	public void StopShieldSound()
	{
		shieldSound.Stop();
	}

	public void SwitchOnBgs()
	{
		menuMusic.mute = false;
		gameMusic.mute = false;
	}

	public void SwitchOffBgs()
	{
		menuMusic.mute = true;
		gameMusic.mute = true;
	}

	public void SwitchOnSfx()
	{
		shieldSound.mute = false;
	}

	public void SwitchOffSfx()
	{
		shieldSound.mute = true;
	}
}
