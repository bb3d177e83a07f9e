using UnityEngine;

/// <summary>
/// Drives the in-race HUD, the pause menu and the game-over summary. UpdateGUI polls GameLogic on a
/// timer rather than every frame, and it stops itself once the game is over.
/// </summary>
public class GUIIngameLogic : MonoBehaviour {

	/// <summary>
	/// Nombre de este GameObject (para acceder a traves de Find)
	/// </summary>
	public const string NAME_GAME_OBJECT_GUI_GAME = "GUIIngameLogic";

	/// <summary>
	/// Refresco en segundos de la interfaz del HUD.
	/// </summary>
	private const float REFRESH_HUD_TIME = 0.07f;
	
	/// <summary>
	/// Delay en segundos para mostrar el panel de GAME OVER.
	/// </summary>
	private const float GAME_OVER_PANEL_DELAY = 1.5f;

	/// <summary>
	/// Prefix para obtener el nombre del sprite de los digitos del HUD.
	/// </summary>
	private const string SPRITE_PREFIX = "odo_";
	
	/// <summary>
	/// Prefix para obtener el nombre del sprite de los digitos del HUD (white para no coger el outline)
	/// </summary>
	private const string SPRITE_PREFIX_WHITE = "odo_w_";

	/// <summary>
	/// Nombre del sprite mensaje unidad MI
	/// </summary>
	private const string HUD_MI_UNIT = "mi_unit_hud";

	/// <summary>
	/// Nombre del sprite del mensaje unidad KM
	/// </summary>
	private const string HUD_KM_UNIT = "km_unit_hud";

	/// <summary>
	/// Nombre del sprite del fire button
	/// </summary>
	private const string SPRITE_FIRE_BUTTON_ON= "fire_btn_on";

	/// <summary>
	/// Nombre del sprite off del fire button
	/// </summary>
	private const string SPRITE_FIRE_BUTTON_OFF= "fire_btn_off";

	/// <summary>
	/// Nombre del sprite del MI del panel GAME OVER
	/// </summary>
	private const string SPRITE_MI= "mi";

	/// <summary>
	/// Nombre del sprite del KM del panel GAME OVER
	/// </summary>
	private const string SPRITE_KM= "km";

	/// <summary>
	/// Clave de almacenamiento de la mayor distancia recorrida
	/// </summary>
	private const string KEY_LAST_BEST_MARK = "bestMark";

	/// <summary>
	/// Ads
	/// </summary>
	private Ads ads;

	/*
	 * PANELS
	 */
	[Comment("Paneles GUI", order = 10, color = CommentColor.RED)]
	public int Comment0;

	/// <summary>
	/// These four panels are swapped by SetActive. Pause and game over also set Time.timeScale to
	/// 0, so timers that run on scaled time stop while either panel is open.
	/// </summary>
	public UIPanel panelPause;		//Panel con todas las opciones en pausa.
	public UIPanel panelHud;		//Panel del HUD (con barras, gasolina, municion, etc)
	public UIPanel panelLoading;	//Panel cuando se carga el juego
	public UIPanel panelGameOver;	//Panel cuando el coche se estampa y se acaba el juego

	/*
	 * ALL SETTINGS BUTTONS
	 */
	[Comment("Elementos de settings",  order = 10, color = CommentColor.RED)]
	public int Comment1;
	
	public UISlider musicSlider;	//Slider que controla el volumen de la musica
	public UISlider fxSlider;		//Slider que controla el volumen de los sonidos
	public UIButton controlAccelerometer;	//Boton para acelerar con el accelerometro
	public UIButton controlJoystick;		//Boton para acelerador con el joystick
	public UIButton unitMI;					//Boton para unidades en MI
	public UIButton unitKM;					//Boton para unidades en KM
	
	
	/*
	 * ALL HUD GUI ELEMENTS
	 */
	[Comment("Elementos de HUD",  order = 10, color = CommentColor.RED)]
	public int Comment2;
	
