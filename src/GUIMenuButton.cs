using UnityEngine;

/// <summary>
/// Contiene la logica que realizara al cliclar algun boton del menu.
/// </summary>
public class GUIMenuButton : MonoBehaviour {
	/// <summary>
	/// Id android del juego
	/// </summary>
	private const string ID_ANDROID = "com.galdara.realnitro";

	/// <summary>
	/// Id iOS del juego
	/// </summary>
	private const string ID_IOS = "YOUR_IOS_APP_ID";

	/// <summary>
	/// Logica del menu que contiene las funciones de cada boton.
	/// </summary>
	private GUIMenuLogic logic;

	/// <summary>
	/// Funcion de este boton con la logica que realizara al clickar.
	/// </summary>
	public MenuButtonFunction function;

	/// <summary>
	/// Esta variable solo se usa si function es GAME y indica el Manager.Level hacia donde quieras precipitarte.
	/// </summary>
	[Comment("Obligatorio si tiene la funcionalidad GAME", order = 18, color = CommentColor.RED)]
	public int Comment0;
	/// <summary>
	/// Only read when function is GAME. It is copied into Manager.Instance before the level loads.
	/// </summary>
	public Manager.Level level;

	/// <summary>
	/// Inicializacion del script
	/// </summary>
	private void Start () {
		logic = GameObject.Find("GUIMenuLogic").GetComponent<GUIMenuLogic>();
		if(!logic){
			Debug.LogError("No se encuentra el gameobject GUIMenuLogic en la escena");
		}
	}

	//####################################
	// FUNCIONES   						#	
	//####################################

	/// <summary>
	/// Funcionalidad en caso de que se clickeo el boton.
	/// </summary>
	/// <param name="isPressed">Si se mantiene pulsado retorna true, false caso contrario.</param>
	private void OnPress(bool isPressed){
		if(enabled && !isPressed){
			switch(function){
				case MenuButtonFunction.SELECT_LEVEL:
					logic.ShowSelectLevel();
				break;
				case MenuButtonFunction.SETTINGS:
					logic.ShowSettings();
				break;
				case MenuButtonFunction.GAME:
					Manager.Instance.levelSelected = level;
					logic.ShowLoading();
					// Scene index 2 comes from the build settings order. Reordering the scenes
					// changes which one loads here.
					Application.LoadLevel(2);
				break;
				case MenuButtonFunction.NO_EXIT:
					logic.ShowMenu();
				break;
				case MenuButtonFunction.YES_EXIT:
					Application.Quit();
				break;
				case MenuButtonFunction.CREDITS:
					logic.ShowCredits();
				break;
				case MenuButtonFunction.YES_RATE:
					Application.OpenURL("market://details?id=" + ID_ANDROID);
					// keyRate is set to -1 after rating, which marks the prompt as done for
					// whatever code reads this key.
					PlayerPrefs.SetInt("keyRate", -1);
					logic.HideRate();
				break;
				case MenuButtonFunction.NO_RATE:
					logic.HideRate();
				break;
			}
		}
	}

	/// <summary>
	/// Enumerado con las diferentes funciones que pueden recibir los botones.
	/// </summary>
	public enum MenuButtonFunction{
		SELECT_LEVEL, SETTINGS, GAME, NO_EXIT, YES_EXIT, CREDITS, YES_RATE, NO_RATE
	}
}
