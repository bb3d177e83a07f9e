/*
 * Puts the car back on the road when its speed drops below minVelocityAllow or its x leaves the
 * range -xSizeBounds to xSizeBounds. The check runs every 0.1 s after a 2 s delay. A reset moves
 * the car zMargin ahead to (xCenter, yPositon) with no rotation, then blinks its mesh renderers
 * for one second.
 */
using UnityEngine;

public class CarReset : MonoBehaviour
{
	private const float REFRESH_CHECK_RESET_CAR_TIME = 0.1f;
	private const float DELAY_FIRST_CHECK = 2f;
	private const float REFRESH_BLINK_TIME = 0.2f;
	private const float BLINKING_TIME = 1f;

	public float minVelocityAllow;
	public float xCenter;
	public float yPositon;
	public float zMargin;

	// Añadida centrado en carreceter y resetear si el coche se sale de la carretera
	public float xSizeBounds;

	private Transform myTransform;
	private MeshRenderer[] renderers;
	private bool renderActive = true;	

	void Start ()
	{
		myTransform = transform;
		renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		InvokeRepeating ("CheckResetCar", DELAY_FIRST_CHECK, REFRESH_CHECK_RESET_CAR_TIME);
	}
	
	void CheckResetCar ()
	{
		if (myTransform.rigidbody.velocity.magnitude < minVelocityAllow || -xSizeBounds > myTransform.position.x || xSizeBounds < myTransform.position.x)
			ResetCar ();
	}
	
	void ResetCar ()
	{
		myTransform.rigidbody.isKinematic = true;
		myTransform.position = new Vector3(xCenter, yPositon, myTransform.position.z + zMargin);
		myTransform.rotation = Quaternion.identity;
		myTransform.rigidbody.isKinematic = false;

		// Restarting the repeat gives the car a new 2 s delay, so a car still slow after the move
		// is not reset again at once.
		CancelInvoke ("CheckResetCar");
		InvokeRepeating ("CheckResetCar", DELAY_FIRST_CHECK, REFRESH_CHECK_RESET_CAR_TIME);
		CancelInvoke ("Blink");
		// Blink toggles every 0.2 s until StopBlink runs at 1 s and turns every renderer back on.
		InvokeRepeating ("Blink", 0, REFRESH_BLINK_TIME);
		Invoke ("StopBlink", BLINKING_TIME);
	}

	void Blink () {
		foreach (MeshRenderer renderer in renderers) {
			if (renderActive) {
				renderer.enabled = false;
			} else {
				renderer.enabled = true;
			}
		}

		// Invierte el estado
		renderActive = !renderActive;
	}

	void StopBlink () {		
		// Volvemos a encender los mesh renderers
		foreach (MeshRenderer renderer in renderers) {
			renderer.enabled = true;
		}
		CancelInvoke ("Blink");
	}
}