	public UIWidget joystick;		//Joystick
	public UISprite distanceUnit;	//Muestra el mensaje si esta en Millas o KM
	public UISprite fireButton;		//Boton para disparar
	public UISlider healthBar;		//Slider de la salud que tiene el coche
	public UISlider fuelBar;		//Slider que controla la cantidad de gasolina
	public UILabel coins;			//Etiqueta que muestra la cantidad de monedas
	public UIToggle[] missileLeds;	//Leds que controlan la cantidad de misiles que tiene
	/// <summary>
	/// Starts at 0, so the LEDs are first written when GameLogic.missiles changes from 0. With a
	/// starting count of 0 they keep their editor state until then.
	/// </summary>
	private int previousMissiles;	//Numero anterior de misiles (para el calculo incremental)


	/*
	 * ALL GAME OVER GUI ELEMENTS
	 */
	[Comment("Elementos de Game Over",  order = 10, color = CommentColor.RED)]
	public int Comment3;
	
	public UILabel distanceUnitGameOver;	//Etiqueta de si es MI o KM del panel gameOver
	public UISprite dist1;					//Caracter de la distancia que has obtenido en la apartida (1o digito)
	public UISprite dist2;					//Caracter de la distancia que has obtenido en la apartida (2o digito)
	public UISprite dist3;					//Caracter de la distancia que has obtenido en la apartida (3o digito)
	public UISprite bestDist1;				//Caracter de la mejor distancia que has obtenido en la apartida (1o digito)
	public UISprite bestDist2;				//Caracter de la mejor distancia que has obtenido en la apartida (2o digito)
	public UISprite bestDist3;				//Caracter de la mejor distancia que has obtenido en la apartida (3o digito)
	public UILabel gameCoins;				//Muestra las monedas del juego
	public UILabel totalCoins;				//Muestra el total de monedas guardadas del jugador
	public UILabel bestMarkUnits;			//Label que muestra MI o KM de la mejor marca (tiene un offset de color)
	public UILabel causeOfDeath;			//Muestra a que se debe la defunción del coche
	
	
	/*
	 * ALL AIM GUI ELEMENTS
	 */
	[Comment("Elementos aimer",  order = 10, color = CommentColor.RED)]
	public int Comment4;
	
	public Aimer aimer;						//Game object para la funcionalidad de disparar


	/**
	 * ESTO NO DEBERIA ESTAR AQUI PERO A AQUI
	 */
	[Comment("Esto no deberia estar aqui pero a aqui",  order = 10, color = CommentColor.RED)]
	public int Comment5;
	
	public AudioSource audioMotorCoche;
	public AudioClip explosionGameOver;	//Sonido de explosion cuando acabas el juego
	
	//Recuerda ultimo volumen de los FX
	public static float lastFxVol;


	/*
	 * A veces se crea en combinacion con enemigo que no se destruira
	 */
	public GameObject garbargerCollector;

	/*
	 * Communication with classes
	 */
	public delegate void GUIIngameAction();
	/** Update value if the audio option is changed */
	public static event GUIIngameAction OnFxPausedChanged;

