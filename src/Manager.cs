using UnityEngine;

/**
 * Settings of the player. It lives in the menu scene and is kept across the scenes.
 */
public class Manager : MonoBehaviour {

	/** Key of the saved coins in PlayerPrefs */
	public const string KEY_SAVED_COINS = "savedCoins";

	/** The only Manager, set in Awake */
	public static Manager Instance { get; private set; }

	/** Volumen de la musica (0..1) */
	public float musicVolumen;

	/** Volumen de los sonidos (0..1) */
	public float fxVolumen;

	/** Control del coche */
	public Control control;

	/** Unidad de la distancia */
	public Unit unit;

	/** Monedas guardadas del jugador */
	public int savedCoins;

	/** Nivel elegido en el menu */
	public Level levelSelected;

	/// <summary>
	/// Reads the settings saved in the phone; the values are the ones SaveSettingsIngame and SaveSettingsMenu write.
	/// </summary>
	private void Awake () {
		Instance = this;
		DontDestroyOnLoad(gameObject);

		musicVolumen = PlayerPrefs.GetFloat("musicVolumen", 1);
		fxVolumen = PlayerPrefs.GetFloat("fxVolumen", 1);
		control = (Control) PlayerPrefs.GetInt("carControl", (int) Control.JOYSTICK);
		unit = (Unit) PlayerPrefs.GetInt("carUnit", (int) Unit.KM);
		savedCoins = PlayerPrefs.GetInt(KEY_SAVED_COINS, 0);
	}

	/** Control of the car: on-screen arrows (joystick) or the tilt of the phone. Values saved in "carControl" */
	public enum Control{
		JOYSTICK, ACCELEROMETER
	}

	/** Unit of the distance. Values saved in "carUnit" */
	public enum Unit{
		MI, KM
	}

	/** Levels of the game */
	public enum Level{
		LEVEL1, LEVEL2
	}
}
