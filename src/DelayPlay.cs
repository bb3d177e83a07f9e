using UnityEngine;

public class DelayPlay : MonoBehaviour {
	public float delay;
	public AudioSource[] audios;

	// Use this for initialization
	void Start () {
		// The delay is in seconds. The AudioSources start once, after it.
		Invoke("MyPlay", delay);
	}
	
	/// <summary>
	/// Calling this while a play is pending queues another one.
	/// </summary>
	public void StartAgain() {
		Start();
	}

	void MyPlay() {
		// No audios? For backwards compat
		if (audios == null || audios.Length == 0) {
			GetComponent<AudioSource>().Play();
		}
		// Iterate through audios and start sequences
		else {
			foreach (AudioSource anAudio in audios) {
				anAudio.Play();
			}
		}
	}
}