	/// <summary>
	/// Al iniciar el GameObject que controla el GUI
	/// </summary>
	private void Start(){

		//El juego no se apagara automaticamente (esta sera responsabilidad del usuario)
		Screen.sleepTimeout = -1;

		// Inicializar ads
		GameObject go = GameObject.FindWithTag("Ads");
		if(!go){
			Debug.LogError("No se ha encontrado el gestor de Ads buscado por tag desde GUIMenuLogic");
		}else{
			ads = go.GetComponent<Ads>();
		}
	
		if(!panelPause){
			Debug.LogError("panelPause no asignado al script GUIIngameLogic");
		}
		if(!panelHud){
			Debug.LogError("panelHud no asignado al script GUIIngameLogic");
		}
		if(!panelLoading){
			Debug.LogError("panelLoading no asignado al script GUIIngameLogic");
		}
		if(!panelGameOver){
			Debug.LogError("panelGameOver no asignado al script GUIIngameLogic");
		}

		//Mira si esta asignado los elements del setting
		if(!musicSlider){
			Debug.LogError("Music slider no asignado al script GUIIngameLogic");
		}
		if(!fxSlider){
			Debug.LogError("FX slider no asignado al script GUIIngameLogic");
		}
		if(!controlAccelerometer){
			Debug.LogError("ControlAccelerometer no asignado al script GUIIngameLogic");
		}
		if(!controlJoystick){
			Debug.LogError("ControlJoystick no asignado al script GUIIngameLogic");
		}
		if(!unitMI){
			Debug.LogError("UnitsMI no asignado al script GUIIngameLogic");
		}
		if(!unitKM){
			Debug.LogError("UnitsKM no asignado al script GUIIngameLogic");
		}


		//Miro si esta asignado todos los elementos del HUD GUI
		if(!joystick){
			Debug.LogError("joystick no asignado al script GUIIngameLogic");
		}
		if(!fireButton){
			Debug.LogError("FireButton no asignado al script GUIIngameLogic");
		}
		if(!healthBar){
			Debug.LogError("healthBar no asignado al script GUIIngameLogic");
		}
		if(!fuelBar){
			Debug.LogError("fuelBar no asignado al script GUIIngameLogic");
		}
		// Five LEDs are expected. The refresh loop lights LED i when i is less than the missile
		// count, so any missiles beyond the array length are never shown.
		if(missileLeds.Length != 5){
			Debug.LogError("missileLeds no asignado al script GUIIngameLogic");
		}
		if(!coins){
			Debug.LogError("coins no asignado al script GUIIngameLogic");
		}
		if(!distanceUnit){
			Debug.LogError("distanceUnit no asignado al script GUIIngameLogic");
		}


		//Miro si esta asignado todos los elementos del Game over GUI
		if(!dist1 || !dist2 || !dist3){
			Debug.LogError("distance numbers in gameOver no asignados al script GUIIngameLogic");
		}
		if(!totalCoins){
			Debug.LogError("totalCoins no asignado al script GUIIngameLogic");
		}
		if(!gameCoins){
			Debug.LogError("gameCoins no asignado al script GUIIngameLogic");
		}
		if(!bestMarkUnits){
			Debug.LogError("bestMarkUnits no asignado al script GUIIngameLogic");
		}
		if(!causeOfDeath){
			Debug.LogError("causeOfDeath no asignado al script GUIIngameLogic");
		}


		//Miro si esta asignado todos los elementos del aim GUI
		if(!aimer){
			Debug.LogError("aimer no asignado al script GUIIngameLogic");
		}

		//Actualiza cada segmento X la GUI de ingame
		InvokeRepeating("UpdateGUI", 0f, REFRESH_HUD_TIME);
	}

	/// <summary>
	/// Actualiza la GUI de ingame
	/// </summary>
	private void UpdateGUI(){
		//Actualiza el boton de fire
		if(GameLogic.missiles > 0 && aimer.choosenCar != null && !aimer.firedMissile.gameObject.activeSelf){
			// The fire button only takes touches when there is ammo, a chosen target and no
			// missile already in flight. Turning off the collider blocks taps, not just the
			// sprite.
			fireButton.spriteName = SPRITE_FIRE_BUTTON_ON;
			fireButton.GetComponent<BoxCollider>().enabled = true;
		}else{
			fireButton.spriteName = SPRITE_FIRE_BUTTON_OFF;
			fireButton.GetComponent<BoxCollider>().enabled = false;
		}

		//Actualiza las barras
		fuelBar.value = GameLogic.fuel;
		healthBar.value = GameLogic.health;

		//icono de monedas
		coins.text = GameLogic.actualsCoins.ToString();

		//Actualiza los LEDs de los misiles (si es que eligio)
		//Calculo diferencial (antes se calculaba totalmente y daba saltos en el juego) 
		//(solo cuando cambia el numero de misiles recalcula)
		if(previousMissiles != GameLogic.missiles){
			// This runs only when the count changes, so the toggles are not rewritten on every
			// refresh.
			for(int i = 0; i < missileLeds.Length; i++){
				UIToggle led = missileLeds[i];
				if(i < GameLogic.missiles){
					led.value = true;
				}else{
					led.value = false;
				}
			}
			previousMissiles = GameLogic.missiles;
		}
		
		//Muestra el mensaje si es MI o KM (dependiendo de las settings)
		if(Manager.Instance.unit == Manager.Unit.KM){
			distanceUnit.spriteName = HUD_KM_UNIT;
		}else if(Manager.Instance.unit == Manager.Unit.MI){
			distanceUnit.spriteName = HUD_MI_UNIT;
		}
		
		//El tipo de control a ejecutar (si es joystick lo muestra, sino no)
		if(Manager.Instance.control == Manager.Control.JOYSTICK){
			joystick.gameObject.SetActive(true);
		}else{
			joystick.gameObject.SetActive(false);
		}
		
		//Si el juego ha finalizado y no lo estaba antes: mostrar lo necesario
		if(GameLogic.isGameOver){
			// The repeating refresh has to stop before OnGameOver. Otherwise the next tick would
			// call OnGameOver again, saving and scheduling ShowGameOver a second time.
			CancelInvoke("UpdateGUI");
			OnGameOver();
			return;
		}
	}



