using UnityEngine;

/// <summary>
/// IAGallardo.
/// Control general de la entidad Gallardo IA (Prefab) según
/// se requiera en el código general del juego.
/// </summary>
public class IAGallardo : MonoBehaviour
{
	private const float CAN_RUN_TIME = 3.2f; //3.2s
	
	private const float REFRESH_BLINK_TIME = 0.2f; //0.2s
	private const float DELAY_DISABLED_LAYER_TIME = 0.1f; //0.1s
	private const float DELAY_DISABLED_GAME_OBJECT_TIME = 2f; //2s
		
	/// <summary>
	/// Variable que actua como valor de posicción en el eje Y.
	/// </summary>
	private float yPosition;
	
	private bool renderActive = true;
	
	/// <summary>
	/// Velocidad de aceleración.
	/// </summary>
	public float speed;
	
	/// <summary>
	/// Máxima velocidad permitida que no se debe superar,
	/// ojo, la aceleración física la consigue por encima.
	/// </summary>
	public float maxSpeedAllow;
	
	/// <summary>
	/// Variable booleana que se informa de si es víctima de un
	/// accidente y, por tanto, para a la espera de ser desactivado.
	/// * Se informa como public por si la fisicá no lo detecta,
	/// poder llamarla desde algún script gestor. -> CrashMe().
	/// </summary>
	[HideInInspector] public bool isCrashed = false;
	
	/// <summary>
	/// Variables informativas para el control de explosión del coche
	/// en el caso de que se haya accidentado.
	/// </summary>
	public Transform explosion1;
	public Transform explosion2; 
	
	
	
	/// <summary>
	/// Variable interna de Transform del gameObject de la clase que utiliza el script.
	/// </summary>
	private Transform myTransform;
	
	
	/// <summary>
	/// Variable para la destrución provocada por Trigger del tipo IADestroyer
	/// la cual permite desactivar a este IAGallardo al querer ser inactivo.
	/// </summary>	
	public bool destroyMe = false;
	
	//Variable de control para que se de un tiempo de reseteo en valores
	//antes de empezar a ser reciclado.
	private bool resetting = false;
		
	//Control de empezar la ruta:
	//..........................
	
	/// <summary>
	/// Variable que informa si el coche está parado o en movimiento.
	/// </summary>
	private bool canRun = false;
	//---
	
	
	//Control de la variable de control de sonido del motor para saber si esta
	//ya siendo reproducida o no.
	private bool isMotorStarted = false;
	
	//Variable de detección & toma automatica del AImer -----------
	Aimer aimer;
	//--------------------------------------------------------------
	
	void Start()
	{
		//Guardamos este GO en su caja para poderlo controlar al ser capturado por el Aimer.
		aimer = GameObject.Find(Aimer.NAME_GAME_OBJECT_AIMER).GetComponent<Aimer>();
		
		myTransform = transform;
		
		//Guardamos la posición en Y de la instanciación del GO
		//para poder resetear su posición siempre al mismo valor
		//por si la física lo deforma.
		yPosition = myTransform.position.y;
	}
	
