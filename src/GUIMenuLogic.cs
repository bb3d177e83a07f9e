using UnityEngine;

/// <summary>
/// Drives the panels of the menu. The buttons (GUIMenuButton) and the back key (AndroidBackButtonMenu, on this
/// same GameObject) call it, and the settings controls of the menu (SaveSettingsMenu) are read through it.
/// </summary>
public class GUIMenuLogic : MonoBehaviour {

	/// <summary>
	/// Clave de PlayerPrefs: -1 cuando ya se ha valorado el juego
	/// </summary>
	private const string KEY_RATE = "keyRate";

	/*
	 * PANELS
	 */
	[Comment("Paneles GUI", order = 10, color = CommentColor.RED)]
	public int Comment0;

	public UIPanel panelMenu;			//Panel principal
	public UIPanel panelSelectLevel;	//Panel para elegir el nivel
	public UIPanel panelSettings;		//Panel de opciones
	public UIPanel panelCredits;		//Panel de creditos
	public UIPanel panelConfirmation;	//Panel de confirmacion para salir
	public UIPanel panelLoading;		//Panel cuando se carga el juego
	public UIPanel panelRate;			//Panel para valorar el juego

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

	/// <summary>
	/// Boton de back de android
	/// </summary>
	private AndroidBackButtonMenu backButton;

	/// <summary>
	/// Al iniciar el GameObject que controla el GUI
	/// </summary>
	private void Start(){
		backButton = GetComponent<AndroidBackButtonMenu>();
		if(!backButton){
			Debug.LogError("AndroidBackButtonMenu no asignado al gameobject de GUIMenuLogic");
		}

		if(!panelMenu){
			Debug.LogError("panelMenu no asignado al script GUIMenuLogic");
		}
		if(!panelSelectLevel){
			Debug.LogError("panelSelectLevel no asignado al script GUIMenuLogic");
		}
		if(!panelSettings){
			Debug.LogError("panelSettings no asignado al script GUIMenuLogic");
		}
		if(!panelCredits){
			Debug.LogError("panelCredits no asignado al script GUIMenuLogic");
		}
		if(!panelConfirmation){
			Debug.LogError("panelConfirmation no asignado al script GUIMenuLogic");
		}
		if(!panelLoading){
			Debug.LogError("panelLoading no asignado al script GUIMenuLogic");
		}
		if(!panelRate){
			Debug.LogError("panelRate no asignado al script GUIMenuLogic");
		}

		//Mira si esta asignado los elements del setting
		if(!musicSlider){
			Debug.LogError("Music slider no asignado al script GUIMenuLogic");
		}
		if(!fxSlider){
			Debug.LogError("FX slider no asignado al script GUIMenuLogic");
		}
		if(!controlAccelerometer){
			Debug.LogError("ControlAccelerometer no asignado al script GUIMenuLogic");
		}
		if(!controlJoystick){
			Debug.LogError("ControlJoystick no asignado al script GUIMenuLogic");
		}
		if(!unitMI){
			Debug.LogError("UnitsMI no asignado al script GUIMenuLogic");
		}
		if(!unitKM){
			Debug.LogError("UnitsKM no asignado al script GUIMenuLogic");
		}

		ShowMenu();

		//El panel de valorar sale hasta que se valora el juego
		panelRate.gameObject.SetActive(PlayerPrefs.GetInt(KEY_RATE, 0) != -1);
	}

	public void ShowMenu(){
		ShowPanel(panelMenu, AndroidBackButtonMenu.FunctionsAndroidBackButtonMenu.EXIT);
	}

	public void ShowSelectLevel(){
		ShowPanel(panelSelectLevel, AndroidBackButtonMenu.FunctionsAndroidBackButtonMenu.MENU);
	}

	public void ShowSettings(){
		ShowPanel(panelSettings, AndroidBackButtonMenu.FunctionsAndroidBackButtonMenu.MENU);
	}

	public void ShowCredits(){
		ShowPanel(panelCredits, AndroidBackButtonMenu.FunctionsAndroidBackButtonMenu.MENU);
	}

	public void ShowConfirmation(){
		ShowPanel(panelConfirmation, AndroidBackButtonMenu.FunctionsAndroidBackButtonMenu.MENU);
	}

	/// <summary>
	/// Muestra el panel de loading.
	/// </summary>
	public void ShowLoading(){
		panelLoading.gameObject.SetActive(true);
	}

	/// <summary>
	/// Oculta el panel de valorar.
	/// </summary>
	public void HideRate(){
		panelRate.gameObject.SetActive(false);
	}

	/// <summary>
	/// Muestra solo el panel dado y pone la funcion del boton back.
	/// </summary>
	private void ShowPanel(UIPanel panel, AndroidBackButtonMenu.FunctionsAndroidBackButtonMenu function){
		panelMenu.gameObject.SetActive(panel == panelMenu);
		panelSelectLevel.gameObject.SetActive(panel == panelSelectLevel);
		panelSettings.gameObject.SetActive(panel == panelSettings);
		panelCredits.gameObject.SetActive(panel == panelCredits);
		panelConfirmation.gameObject.SetActive(panel == panelConfirmation);
		backButton.function = function;
	}
}
