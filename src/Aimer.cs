using UnityEngine;
using System.Collections.Generic;

public class Aimer : MonoBehaviour 
{
	public const string NAME_GAME_OBJECT_AIMER = "Aimer";
	private const float REFRESH_CHOOSEN_TIME = 0.05f;
	private const float DRAW_DISTANCE_AIM = 6f; // Distancia a la que dibuja la diana 

	private List<Transform> iaCars;
	private Transform playerCar;
	[HideInInspector]public Transform choosenCar;
	private float bestDistance;

	public GameObject firedMissilePrefab;
	[HideInInspector]public Transform firedMissile;

	public GameObject aimPrefab;
	private GameObject aim;
	public Vector3 vectorLine; // Vector que une el objetivo con el coche player

	// Calculados en updateChoosenCar
	private Vector3 pointDraw;
	private Vector3 positionCar;
	private float distance;
	private float triggerDistance;

	void Start () 
	{
		iaCars = new List<Transform>();

		// Buscar el coche del jugador
		GameObject obj = GameObject.FindWithTag("Camaro");
		if (!obj) {
			Debug.LogError("No se ha encontrado el coche del jugador buscado por tag");
		} else {
			playerCar = obj.transform;
		}

		// This is the range limit used by ChooseCar: the collider's world depth plus half its
		// local z offset. For example, a depth of 40 and a local z of 20 give 50.
		triggerDistance = collider.bounds.size.z + transform.localPosition.z/2;

		aim = Instantiate (aimPrefab) as GameObject;
		aim.SetActive (false);

		firedMissile = ((GameObject)Instantiate (firedMissilePrefab)).transform;
		firedMissile.gameObject.SetActive (false);

		// The target and the aim marker refresh every 0.05 s, which is 20 times per second, not
		// every frame.
		InvokeRepeating ("UpdateChoosenCar", 0f, REFRESH_CHOOSEN_TIME);
	}

	// Actualiza qué coche está siendo elegido
	void UpdateChoosenCar () {
		ChooseCar ();
		DrawAIM ();
	}

	// Los IA entran en el collider del array de IA's
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Enemy") {
			iaCars.Add (other.gameObject.transform);
		}
	}

	// Los IA salen en el collider del array de IA's
	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "Enemy") {
			iaCars.Remove (other.gameObject.transform);
		}
	}

	public void RemoveCar (Transform car) {
		// Removing a car that is not in the list does nothing. CarActions calls this even when the
		// car may already have left the trigger.
		if (iaCars.Contains (car)) {
			iaCars.Remove (car);
		}
	}

	// Selecciona un coche del tráfico, si hay alguno 
	private void ChooseCar () {
		// With no missiles left, the target is cleared, and DrawAIM then hides the marker.
		if (GameLogic.missiles > 0) {
			positionCar = playerCar.position; // Obtenemos la posición del coche del player
			choosenCar = null;

			foreach (Transform car in iaCars) {
				// Every car in the list must carry IAGallardo. Crashed cars are never chosen.
				if (!car.GetComponent<IAGallardo>().isCrashed) {
					distance = Vector3.Distance (positionCar, car.position);				
					
					// Con el primer coche ya se puede comparar
					if (choosenCar == null || distance < bestDistance ) {
						// Comprobamos la distancia, sólo si podemos hacer daño al coche si está a tiro
						// aimTrigger sólo está activado cuando GameLogic.missiles > 0
						if (distance <= triggerDistance) {
							choosenCar = car;
							bestDistance = distance;
						}
					}				
				}

			}
		} else {			
			choosenCar = null;
		}
	}

	// Dibuja en pantalla el aimar en el coche
	private void DrawAIM () {
		if (choosenCar == null) { // Si no hay coche, no se dibuja el AIM
			aim.SetActive (false);
		} else { 
			if (!aim.activeSelf) { //Si el aim no esta activo, se activa
				aim.SetActive (true);
			}
			
			// Dibujamos aim sobre el coche
			// Obtenemos el punto en el que queremos dibujar sin y
			vectorLine = playerCar.position - choosenCar.position;
			// The marker sits 6 units from the target, on the side facing the player.
			pointDraw = choosenCar.position + vectorLine.normalized*DRAW_DISTANCE_AIM;
			aim.transform.position = pointDraw;
		}		
	}
}