	/// <summary>
	/// Subscrito a eventos para actualizar propiedades si se cambia el valor del audio
	/// </summary>
	private void OnEnable(){
		// This keeps a handler subscribed so the direct OnFxPausedChanged() calls in
		// ShowPausePanel and HidePausePanel do not run on a null event. Calling either while this
		// component is disabled, with no other subscriber, throws.
		OnFxPausedChanged += None;
	}
	
	/// <summary>
	/// Metodo suscrito que desuscribe todos los eventos anteriores.
	/// </summary>
	private void OnDisable(){
		OnFxPausedChanged -= None;
	}
	
	/// <summary>
	/// Metodo que no hace nada (solo para que el metodo OnDisable no de error
	/// </summary>
	private void None(){}

	/// <summary>
	/// Muestra el panel de pausa OnClick
	/// </summary>
	public void ShowPausePanel(){
		// Listeners are called while fxVolumen is 0 so they mute. The real volume is put back
		// right after, which means the saved setting never stays at 0. Keep this order: store,
		// zero, notify, restore.
		lastFxVol = Manager.Instance.fxVolumen;
		Manager.Instance.fxVolumen = 0;
		OnFxPausedChanged();
		Manager.Instance.fxVolumen = lastFxVol;
		audioMotorCoche.Pause();
		// At timeScale 0, Invoke and InvokeRepeating timers stop. The HUD refresh and the delayed
		// game-over panel freeze until the game resumes.
		Time.timeScale = 0;
		panelPause.gameObject.SetActive(true);
		panelHud.gameObject.SetActive(false);
		GetComponent<AndroidBackButtonGame>().function = AndroidBackButtonGame.FunctionsAndroidBackButtonIngame.MENU;
	}
	
