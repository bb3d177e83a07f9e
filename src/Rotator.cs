using UnityEngine;

public class Rotator : MonoBehaviour {
	
	/// <summary>
	/// Not used; rotation is applied every frame in Update.
	/// </summary>
	private const float REFRESH_ROTATION_TIME = 0.03f;
	
	private Transform myTransform; 	//Variable interna de la transformación del objeto para rotación y manejo controlado
	
	//Velocidad de rotación en grados
	//--Pensados para el rad/sec de Unity que puede ser muy lento++-
	public int xDegreesPerSeconds;
	public int yDegreesPerSeconds;
	public int zDegreesPerSeconds;
	
	
	
	//Método inicial
	void Start()
	{
		//Establecemos la variable del componente Transform del gameObject actual
		//para su traslado devido a la rotación.
		myTransform = transform;
	}
	
	//Metodo de rotación
	void Update ()
	{
		//Informamos de los grados por Segundo de rotación del objeto en cada eje de rotación.
		Vector3 vecAux = new Vector3(xDegreesPerSeconds, yDegreesPerSeconds, zDegreesPerSeconds);
		// Scaling by deltaTime keeps speed frame-rate independent: 90 on y turns a quarter circle
		// per second.
		myTransform.Rotate(vecAux * Time.deltaTime);
	}

}
