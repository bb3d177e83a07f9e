using UnityEngine;

/**
 * Gestiona el boton del android
 */
public class AndroidBackButtonMenu:MonoBehaviour {

	/** Cuando alguien pulsa el boton de android */
	public FunctionsAndroidBackButtonMenu function;

	/** Logic del menu */
	private GUIMenuLogic logic;

	/** es para que los iphone/ipad puedan usar la funcion de back button */
	private bool iOSbackButtonMenu;

	/// <summary>
	/// Al inicializar el script
	/// </summary>
	private void Start () {
		logic = gameObject.GetComponent<GUIMenuLogic>();
		if(!logic){
			Debug.LogError("AndroidBakcButton debe de estar asignado en el mismo gameobject que GUIMenuLogic");
		}
	}
	
	/// <summary>
	/// Actualizacion por cada frame
	/// </summary>
	private void Update () {
		// iOSbackButtonMenu is a one-shot flag that is cleared after it is handled. Nothing shown
		// here ever sets it.
		if(Input.GetKeyUp(KeyCode.Escape) || iOSbackButtonMenu){
			switch(function){
				case FunctionsAndroidBackButtonMenu.MENU:
					logic.ShowMenu();
				break;
				case FunctionsAndroidBackButtonMenu.EXIT:
					logic.ShowConfirmation();
				break;
			}
			// Cleared even when function has no matching case, so the request is never replayed.
			iOSbackButtonMenu = false;
		}
	}

	/** Types of buttons with behaviour when the back button is pressed */
	public enum FunctionsAndroidBackButtonMenu{
		MENU, EXIT
	}
}
