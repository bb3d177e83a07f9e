using UnityEngine;

public class CarController : MonoBehaviour
{
	public const float SPEED_INCREMENT_CONTROL = 0.06f;
	public const float INCREMENT_VALUE_PER_STEP = 0.15f;
	
	// Valores para el control con flechas
	private bool left;
	private bool right;
	private float leftArrowValue;
	private float rightArrowValue;
	private float globalArrowValue;

	//Variables ocultas añadidas
	[HideInInspector]public bool isControllable =true;
	
	public bool keyboardControl;
	public UIJoyStick joystick;
	
	//Variables añadidas
	public Vector3 centerMass;
	public Transform frontLeft;
	public Transform frontRight;
	public float speed;
	public float maxSpeedAllow;
	public float maxSteerAngleAllow;
	public float brakeForce;
	public float maxCarAngleAllow;
	[HideInInspector]public int autoHorizontal;
	
	//Variables privadas
	private float rotation;		
	private Transform myTransform;
	
	private Vector3 vecSteer;

	void Start ()
	{	
		rigidbody.centerOfMass = this.centerMass;
		myTransform = transform;
		// Arrow values move 0.15 per 0.06 s step. Going from 0 to full lock takes 7 steps, about
		// 0.42 s.
		InvokeRepeating ("UpdateControls" , 0f, SPEED_INCREMENT_CONTROL);
	}
	
	void FixedUpdate () // Cambiado update por fixed update por nueva logica en la física
	{
		if (isControllable) {
			
			// Añadida régimen controlable
			if (myTransform.rigidbody.velocity.magnitude < maxSpeedAllow) {
				this.frontLeft.GetComponent<WheelCollider>().motorTorque = speed;
				this.frontRight.GetComponent<WheelCollider>().motorTorque = speed;
				this.frontLeft.GetComponent<WheelCollider>().brakeTorque = 0;
				this.frontRight.GetComponent<WheelCollider>().brakeTorque = 0;
			} else {
				this.frontLeft.GetComponent<WheelCollider>().brakeTorque = brakeForce;
				this.frontRight.GetComponent<WheelCollider>().brakeTorque = brakeForce;
				this.frontLeft.GetComponent<WheelCollider>().motorTorque = 0;
				this.frontRight.GetComponent<WheelCollider>().motorTorque = 0;
			}	
			
			
			// Angle is unsigned (0–180), so the sign comes from the y component of the rotation
			// quaternion.
			float relativeAngle = Vector3.Angle (myTransform.forward, Vector3.forward);
			
			if (0 > myTransform.localRotation.y)
					relativeAngle *= -1;
			
			float actualMultiplier;
			// Input priority is keyboard first, then on-screen arrows, then tilt. Tilt is not
			// clamped to -1..1.
			if (keyboardControl)
				actualMultiplier = Input.GetAxis ("Horizontal");
			else if (Manager.Instance.control == Manager.Control.JOYSTICK)
				actualMultiplier = this.globalArrowValue;
			else
				actualMultiplier = Input.acceleration.x;
			
			//Corrección del ángulo fuera de los márgenes.
			if (relativeAngle > maxCarAngleAllow && actualMultiplier > 0)
				actualMultiplier = 0;
			else if (relativeAngle < -maxCarAngleAllow && actualMultiplier < 0)
				actualMultiplier = 0;	
			
			this.rotation = this.maxSteerAngleAllow * (actualMultiplier);	
		}
		else
		{
			// Without control, steering is maxSteerAngleAllow times the integer autoHorizontal.
			this.rotation = this.maxSteerAngleAllow * this.autoHorizontal;
		}
		
		// Only y is written, so the wheels always get zero x and z angles.
		vecSteer.y = this.rotation;
		
		frontLeft.localEulerAngles = vecSteer;
		frontRight.localEulerAngles = vecSteer;
	}

	public void LeftArrowPressed() {
		this.left = true;
	}

	public void RightArrowPressed() {
		this.right = true;
	}
	
	public void LeftArrowUnpressed() {
		this.left = false;
	}
	
	public void RightArrowUnpressed() {
		this.right = false;
	}

	//Actualiza los movimientos de las flechas para el modo de control con flechas.
	private void UpdateControls() {			
		if (Manager.Instance.control == Manager.Control.JOYSTICK) {
			this.rightArrowValue = this.UpdateRightDirection();
			this.leftArrowValue = this.UpdateLeftDirection();
			
			//Si tiene valores dispares, pilla el global
			if (this.leftArrowValue != 0 && this.rightArrowValue != 0) {
				if (this.left && !this.right) {
					this.globalArrowValue = this.leftArrowValue;
				} else if (!this.left && this.right) {
					this.globalArrowValue = this.rightArrowValue;
				} else {
					this.globalArrowValue = 0;
				}
			}
			else { // si tiene los mismos values, que sume y valore el punto a mirar !
				// Here at most one value is non-zero, so the sum equals that side.
				this.globalArrowValue = this.leftArrowValue + this.rightArrowValue;
			}
		}
	}

	//Calcula el valor de la derecha de forma "continua".
	private float UpdateRightDirection() {
		// The clamps land exactly on 1 and 0, which is why the != checks stop the ramp.
		if (this.right && this.rightArrowValue != 1) { //Acelerar
			if (this.rightArrowValue + INCREMENT_VALUE_PER_STEP > 1) {
				this.rightArrowValue = 1;
			} else {
				this.rightArrowValue += INCREMENT_VALUE_PER_STEP;			
			}
		} else if (!this.right && this.rightArrowValue != 0) { //Relajar
			if (this.rightArrowValue - INCREMENT_VALUE_PER_STEP < 0) {
				this.rightArrowValue = 0;
			} else {
				this.rightArrowValue -= INCREMENT_VALUE_PER_STEP;
			}
		}
		
		return this.rightArrowValue;
	}
	
	//Calcula el valor de la izquierda de forma "continua".
	//Calculo al revés por los valores negativos.
	private float UpdateLeftDirection() {
		// This mirrors the right side in the range -1..0.
		if (this.left && this.leftArrowValue != -1) { //Acelerar
			if (this.leftArrowValue - INCREMENT_VALUE_PER_STEP < -1) {
				this.leftArrowValue = -1;
			} else {
				this.leftArrowValue -= INCREMENT_VALUE_PER_STEP;			
			}
		} else if (!this.left && this.leftArrowValue != 0) { //Relajar
			if (this.leftArrowValue + INCREMENT_VALUE_PER_STEP > 0) {
				this.leftArrowValue = 0;
			} else {			
				this.leftArrowValue += INCREMENT_VALUE_PER_STEP;			
			}
		}
		
		return this.leftArrowValue;
	}
}
