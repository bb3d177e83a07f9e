/*
 * Keeps the object turned toward the main camera, but only while a renderer reports it visible.
 * Instances with needFastUpdate turn every frame; the rest turn every 0.1 s, with their first call
 * staggered over ten slots by the shared static count.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{	
	private const float UPDATE_FRECUENCY_IN_SECONDS = 0.1f;
	public bool needFastUpdate;

	static int count = 0;
	private int numberOfDivisionsPerInterval = 10;

	private Transform target;
	private Transform myTransform;
	private bool activeRotation;

  	void Start() 
	{		
		if (target == null) {
			target = Camera.main.transform;			
		}		

		myTransform = transform;
	
		if (count >= numberOfDivisionsPerInterval) {
			count = 0;
		}

		if (!needFastUpdate) {
			// Each slow instance takes the next 0.01 s slot, so the fourth (count 3) starts at
			// 0.03 s; after ten instances, count wraps back to 0.
			InvokeRepeating("UpdateBillboard", count*(UPDATE_FRECUENCY_IN_SECONDS/numberOfDivisionsPerInterval), UPDATE_FRECUENCY_IN_SECONDS);
			count++;
		}	  
  	}

  	void Update() {
  		if (needFastUpdate) {
  			UpdateBillboard();
  		}
  	}

  	void UpdateBillboard() {  	
  		if (activeRotation) {
  			// Skips the turn when the camera is less than 0.1 units away.
  			if ((target.position - myTransform.position).magnitude < UPDATE_FRECUENCY_IN_SECONDS ) {
  				return;
  			}
  			myTransform.LookAt(target.position);  	
		}		
  	}  	

  	void OnBecameVisible() {
  		activeRotation = true;
  	}

  	void OnBecameInvisible() {
  		activeRotation = false;
  	}
}
