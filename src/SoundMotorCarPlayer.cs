/*
 * Ties this object's AudioSource pitch to its rigidbody speed, refreshed every 0.05 seconds.
 */
using UnityEngine;

public class SoundMotorCarPlayer : MonoBehaviour {

	private const float REFRESH_PITCH_TIME = 0.05f;

	private AudioSource audioSource;
	private CarController carController;
	private float maxNormalSpeed;

	void Start()
	{
		audioSource = GetComponent<AudioSource>();
		carController = GetComponent<CarController> ();
		maxNormalSpeed = carController.maxSpeedAllow;
		InvokeRepeating("UpdatePitch", 0, REFRESH_PITCH_TIME);
	}

	void UpdatePitch()
	{
		// Pitch is speed divided by the maximum read in Start: 15 of 30 gives 0.5.
		audioSource.pitch = carController.rigidbody.velocity.magnitude / maxNormalSpeed;
	}
}
