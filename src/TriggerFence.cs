using UnityEngine;

public class TriggerFence : MonoBehaviour 
{
	//Variable de configuración del sentido que ha tomado el giro
	//para tomar la salida contraria
	//	* -1: izquierda
	//	* 1: derecha
	public int sense = 0;
	
	//Control del valor booleano para detectar que el trigger 
	//es considerado como bala perdida, es decir, no hay valla
	//y es tipo zona aerea.
	//True ----> Bala perdida
	//False ---> Valla normal
	public bool airFence = false;
	
	//Variable constante
	private const float DAMPER_ROTATION = 5f;
	private const float LATERAL_SPEED = 1f;
	
	
	[Comment("Obligatorio si es tipo aireFence", "Obligatorio si es tipo aireFence", "Color.red", 10)]
	public int Comment0;

	void Start () 
	{
		
	}
	
	void OnTriggerEnter(Collider other) 
	{
		//Valla normal
		//Aqui el jugador no hace nada se le mueve solo
		if(other.gameObject.tag == "Camaro" && !airFence)
		{
			// Assumes the player object carries a CarController; otherwise this throws.
			CarController carController = other.gameObject.GetComponent<CarController>();
			
			//Le informamos del sentido que le hara girar, anteriormente
			//calculado según que haya aterrizado en esta trigger stage.
			carController.autoHorizontal = sense;
			// Control stays off until OnTriggerExit on a normal fence gives it back.
			carController.isControllable = false;
			
			//Aviso de warning recibido por haber chocado
			GameLogic.crashedIntoFence();
		}
		
		//Aire balas perdidas
		else
		{
			//NOTA: De momento no hacemos nada en este metodo ya que el resto de las
			//opciones estan siendo tratadas en parte de OnTriggerStay(Collider other)
		}
		
		
	}
	
	void OnTriggerStay(Collider other)
	{
		//Solo ejecutamos el siguiente código si es un TriggerFence (airFence) y si el gameObject
		//de colisión es el coche jugador.
		if(airFence && other.gameObject.tag == "Camaro")
		{	
			//Informamos de que tiene que empujarlo suavemente con una máxima velocidad de LATERAL_SPEED * segundo
			//para que el trigger no se enganche y lo saque al cabo rápido hacia su carril correspondiente.
			if(other.gameObject.rigidbody.velocity.x * sense < LATERAL_SPEED)
				other.gameObject.rigidbody.AddForce(Vector3.right * sense * LATERAL_SPEED, ForceMode.VelocityChange);
	
			//Informamos de que tiene que modificar su ángulo rapidamente, de vuelta a la carretera.
			Quaternion targetRotation = Quaternion.LookRotation(Vector3.forward);
			other.gameObject.transform.rotation = Quaternion.Slerp(other.gameObject.transform.rotation, targetRotation, Time.deltaTime * DAMPER_ROTATION);
				
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		//Valla normal
		//Aqui el jugador les sale y no les afectan valores riesgo
		if(other.gameObject.tag == "Camaro" && !airFence)
		{
			//Informamos que ya ha salido del TriggerFence en modo valla normal y
			//le damos nuevo control sobre el coche informandole de que no hay valla.
			other.gameObject.GetComponent<CarController>().isControllable = true;
		}

		//No se hace nada mas al tratarse de una valla aerea
		else
		{
		}
	}
}
