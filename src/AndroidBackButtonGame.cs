using UnityEngine;

/**
 * Gestiona el boton del android en la carrera
 */
public class AndroidBackButtonGame:MonoBehaviour {

	/** Cuando alguien pulsa el boton de android */
	public FunctionsAndroidBackButtonIngame function;

	/** Logic de la carrera */
	private GUIIngameLogic logic;

	/// <summary>
	/// Al inicializar el script
	/// </summary>
	private void Start () {
		logic = gameObject.GetComponent<GUIIngameLogic>();
		if(!logic){
			Debug.LogError("AndroidBackButtonGame debe de estar asignado en el mismo gameobject que GUIIngameLogic");
		}
	}

	/// <summary>
	/// Actualizacion por cada frame
	/// </summary>
	private void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			switch(function){
				case FunctionsAndroidBackButtonIngame.GAME:
					logic.ShowPausePanel();
				break;
				case FunctionsAndroidBackButtonIngame.MENU:
					logic.HidePausePanel();
				break;
			}
		}
	}

	/** Types of buttons with behaviour when the back button is pressed: pause, resume, or nothing (game over) */
	public enum FunctionsAndroidBackButtonIngame{
		GAME, MENU, NONE
	}
}