	/// <summary>
	/// The destroyMe check comes first so a car flagged by a trigger leaves the Aimer before it is
	/// deactivated; OnDisable then resets it for the pool.
	/// </summary>
	void FixedUpdate() 
	{		
		if(destroyMe)
		{
			aimer.RemoveCar(myTransform);
			// SetActive(false) fires OnDisable at once, which clears destroyMe too; the next line
			// keeps the flag false either way. The inactive car starts no motor.
			gameObject.SetActive(false);
			destroyMe = false;
			return;
		}

		if(!isCrashed)
		{
			
			//Si el motor no esta siendo reproducido, hay que comenzar su sonido.
			if(!isMotorStarted)
			{
				// Runs once per life: the flag is cleared in CrashMe and OnDisable so the motor
				// restarts after the car is reused.
				IAMotorManager.PlayMotor(gameObject.transform);
				isMotorStarted = true;
			}
			
			if(canRun)
			{
				//Aceleramos delante... pero respetando la velocidad máxima permitida.
				if(rigidbody.velocity.magnitude < maxSpeedAllow)
				rigidbody.AddRelativeForce(speed*Vector3.forward, ForceMode.Acceleration);
			}
			
			
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		switch(collision.gameObject.tag)
		{
			// Hitting the player or another enemy both crash this car; only a hit on the player
			// also reaches GameLogic.
			case "Camaro":
				CrashMe();
				break;
			case "Enemy":
				CrashMe();
				break;
		}
		
		//Control de accidente contra jugador para añadir mas trafico en el juego.
		if(collision.gameObject.tag == "Camaro")
		{
			GameLogic.crashedIntoEnemy();
		}
	}
	
	/// <summary>
	/// Método que marca este coche Gallardo IA como accidentado.
	/// Este método se puede pedir como 'public' para que el script
	/// pueda ser llamado por externo no solo por el motor de fisicas.
	/// </summary>
	public void CrashMe()
	{
		//Paramos el sonido del motor cuando se choca.
		IAMotorManager.StopMotor(gameObject.transform);
		
		//Com el coche de la IA ha sido accidentado el player debe saberlo.
		//Se debe informar con el sonido del crash y además aumentar la velocidad punta.
		CrashManager.PlayCrash(gameObject.transform);
		
		//Marcamos la variable interna ya comentada de que ha sufrido un accidente.
		isCrashed = true;
		
		//Marcamos la variable de control del motor a 'falso' para informar de que no
		//hay motor y que, por tanto, hay que arrancarlo de nuevo.
		isMotorStarted = false; 
		
		//Habilitamos las físicas para todos sus ejes del rigidbody.
		rigidbody.constraints = RigidbodyConstraints.None;
		
		//Termina voteandolo con el delay del cambio de layer (físicas)
		//y del blink, para que no actue con el funcionamiento de la
		//explosión
		Invoke("ChangeLayer", DELAY_DISABLED_LAYER_TIME);
	}
	
	private void ChangeLayer()
	{
		//Ordenamos el cambio de layer para que deshabilite la colisión entre otros
		//IAGallardo cuando haya sido ya accidentado para que no choque con el
		//resto de IAGallardo que siguen su trayectoria en mind.
		gameObject.layer = 14;	
		
		//Invocamos la recursividad de su destrucción con delay -----------------
		//------------------------------------------------------------------------
		InvokeRepeating("Blink", 0, REFRESH_BLINK_TIME);
		
		//Pero además le informamos de que tiene que desactivarse para
		//poder ser reaprovechado por el pool.
		Invoke("AutoDesactiveByCrashed", DELAY_DISABLED_GAME_OBJECT_TIME);
		//------------------------------------------------------------------------
	}
	
	/// <summary>
	/// Método que para la salidad del bucle infinito de llamadas al
	/// método para peguñar el mesh al hacer la función de parpadeo:
	/// -> Blink!
	/// </summary>
	private void AutoDesactiveByCrashed()
	{
		aimer.RemoveCar(myTransform);
		
		gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Método interno para parpadear el coche antes de su destrucción
	/// o desactivación del GO, ya que su mesh esta codificada con 
	/// recurisividad (Llamada a si mismo pero con delay).
	/// * Se informa del delay en su llamada a través del método InvokeRepeating()
	/// el cual lo comprueba y llama por si mismo de nuevo mientras espera
	/// que termine el delay informado y repite su ciclo hasta que lo marcamos
	/// como método a 'desactivar':
	/// --------
	///     CancelInvoke(String methodName)
	/// --------
	/// * Este método se cancela al desactivar el GO, en el método OnDisable.
	/// </summary>
	private void Blink()
	{
		// resetting is set in ResetValuesCar and cleared in OnEnable, so a Blink that fires during
		// the reset leaves the meshes alone.
		if(!resetting)
		{
			//Buscamos en la GO todos los MeshRenderer (Adelante y atras).
			MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer meshRenderer in meshRenderers)
			{
				//Miramos el switch
				if(renderActive)
				{
					meshRenderer.enabled = false;
				}
				else
				{
					meshRenderer.enabled = true;
				}
			}
			
			//Conmutamos el valor para repetir la acción de llamadas
			//recursivas al método.
			renderActive = !renderActive;
		}
	}
	
	
	/// <summary>
	/// Every pool return, by crash timeout, destroyMe or an outside SetActive, passes through here,
	/// so all reset state lives in ResetValuesCar.
	/// </summary>
	void OnDisable()
	{
		//Paramos el RUN si es por detección de colisión e hijack de AiZone
		canRun = false;
		
		//Llamadas a los posibles valores alterados para restablecerle o sin resetear:
		ResetValuesCar();
		
		//Paramos el sonido del motor cuando se desactiva por colisión.
		IAMotorManager.StopMotor(gameObject.transform);
		isMotorStarted = false;
	}
	
	
	//Metodo que restablece todos los valores que han podido ser alterados en el
	//periodo de tiempo disponible de colisión para que se resetee y no se deforme.
	//Además restablece los CancelInvoke() que hay pendientes que hay y quita
	//la activación del resetting.
	private void ResetValuesCar()
	{
		//Cancelamos las llamadas internas que hay pendientes, en nuestro caso las de
		//parpadeo con llamada recursiva del coche por su mesh.
		CancelInvoke ("Blink");
		
		//Indicamos hasta que verdaderamente no le llega a tocar quetiene que
		//dejar de resetear todos sus valores.
		resetting = true;
		
		//Restablecemos los parametros de colisión y triggers avisados
		isCrashed = false;
		destroyMe = false;
		
		//Restablecemos la rotación inicial prefabricada del coche
		transform.rotation = Quaternion.identity;
		
		//Restablecemos la posición inicial de la instanciación
		//pero sólo el valor de su posición en Y que es el único
		//que se le puede mover por texto.
		transform.position = new Vector3(0, yPosition, 0);
		
		//Restablecemos la física del coche informando al cuerpo rígido
		//de que sus ejes tiene que estar limitados a su rotación o posición
		//como están para el resto de coches que no se han accidentado.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		
		//Cambiamos de nuevo la layer del coche accidentado a:
		//Default - 0
		gameObject.layer = 0;
	}
	
	
	//Este método se encarga de ser llamado cada vez que el GO es activado en el pool.
	void OnEnable()
	{		
		//Devolvemos al coche a su modo normal de MESH.
		//Mediante la cableta recursiva del Blink() miramos
		//si es necesario aplicar el mesh, sino es que deja su
		//valor original activado.
		MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer meshRenderer in meshRenderers)
		{
			// A car disabled halfway through blinking would come back half hidden without this.
			meshRenderer.enabled = true;
		}
		
		//Tiempo de resetear valores en el cocjhe antes de ser reseteado.
		resetting = false;	
		
		//Mecanismo interno prefabricado para que no arranque el coche nada más ser invocado
		//de nuevo y lo haga tras unos segundos controlados intermedios antes de permitirle la
		//velocidad de crucero máxima que se le ha asignado en su variable correspondiente.
		Invoke("CanRun", CAN_RUN_TIME);
	}
	
	/// <summary>
	/// Metodo interno llamado por el delay para permitir la marcha del IA coche
	/// que ha sido instanciado o reseteado su estado para poder ser reciclado
	/// más adelante.
	/// </summary>
	private void CanRun()
	{
		canRun = true;
	}
}
