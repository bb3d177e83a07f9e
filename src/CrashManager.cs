using UnityEngine;

public class CrashManager : MonoBehaviour {

	/// <summary>
	/// A finished source stays active for up to 0.3 s until the next refresh, and PlayCrash skips
	/// it until then.
	/// </summary>
	private const float REFRESH_UNUSED_AUDIO_SOURCES_TIME = 0.3F;

	private const string STR_AUDIOCLIP_CRASH_1 = "crash1";
	private const string STR_AUDIOCLIP_CRASH_2 = "crash2";
	private const string STR_AUDIOCLIP_CRASH_3 = "crash3";
	
	private const string STR_NAME_GAME_OBJECT_CRASH = "CrashSound";
	private const int NUMBER_OF_CRASHES = 3;

	/// <summary>
	/// Static and shared, so clips rotate across every call: crash1, crash2, crash3, then the
	/// fourth crash plays crash1 again.
	/// </summary>
	private static int indexCrash;
	public int numOfAudioSources;
	private static int internalNumOfAudioSources; 
	private static AudioClip[] crashes;
	private static GameObject [] pointsAudio;

	void Awake()
	{
		crashes = new AudioClip[NUMBER_OF_CRASHES];
		crashes[0] = Resources.Load<AudioClip>(STR_AUDIOCLIP_CRASH_1);
		crashes[1] = Resources.Load<AudioClip>(STR_AUDIOCLIP_CRASH_2);
		crashes[2] = Resources.Load<AudioClip>(STR_AUDIOCLIP_CRASH_3);

		// Static copy so the static PlayCrash and StopCrash can walk the pool. A second
		// CrashManager's Awake replaces the pool. A count of zero leaves it empty.
		internalNumOfAudioSources = numOfAudioSources;
		pointsAudio = new GameObject[internalNumOfAudioSources];
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			CreatePointCrash(i);
		}

		// Needs the pool built first, because SetVolume indexes pointsAudio.
		SetVolume();

		// Refresco cada determinado tiempo
		InvokeRepeating("DisableUnusedAudioSources", 0, REFRESH_UNUSED_AUDIO_SOURCES_TIME);
	}

	/// <summary>
	/// Deactivation is what frees a slot, because PlayCrash chooses by activeSelf, not isPlaying.
	/// </summary>
	private void DisableUnusedAudioSources()
	{
		foreach (GameObject go in pointsAudio)
		{
			if(!go.GetComponent<AudioSource>().isPlaying)
			{
				go.gameObject.SetActive(false);
			}
		}
	}
	
	private void CreatePointCrash(int index)
	{
		//Creo dentro de manager un gameObject donde estara un emisor de audio por cada deteccion de collision de un coche.
		pointsAudio[index] = new GameObject(STR_NAME_GAME_OBJECT_CRASH + (index + 1).ToString());
		//Asigno un emisor de audio al objeto creado
		pointsAudio[index].AddComponent<AudioSource> ();
		//Propiedades del nuevo objeto creado.
		pointsAudio[index].GetComponent<AudioSource> ().playOnAwake = false;
		pointsAudio[index].GetComponent<AudioSource> ().minDistance = 15.0f;
		pointsAudio[index].GetComponent<AudioSource> ().maxDistance = 100.0f;
		// An inactive object marks a free slot.
		pointsAudio[index].SetActive (false);
	}
	
	void OnEnable()
	{
		// Subscribed after Awake, so the pool exists whenever the event fires.
		SaveSettingsIngame.OnFxChanged += SetVolume;
	}
	
	void OnDisable()
	{
		SaveSettingsIngame.OnFxChanged -= SetVolume;
	}

	/**
	 * Reproducir un crash que ocurre justo en la posicion del vehiculo que calcula la colision. Referenciado con la transform "targetCar"
	 * @param targetCar, del coche que ha producido el crash.
	 */
	public static void PlayCrash(Transform targetCar)
	{
		// The first inactive slot wins and the rest are untouched.
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			//Hacemos referencia para hacerlo mas rapido.
			GameObject go = pointsAudio [i];
			//Comprobamos que ese objeto no esta ya activado.   
			if(!go.activeSelf)
			{
				//Actualizamos coordenadas.
				go.transform.position = targetCar.position;
				//Lo hacemos hijo del coche, asi StopCrash lo encuentra por su padre.
				go.transform.parent = targetCar;
				//Lo activamos
				go.SetActive(true);
				//Asignamos el sonido que queremos reproducir.
				go.GetComponent<AudioSource>().clip = crashes[indexCrash % NUMBER_OF_CRASHES]; //play consecutively
				//Play...
				go.GetComponent<AudioSource>().Play();
				//Sonidifos consecutivos.
				indexCrash ++;
				//Salimos del bucle
				return;
			}
		}

		// With every slot active the crash is dropped. No playing sound is cut off to make room.
		Debug.LogError("ATENCION: Todos los AudiosSources estan ocupados y el sonido(Crash) no se ha reproducido. Si esto ocurre con frecuencia aumentar numOfAudioSources");
	}

	
	/**
	 * Parar un Crash que ya ha sido reproducido. Referenciado con la transform "targetCar"
	 * @param targetCar, del coche que ha producido el crash.
	 */
	public static void StopCrash(Transform targetCar)
	{
		// Stops at most one source, the first active one whose parent is targetCar.
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			//Hacemos referencia para hacerlo mas rapido.
			GameObject go = pointsAudio [i];
			//Comprobamos que ese objeto no esta ya activado/parado.  
			if(go!=null && go.activeSelf && go.transform.parent != null && targetCar.gameObject == go.gameObject.transform.parent.gameObject)
			{
				//Paramos el sonido.
				go.GetComponent<AudioSource>().Stop();
				//Lo desactivamos
				go.SetActive(false);
				print("parando" + targetCar.gameObject.name);
				//Salimos del bucle
				return;
			}
		}
	}

	public void SetVolume()
	{
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			pointsAudio[i].GetComponent<AudioSource>().volume = Manager.Instance.fxVolumen;
		}
	}
}
