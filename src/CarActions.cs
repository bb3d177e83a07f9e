using UnityEngine;

public class CarActions : MonoBehaviour 
{	
	private const float MARGIN_MISSILE_COLLISION = 1f;	// m
	private const float SPEED_MULTIPLIER = 2f; // Cuanto más rápido viaja que el coche enemigo
	private const int FORCE_EXPLOSION = 15000;
	private const float DISPLACEMENT_MISSILE = 0.25f;
	public CameraFacingBillboard[] explosions;

	private Transform myTransform;
	private Transform actualTarget;

	// Referencias a objetos en escena y auxiliares
	private Aimer aimer;
	private Vector3 auxVec;
	private Vector3 from;
	private Vector3 to;

	void OnEnable () {
		GameLogic.OnGameOver += InvokeExplode;
	}

	void OnDisable () {
		GameLogic.OnGameOver -= InvokeExplode;
	}

	void Start ()
	{
		if (explosions.Length == 0) {
			Debug.LogError ("No explosions attached to CarActions script!");
		}

		// This needs a scene object whose name is exactly NAME_GAME_OBJECT_AIMER.
		aimer = GameObject.Find (Aimer.NAME_GAME_OBJECT_AIMER).GetComponent<Aimer>();
		if (!aimer) {
			Debug.LogError("No se encuentra el game objet Aimer en la escena");
		}

		myTransform = transform;
	}	
	
	public void FireMissile () {		
		// Because && short-circuits, FireMissileIfPossible is only asked when a target exists.
		if (aimer.choosenCar != null && GameLogic.FireMissileIfPossible()) {
			actualTarget = aimer.choosenCar;
			// There is one shared missile. Firing while it is in flight restarts it from this car
			// at the new target.
			aimer.firedMissile.transform.position = myTransform.position;
			aimer.firedMissile.gameObject.SetActive(true);				
		}
	}

	void Update () {
		if (aimer.firedMissile.gameObject.activeSelf) {	// Si el misil esta activo
			from = aimer.firedMissile.transform.position;
			// The 0.25 lift is added every frame before moving, and MoveTowards then pulls the
			// missile back toward the target.
			from.y += DISPLACEMENT_MISSILE;
			to = actualTarget.position;
			// Movemos el misil
			aimer.firedMissile.transform.position = Vector3.MoveTowards(from, to,  SPEED_MULTIPLIER * GetComponent<CarController>().maxSpeedAllow * Time.deltaTime);
			
			// Comprobamos colisión con el enemigo
			// Z + margen es la colisión
			if (aimer.firedMissile.position.z >= actualTarget.position.z - MARGIN_MISSILE_COLLISION) {
				// Reproducimos el sonido de la explosion del misil
				MissileExplosionSound.Play (actualTarget);
				
				auxVec = aimer.vectorLine.normalized;
				// The push is flattened to horizontal and sent away from the player, using the
				// vectorLine from the last aim refresh.
				auxVec.y = 0f;
				actualTarget.rigidbody.AddForce( auxVec * -1f * FORCE_EXPLOSION, ForceMode.Impulse);

				// Notificar al target coche de que ha sido colisionado
				actualTarget.GetComponent<IAGallardo>().CrashMe();

				// Activar el sprite explosion
				actualTarget.GetComponent<IAGallardo>().explosion1.gameObject.SetActive(true);
				actualTarget.GetComponent<IAGallardo>().explosion2.gameObject.SetActive(true);

				// Sacar el coche del array
				aimer.RemoveCar(actualTarget);

				// Pasamos los valores a null
				actualTarget = null; 
				// Update checks activeSelf before reading actualTarget, so a null target is never
				// dereferenced.
				aimer.firedMissile.gameObject.SetActive(false);
			}
		}		
	}

	void InvokeExplode () {
		CancelInvoke ("DecrementFuel"); // Desactivar el evento
		CancelInvoke ("UpdateDistance");
		// The explosion sprites appear 0.5 s after game over.
		Invoke ("Explode", 0.5f);
	}
	
	void Explode ()
	{
		for (int i = 0; i < explosions.Length; i++) {
			explosions [i].gameObject.SetActive (true);
		}
	}
}
