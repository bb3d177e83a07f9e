using UnityEngine;

/**
 * Class Nitrous which are the logic of nitro of the car
 */ 
public class Nitrous : MonoBehaviour {

	/** Duration of the nitro (this time will be active) */
	private const float NITROUS_DURATION = 3f;
	
	/** Torque of the wheel car if the nitro is actived */
	private const float NITROUS_TORQUE = 300f;
	
	/** FOV of the main cam if nitrous are actived*/
	private const float NITROUS_FOV = 100f;
	
	/** FOV of the main cam if nitrous are not actived */
	private const float REGULAR_FOV = 70f;
	
	/** Duration of the animation to change the FOV from regular FOV to NITROUS FOV */
	private const float NITROUS_FOV_TIME = 0.3f;
	
	/** Duration of the animation to change the FOV from NITROUS FOV to regular FOV */
	private const float REGULAR_FOV_TIME = 0.4f;
	
	/** Nitrous sprites for animation (with the outline black) at the back the car */
	public CameraFacingBillboard[] nitros;
	
	/** Multiplier of the speed when the nitro is actived */
	public float speedMultiplier;
	
	/** MaxSpeed of the car */
	private float maxSpeed;
	
	/** Regular torque of the wheel car */
	private float regularTorque;
	
	/** Controller of the car */
	private CarController controller;
	
	/** Main cam */
	private Camera mainCamera;


	// Use this for initialization
	private void Start () {
		if(nitros.Length == 0){
			Debug.LogError("No nitros attached to Nitrous script!");
		}
		mainCamera = Camera.main;
		controller = GetComponent<CarController>();
		maxSpeed = controller.maxSpeedAllow;
		regularTorque = controller.speed;
	}
	
	/// <summary>
	/// Activa el nitro
	/// </summary>
	public void CollectedNitrous(){
		ShowNitroFire(true);
		// Multiplies the limit captured in Start, so a second pickup during an active nitro only
		// restarts its timer. FinishedNitrous resets the limit to that value.
		controller.maxSpeedAllow = maxSpeed * speedMultiplier;
		controller.speed = NITROUS_TORQUE;

		//Cambia el fov del main camera
		TweenFOV.Begin(mainCamera.gameObject, NITROUS_FOV_TIME, NITROUS_FOV);

		//Vuelve a bajar de velocidad y su fov common en su tiempo
		CancelInvoke("FinishedNitrous");
		Invoke("FinishedNitrous", NITROUS_DURATION);
	}
	
	/// <summary>
	/// Desactiva el nitro
	/// </summary>
	public void FinishedNitrous(){
		ShowNitroFire(false);
		// Restores the values read in Start. Any change made to the controller by another script
		// in the meantime is overwritten here.
		controller.maxSpeedAllow = maxSpeed;
		controller.speed = regularTorque;

		//Cambia el fov del main camera
		TweenFOV.Begin(mainCamera.gameObject, REGULAR_FOV_TIME, REGULAR_FOV);
	}
	
	/// <summary>
	/// Activa el sprite de nitrous
	/// </summary>
	/// <param name="active">
	/// A <see cref="System.Boolean"/>
	/// </param>
	private void ShowNitroFire(bool active){
		for(int i = 0; i < nitros.Length; i++){
			nitros[i].gameObject.SetActive(active);
		}
	}
}
