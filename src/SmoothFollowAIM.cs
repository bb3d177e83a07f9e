using UnityEngine;

/// <summary>
/// The camera never turns. Only x and y are smoothed, and z is set outright, so it always sits
/// exactly `distance` behind the target.
/// </summary>
public class SmoothFollowAIM : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float positionDamping = 5.0f;

	// Runs logic after update to maintain follow correctly
	void LateUpdate() {
		// Return if target is not defined
		if (!target) {
			return;
		}
		
		// Calculate new y coord of camera through damping
		float newY = target.position.y + height;
		float yCoord = transform.position.y;
		// At 60 fps with a damping of 2, each frame closes about 3% of the height gap. A factor
		// above 1 snaps straight to the target.
		yCoord = Mathf.Lerp (yCoord, newY, heightDamping * Time.deltaTime );

		float xCoord = Mathf.Lerp(transform.position.x, target.position.x, positionDamping * Time.deltaTime);
		
		// Create new vector where to place camera
		Vector3 myTargetPosition = new Vector3(xCoord, yCoord, target.position.z - distance);
		
		// Set as position
		transform.position = myTargetPosition;
	}
}
