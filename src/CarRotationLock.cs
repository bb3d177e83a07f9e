using UnityEngine;

public class CarRotationLock : MonoBehaviour 
{	
	public float xLimitAngle; 	//Caidas hacia delante o atras
	public float yLimitAngle; 	//Caidas hacia los lados
	public float zLimitAngle; 	//Caidas de lados
	
	private const float REFRESH_LOCK_ANGLES_TIME = 0.1f;
	
	private Transform myTransform;
	
	//Var de las rotaciones horizontales (cabeceo de coche)
	private float xActualeAngle;		
	private float yActualeAngle;				
	private float zActualeAngle;		
	private float xAngular;	
	private float yAngular;	
	private float zAngular;	
		
	void Start () 
	{
		myTransform = transform;
		
		// Runs every 0.1 s rather than every physics step, so a car can overshoot the limit by up
		// to one interval of spin before it is zeroed.
		InvokeRepeating("UpdateLockAngles", 0, REFRESH_LOCK_ANGLES_TIME);
	}
	
	void UpdateLockAngles() 
	{		
		//Calculamos primeros datos
		xAngular = rigidbody.angularVelocity.x;
		yAngular = rigidbody.angularVelocity.y;
		zAngular = rigidbody.angularVelocity.z;	
		
		//Angulos actuales
		xActualeAngle = myTransform.localRotation.eulerAngles.x;
		yActualeAngle = myTransform.localRotation.eulerAngles.y;	
		zActualeAngle = myTransform.localRotation.eulerAngles.z;
		
		//LLamamos al metodo para aplicar el Lock de cada eje.
		xAngular = calculateAngularVelocity(xActualeAngle, xLimitAngle, xAngular);
		yAngular = calculateAngularVelocity(yActualeAngle, yLimitAngle, yAngular);
		zAngular = calculateAngularVelocity(zActualeAngle, zLimitAngle, zAngular);
		
		//Le metemos los valores ya comprobados al gameObject (Coche)
		rigidbody.angularVelocity = new Vector3(xAngular, yAngular, zAngular);
		
	}
	
	private float calculateAngularVelocity(float ActualeAngle, float LimitAngle, float angular) 
	{
		// Euler angles come back in 0..360, so a tilt past LimitAngle forward reads just above
		// LimitAngle and a tilt back reads just below 360 - LimitAngle; e.g. limit 20 stops spin
		// at 25 and at 330, but not at 350.
		if (ActualeAngle > LimitAngle &&  ActualeAngle < 180) 
		{
			// Zeroing only cancels the spin on this axis; it does not rotate the car back inside
			// the limit.
			return 0;
		}
		
		else if (ActualeAngle < (360 - LimitAngle) && ActualeAngle > 180) 
		{
			return 0;
		}
		
		else
		{
			return angular;
		}
	}
}
