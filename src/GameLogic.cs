using UnityEngine;

/// <summary>
/// Rules of the race: fuel, health, distance, coins and missiles. The state is static, so the HUD and the
/// scripts of the cars read it without a reference. Empty fuel or health ends the race once.
/// </summary>
public class GameLogic : MonoBehaviour {

	private const float REFRESH_FUEL_TIME = 1f;
	private const float FUEL_DECREMENT = 0.02f;	// 50 s con el deposito lleno
	private const float FUEL_COLLECTED = 0.3f;
	private const float REFRESH_DISTANCE_TIME = 0.1f;
	private const float DAMAGE_ENEMY = 0.25f;
	private const float DAMAGE_FENCE = 0.1f;
	private const int MAX_MISSILES = 5;

	/*
	 * Communication with classes
	 */
	public delegate void GameLogicAction();
	/** Raised once when the race ends */
	public static event GameLogicAction OnGameOver;

	public static float fuel;			// 0..1
	public static float health;			// 0..1
	public static int distance;			// metros recorridos en z
	public static int actualsCoins;		// monedas de esta carrera
	public static int missiles;			// 0..MAX_MISSILES
	public static bool isGameOver;

	private Transform car;
	private float startZ;

	void Start () {
		GameObject obj = GameObject.FindWithTag("Camaro");
		if (!obj) {
			Debug.LogError("No se ha encontrado el coche del jugador buscado por tag");
		} else {
			car = obj.transform;
			startZ = car.position.z;
		}

		// Nueva carrera
		fuel = 1;
		health = 1;
		distance = 0;
		actualsCoins = 0;
		missiles = 0;
		isGameOver = false;

		InvokeRepeating("DecrementFuel", REFRESH_FUEL_TIME, REFRESH_FUEL_TIME);
		InvokeRepeating("UpdateDistance", 0, REFRESH_DISTANCE_TIME);
	}

	void Update () {
		if (!isGameOver && (fuel <= 0 || health <= 0)) {
			isGameOver = true;
			CancelInvoke("DecrementFuel");
			CancelInvoke("UpdateDistance");

			// Las monedas de la carrera se suman a las guardadas
			Manager.Instance.savedCoins += actualsCoins;
			PlayerPrefs.SetInt(Manager.KEY_SAVED_COINS, Manager.Instance.savedCoins);

			if (OnGameOver != null) {
				OnGameOver();
			}
		}
	}

	void DecrementFuel () {
		fuel = Mathf.Max(0, fuel - FUEL_DECREMENT);
	}

	void UpdateDistance () {
		distance = (int) (car.position.z - startZ);
	}

	public static void collectedFuel () {
		fuel = Mathf.Min(1, fuel + FUEL_COLLECTED);
	}

	public static void collectedCoin () {
		actualsCoins++;
	}

	public static bool canPickUpMissile () {
		return missiles < MAX_MISSILES;
	}

	public static void collectedMissile () {
		missiles++;
	}

	/// <summary>
	/// Spends one missile if there is any.
	/// </summary>
	public static bool FireMissileIfPossible () {
		if (missiles > 0) {
			missiles--;
			return true;
		}
		return false;
	}

	public static void crashedIntoEnemy () {
		health = Mathf.Max(0, health - DAMAGE_ENEMY);
	}

	public static void crashedIntoFence () {
		health = Mathf.Max(0, health - DAMAGE_FENCE);
	}
}
