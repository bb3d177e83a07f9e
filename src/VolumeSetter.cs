/*
 * Sets this object's AudioSource volume from the music or effects setting chosen by audioCategory,
 * once in Start and again on every menu or in-game settings change while enabled.
 */
using UnityEngine;

public class VolumeSetter : MonoBehaviour {
	
	public enum AudioCategory
	{
		NONE,//Por defecto es NONE
		MUSIC,
		FX
	}

	public AudioCategory audioCategory;

	/// <summary>
	/// Sets the volume once at start, since the events only report later changes.
	/// </summary>
	void Start()
	{
		SetVolume();
	}
	
	void OnEnable()
	{
		SaveSettingsMenu.OnMusicChanged += SetVolume;
		SaveSettingsMenu.OnFxChanged += SetVolume;
		
		SaveSettingsIngame.OnMusicChanged += SetVolume;
		SaveSettingsIngame.OnFxChanged += SetVolume;
	}
	
	void OnDisable()
	{
		SaveSettingsMenu.OnMusicChanged -= SetVolume;
		SaveSettingsMenu.OnFxChanged -= SetVolume;
		
		SaveSettingsIngame.OnMusicChanged -= SetVolume;
		SaveSettingsIngame.OnFxChanged -= SetVolume;
	}
	
	private void SetVolume()
	{
		GetComponent<AudioSource>().volume = GetVolumenForAudioCategory();
	}
	
	private float GetVolumenForAudioCategory()
	{
		// NONE keeps the default full volume of 1.
		float volumen = 1;
		switch(audioCategory)
		{
		case AudioCategory.MUSIC:
			volumen = Manager.Instance.musicVolumen;
			break;
		case AudioCategory.FX:
			volumen = Manager.Instance.fxVolumen;
			break;
		}
		return volumen;
	}
}
