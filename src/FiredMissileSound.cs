/*
 * Gives the missile sound a random pitch from 0.5 to 1.5 on each enable, and follows
 * effects-volume changes while enabled.
 */
using UnityEngine;

public class FiredMissileSound : MonoBehaviour {

	void OnEnable()
	{
		GetComponent<AudioSource>().pitch = Random.Range(0.5f,1.5f);
		SaveSettingsIngame.OnFxChanged += SetVolume;
	}
	
	void OnDisable()
	{
		SaveSettingsIngame.OnFxChanged -= SetVolume;
	}
	
	public void SetVolume()
	{
		GetComponent<AudioSource>().volume = Manager.Instance.fxVolumen;
	}
}
