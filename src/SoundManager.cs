using UnityEngine;

public class SoundManager : MonoBehaviour {

	public enum AudioClipElement 
	{
		COIN, 
		FUEL,
		MISSILE,
		NITROSO
	};

	private const string STR_AUDIOCLIP_COIN = "coin";
	private const string STR_AUDIOCLIP_FUEL = "fuel";
	private const string STR_AUDIOCLIP_MISSILE = "missile";
	private const string STR_AUDIOCLIP_NITROSO = "nitroso";

	public int numOfAudioSources;
	private static AudioClip coin;
	private static AudioClip fuel;
	private static AudioClip missile;
	private static AudioClip nitroso;
	private static int internalNumOfAudioSources;
	private static AudioSource[] audioSources;

	void Awake()
	{
		internalNumOfAudioSources = numOfAudioSources;
		// Anadimos X emisores de audio al Game Object en el que se ejecuta esta clase.
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			// Added to this object rather than to child objects, so they play at its position.
			gameObject.AddComponent<AudioSource>();
		}

		// Also returns any AudioSource already on the object. Those get the same setup, but Play
		// and SetVolume only use the first numOfAudioSources entries.
		audioSources = GetComponents<AudioSource>();
		foreach(AudioSource audioSource in audioSources)
		{
			audioSource.playOnAwake = false;
			// Manager.Instance must already exist when this Awake runs.
			audioSource.volume = Manager.Instance.fxVolumen;
		}
		
		coin = Resources.Load<AudioClip>(STR_AUDIOCLIP_COIN);
		fuel = Resources.Load<AudioClip>(STR_AUDIOCLIP_FUEL);
		missile = Resources.Load<AudioClip>(STR_AUDIOCLIP_MISSILE);
		nitroso = Resources.Load<AudioClip>(STR_AUDIOCLIP_NITROSO);
	}

	/**
	 * Reproducir un audio correspondiente a un audioCLipElement.
	 * @param audioClipElement elemento que necesitamos que suene.
	 */
	public static void Play(AudioClipElement audioClipElement)
	{
		// The slot is chosen by isPlaying, so a finished source is free at once and needs no
		// refresh timer.
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			//Hacemos referencia para hacerlo mas rapido.
			AudioSource audioSource = audioSources[i];
			//Comprobamos que ese audioSource esta libre, si no lo esta nos vamos a otro.
			if(!audioSource.isPlaying)
			{
				// A value outside the four cases keeps whatever clip was there before.
				switch(audioClipElement)
				{
				case AudioClipElement.COIN:
					audioSource.clip = coin;
					break;
				case AudioClipElement.FUEL:
					audioSource.clip = fuel;
					break;
				case AudioClipElement.MISSILE:
					audioSource.clip = missile;
					break;
				case AudioClipElement.NITROSO:
					audioSource.clip = nitroso;
					break;
				}
				
				// Play clip
				audioSource.Play();
				
				// Exit the loop
				return;
			}
		}

		// With every source busy the pickup sound is dropped.
		Debug.LogError("ATENCION: Todos los AudiosSources estan ocupados y el sonido no se ha reproducido. Si esto ocurre con frecuencia aumentar numOfAudioSources");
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
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			audioSources[i].volume = Manager.Instance.fxVolumen;
		}		
	}
}
