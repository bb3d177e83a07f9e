/*
 * Copies the effects volume to the first AudioSource on this object or a child when the pause
 * logic signals.
 */
using UnityEngine;

public class FxPausedController : MonoBehaviour {

	void OnEnable()
	{
		GUIIngameLogic.OnFxPausedChanged += SetVolume;
	}
	
	void OnDisable()
	{
		GUIIngameLogic.OnFxPausedChanged -= SetVolume;
	}
	
	public void SetVolume()
	{
		AudioSource audioSource = GetComponentInChildren<AudioSource>();
		if(audioSource)
		{
			audioSource.volume = Manager.Instance.fxVolumen;
		}
	}
}
