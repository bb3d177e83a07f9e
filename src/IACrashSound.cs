/*
 * Plays one of three crash clips through the assigned AudioSource when this object collides with
 * something tagged Camaro or Enemy, rotating through the clips in order.
 */
using UnityEngine;

public class IACrashSound : MonoBehaviour {

	private const string STR_AUDIOCLIP_CRASH_1 = "crash1";
	private const string STR_AUDIOCLIP_CRASH_2 = "crash2";
	private const string STR_AUDIOCLIP_CRASH_3 = "crash3";
	private const int NUMBER_OF_CRASHES = 3;

	/// <summary>
	/// Static, so the rotation is shared by every instance instead of restarting for each object.
	/// </summary>
	private static int indexCrash;

	public AudioSource audioSource;
	private static AudioClip[] crashes;

	void Awake()
	{
		crashes = new AudioClip[NUMBER_OF_CRASHES];
		crashes[0] = Resources.Load<AudioClip>(STR_AUDIOCLIP_CRASH_1);
		crashes[1] = Resources.Load<AudioClip>(STR_AUDIOCLIP_CRASH_2);
		crashes[2] = Resources.Load<AudioClip>(STR_AUDIOCLIP_CRASH_3);

		SetVolume();
	}

	// Cuando el coche impacta contra el obstaculo.	 	 
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Camaro" || collision.gameObject.tag == "Enemy")
		{
			// The modulo keeps the index in 0..2: counts 0, 1, 2, 3 pick clips 0, 1, 2, 0.
			audioSource.clip = crashes[indexCrash % NUMBER_OF_CRASHES]; //play consecutively
			audioSource.Play();
			indexCrash ++;
		}
	}

	void OnEnable()
	{
		SaveSettingsIngame.OnFxChanged += SetVolume;
	}
	
	void OnDisable()
	{
		SaveSettingsIngame.OnFxChanged -= SetVolume;
	}
	
	public void SetVolume()
	{
		audioSource.volume = Manager.Instance.fxVolumen;
	}
}