	/// <summary>
	/// Oculta el panel de pausa OnClick
	/// </summary>
	public void HidePausePanel(){
		// lastFxVol may have been updated by the FX slider while paused, so the volume restored
		// here is the newest setting.
		Manager.Instance.fxVolumen = lastFxVol;
		OnFxPausedChanged();
		audioMotorCoche.Play();
		Time.timeScale = 1;
		GetComponent<AndroidBackButtonGame>().function = AndroidBackButtonGame.FunctionsAndroidBackButtonIngame.GAME;
		panelPause.gameObject.SetActive(false);
		panelHud.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Muestra el panel de loading.
	/// </summary>
	public void ShowLoading(){
		panelLoading.gameObject.SetActive(true);
	}
	

	/// <summary>
	/// Muestra el panel de pausa OnFocusOut (salir de la aplicación).
	/// </summary>
	private void OnApplicationPause(){
		// Pausing the game a second time would overwrite lastFxVol with the already-restored
		// value. It would also re-run the panel swap for no reason.
		if(!isPaused()){
			ShowPausePanel();
		}
	}

	/// <summary>
	/// Cuando se acaba el juego
	/// </summary>
	public void OnGameOver(){
		//desactiva colector de basura
		garbargerCollector.SetActive(false);

		//active sonido de explosion
		audioMotorCoche.Pause();
		// The engine AudioSource is reused to play the explosion. Looping is turned off so the
		// clip plays only once.
		audioMotorCoche.loop = false;
		audioMotorCoche.clip = explosionGameOver;
		audioMotorCoche.rolloffMode = AudioRolloffMode.Logarithmic;
		audioMotorCoche.minDistance = 15;
		audioMotorCoche.Play();

		gameCoins.text = GameLogic.actualsCoins.ToString();
		totalCoins.text = Manager.Instance.savedCoins.ToString();
		
		//Mete en variables para que sea legible por el codigo
		float distance = GameLogic.distance;
		// The best distance is stored as an int in kilometre units, and it is only converted to
		// miles for display.
		int bestMark = PlayerPrefs.GetInt(KEY_LAST_BEST_MARK, 0);
		
		//Miro si la distancia marcada en esta partida es superior a la anterior mejor marca
		if(GameLogic.distance > bestMark){
			//guardas la nueva mejor marca
			PlayerPrefs.SetInt(KEY_LAST_BEST_MARK, GameLogic.distance);
			// Only beating the stored mark writes PlayerPrefs. An equal distance keeps the old
			// value.
			bestMark = GameLogic.distance;
		}
		
		//Manipulo en funcion del tipo de unidad seleccionados
		float bestInUnits = bestMark;
		if(Manager.Instance.unit == Manager.Unit.MI){
			distance *= Odometer.ONE_KM_IN_MI;
			distanceUnitGameOver.text = SPRITE_MI;
			bestMarkUnits.text = SPRITE_MI;
			bestInUnits *= Odometer.ONE_KM_IN_MI;
		}else{
			distanceUnitGameOver.text = SPRITE_KM;
			bestMarkUnits.text = SPRITE_KM;
		}
		
		//(mejor marca) Cambia los sprites (white es el que no podemos coger por el outline)
		bestDist1.spriteName = SPRITE_PREFIX_WHITE + (int) bestInUnits % 1000 / 100;
		bestDist2.spriteName = SPRITE_PREFIX + (int) bestInUnits % 10000 / 1000;
		bestDist3.spriteName = SPRITE_PREFIX + (int) bestInUnits % 100000 / 10000;
		
		//(distancia recorrida) Cambia los sprites (white es el que no podemos coger por el outline)
		dist1.spriteName = SPRITE_PREFIX_WHITE + (int) distance % 1000 / 100;
		dist2.spriteName = SPRITE_PREFIX + (int) distance % 10000 / 1000;
		dist3.spriteName = SPRITE_PREFIX + (int) distance % 100000 / 10000;
		
		//Miro el motivo de la muerte
		if(GameLogic.fuel <= 0){
			// Fuel is the only cause of death that sets text here. For any other cause, the label
			// keeps whatever text it already had.
			causeOfDeath.text = "your car ran out of fuel!";
		}

		//Muestra el panel de Game over en un tiempo
		Invoke("ShowGameOver", GAME_OVER_PANEL_DELAY);
	}

	/// <summary>
	/// Called from Invoke with a 1.5 s delay, while timeScale is still 1. From here on, the back
	/// button does nothing.
	/// </summary>
	private void ShowGameOver() {
        if (ads != null)
        {
            ads.ShowInterstitialAd();
        }

        Time.timeScale = 0;
		panelGameOver.gameObject.SetActive(true);
		panelHud.gameObject.SetActive(false);
		GetComponent<AndroidBackButtonGame>().function = AndroidBackButtonGame.FunctionsAndroidBackButtonIngame.NONE;
	}

	//####################################
	// FUNCIONES   						#	
	//####################################

	/// <summary>
	/// Devuelve si el juego esta pausado
	/// </summary>
	private bool isPaused(){
		// The game counts as paused only when timeScale is exactly 0, which covers both the pause
		// panel and the game-over panel.
		return Time.timeScale == 0;
	}
}
