using UnityEngine;

public class IAMotorManager : MonoBehaviour {

	private const string STR_AUDIOCLIP_MOTOR = "ia motor";
	
	private const string STR_NAME_GAME_OBJECT_MOTOR = "MotorSound";

	public int numOfAudioSources;
	/// <summary>
	/// Static copy read by the static PlayMotor and StopMotor. The last Awake sets the pool for all
	/// callers.
	/// </summary>
	private static int internalNumOfAudioSources; 
	private static AudioClip motor;
	private static GameObject [] pointsAudio;

	void Awake()
	{
		internalNumOfAudioSources = numOfAudioSources;
		// Loaded only once, then kept across instances.
		if(!motor) motor = Resources.Load<AudioClip>(STR_AUDIOCLIP_MOTOR);
		pointsAudio = new GameObject[internalNumOfAudioSources];
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			CreatePointMotor(i);
		}
		SetVolume();
	}
	
	private void CreatePointMotor(int index)
	{
		//Creo dentro de manager un gameObject donde estara un emisor de audio por cada coche
		pointsAudio[index] = new GameObject(STR_NAME_GAME_OBJECT_MOTOR + (index + 1).ToString());
		//Asigno un emisor de audio al objeto creado
		pointsAudio[index].AddComponent<AudioSource> ();
		//Propiedades del nuevo objeto creado.
		pointsAudio[index].GetComponent<AudioSource> ().playOnAwake = false;
		// Looping sources keep playing until StopMotor. No timer frees them, so the pool size caps
		// how many engines sound at once.
		pointsAudio[index].GetComponent<AudioSource> ().loop = true;
		// Full volume within 5 units, rolling off out to 100.
		pointsAudio[index].GetComponent<AudioSource> ().minDistance = 5.0f;
		pointsAudio[index].GetComponent<AudioSource> ().maxDistance = 100.0f;
		pointsAudio[index].SetActive (false);
	}
	
	//Actualizar coordenadas de llamada y asignar un enemigo nuevo al objeto creado.
	static void UpdatePositionPointAudio(GameObject go, Transform targetCar)
	{
		//Actualizamos TODAS las coordenadas del "punto de escucha" del motor, para que sea llamado en la nueva posicion.
		go.transform.position = targetCar.position;
		//Hacemos que sea hijo de El coche ya que este tambien se ha movido y queremos que siga llegando.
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
	 * Reproducir un sonido de motor referenciado con el coche target
	 * @param targerCar, coche que va a llevar asociado el sonido.
	 */
	public static void PlayMotor(Transform targetCar)
	{
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			//Hacemos referencia para hacerlo mas rapido.
			GameObject go = pointsAudio [i];
			//Comprobamos que ese objeto no esta ya activado.  
			if(!go.activeSelf)
			{
				// Parenting to the car keeps the engine sound moving with it.
				UpdatePositionPointAudio(go, targetCar);
				//Lo activamos
				go.SetActive(true);
				//Asignamos el motor que queremos reproducir.
				go.GetComponent<AudioSource>().clip = IAMotorManager.motor;
				//Play...
				go.GetComponent<AudioSource>().Play();
				//Salimos del bucle
				return;
			}
		}
		
		// A full pool means this car stays silent. No playing engine is replaced.
		Debug.LogError("ATENCION: Todos los AudiosSources estan ocupados y el sonido(MOTOR) no se ha reproducido. Si esto ocurre con frecuencia aumentar numOfAudioSources");
	}
	
	/**
	 * Parar el sonido de motor de "targerCar"
	 * @param targerCar, coche que va a llevar asociado el sonido.
	 */
	public static void StopMotor(Transform targetCar)
	{
		// Stops only the first active source parented to targetCar.
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			//Hacemos referencia para hacerlo mas rapido.
			GameObject go = pointsAudio [i];
			//Comprobamos que ese objeto no esta ya activado/parado.  
			if(go!=null && go.activeSelf && targetCar.gameObject == go.gameObject.transform.parent.gameObject)
			{
				//Paramos el motor.
				go.GetComponent<AudioSource>().Stop();
				//Lo desactivamos
				go.SetActive(false);
				//Salimos del bucle
				return;
			}
		}
	}
	
	public void SetVolume()
	{
		// Applies the current effects volume to every pooled source, whether active or not.
		for(int i = 0;i != internalNumOfAudioSources; i++)
		{
			pointsAudio[i].GetComponent<AudioSource>().volume = Manager.Instance.fxVolumen;
		}
	}
}
