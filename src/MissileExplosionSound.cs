using UnityEngine;

public class MissileExplosionSound : MonoBehaviour {

	/// <summary>
	/// Freed slots show up at most 0.3 s after their clip ends.
	/// </summary>
	private const float REFRESH_UNUSED_AUDIO_SOURCES_TIME = 0.3F;
	
	private const string STR_AUDIOCLIP_EXPLOSION_1 = "explosion1";
	private const string STR_AUDIOCLIP_EXPLOSION_2 = "explosion2";
	private const string STR_AUDIOCLIP_EXPLOSION_3 = "explosion3";
	
	private const string STR_NAME_GAME_OBJECT_POINT_EXPLOSION = "SoundExplosion";
	private const int NUMBER_OF_EXPLOSIONS = 3;
	
	/// <summary>
	/// Static and shared, so explosions cycle explosion1, explosion2, explosion3, with the fourth
	/// playing explosion1 again.
	/// </summary>
	private static int indexExplosion;
	public int numOfAudioSources;
	private static int internalNumOfAudioSources; 
	private static AudioClip[] explosions;
	private static GameObject [] pointsAudio;
	
	void Awake()
	{
		// Static copy so the static Play can reach the pool. A second instance's Awake replaces
		// it.
		internalNumOfAudioSources = numOfAudioSources;
		explosions = new AudioClip[NUMBER_OF_EXPLOSIONS];
		explosions[0] = Resources.Load<AudioClip>(STR_AUDIOCLIP_EXPLOSION_1);
		explosions[1] = Resources.Load<AudioClip>(STR_AUDIOCLIP_EXPLOSION_2);
		explosions[2] = Resources.Load<AudioClip>(STR_AUDIOCLIP_EXPLOSION_3);
		pointsAudio = new GameObject[internalNumOfAudioSources];
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			CreatePointExplosion(i);
		}
		
		// Needs pointsAudio filled first.
		SetVolume();

		// Refresco cada determinado tiempo
		InvokeRepeating("DisableUnusedAudioSources", 0, REFRESH_UNUSED_AUDIO_SOURCES_TIME);
	}

	private void CreatePointExplosion(int index)
	{
		//Creo dentro de manager un gameObject donde estara un emisor de audio por cada deteccion de collision de un coche.
		pointsAudio[index] = new GameObject(STR_NAME_GAME_OBJECT_POINT_EXPLOSION + (index + 1).ToString());
		//Asigno un emisor de audio al objeto creado
		pointsAudio[index].AddComponent<AudioSource> ();
		//Propiedades del nuevo objeto creado.
		pointsAudio[index].GetComponent<AudioSource> ().playOnAwake = false;
		// With linear rolloff the sound fades evenly to silence at maxDistance.
		pointsAudio[index].GetComponent<AudioSource> ().rolloffMode = AudioRolloffMode.Linear; 
		// Full volume within 20 units, silent past 400.
		pointsAudio[index].GetComponent<AudioSource> ().minDistance = 20.0f;
		pointsAudio[index].GetComponent<AudioSource> ().maxDistance = 400.0f;
		pointsAudio[index].SetActive (false);
	}
	
	//Actualizar coordenadas de llamada y asignar un enemigo nuevo al objeto creado.
	static void UpdatePositionPointAudio(GameObject go, Transform targetCar)
	{
		go.transform.position = targetCar.position;
		// The explosion follows the car, and the car keeps it as a child until it is reused.
		go.transform.parent = targetCar;
	}
	
	void OnEnable()
	{
		SaveSettingsIngame.OnFxChanged += SetVolume;
	}
	
	void OnDisable()
	{
		SaveSettingsIngame.OnFxChanged -= SetVolume;
	}
	
	/**
	 * Reproducir un sonido de explosion que ocurre el la posicion del coche que explosiona.
	 * @param targetCar, del coche que explosiona.
	 */
	public static void Play(Transform targetCar)
	{		
		// The first inactive slot gets the explosion.
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			//Hacemos referencia para hacerlo mas rapido.
			GameObject go = pointsAudio [i];
			//Comprobamos que ese objeto no esta ya activado. 
			if(!go.activeSelf)
			{
				UpdatePositionPointAudio(go, targetCar);
				//Lo activamos
				go.SetActive(true);
				//Asignamos el sonido que queremos reproducir.
				go.GetComponent<AudioSource>().clip = explosions[indexExplosion % NUMBER_OF_EXPLOSIONS]; //play consecutively
				//Play...
				go.GetComponent<AudioSource>().Play();
				//Sonidifos consecutivos.
				indexExplosion ++;
				//Salimos del bucle
				return;
			}
		}
		
		// With every slot active the explosion is dropped.
		Debug.LogError("ATENCION: Todos los AudiosSources estan ocupados y el sonido(explosion) no se ha reproducido. Si esto ocurre con frecuencia aumentar numOfAudioSources");
	}

	/// <summary>
	/// Deactivating finished sources is the only thing that returns slots to Play.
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
	
	public void SetVolume()
	{
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			pointsAudio[i].GetComponent<AudioSource>().volume = Manager.Instance.fxVolumen;
		}		
	}
}
