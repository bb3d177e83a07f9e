/*
 * Deactivates anything that enters its trigger, without destroying it.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {	
		other.gameObject.SetActive (false);
	}
}
