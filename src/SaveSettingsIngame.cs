using UnityEngine;

/*
 * Save setttings in the scene level 
 */
public class SaveSettingsIngame : MonoBehaviour {

	/*
	 * Communication with classes
	 */
	/** Delegate to catch audio volumen changes (music or fx) */
	public delegate void AudioChangeAction();
	/** Update value if the music option is changed */
	public static event AudioChangeAction OnMusicChanged;
	/** Update value if the audio option is changed */
	public static event AudioChangeAction OnFxChanged;

	/*
	 * Navigation properties
	 */
	private GUIIngameLogic logic;
	
	/** Name of the setting object */
	public SettingName elementName; 
	
	/** Changes the color font of the button */
	private Color orangeColor = new Color(0.99f, 0.66f, 0, 1);
	private Color whiteColor = new Color(1, 1, 1, 1);

	// Use this for initialization
	void Start () {
		// Find returns null if the object is missing. In that case GetComponent throws before the
		// log message below is reached.
		logic = GameObject.Find(GUIIngameLogic.NAME_GAME_OBJECT_GUI_GAME).GetComponent<GUIIngameLogic>();
		if(!logic){
			Debug.LogError("No se encuentra el gameobject GUIIngameLogic en la escena");
		}
		
		//Configura el elemento de la settings (slider, button)
		switch(elementName){
		case SettingName.MUSIC_SLIDER:
			logic.musicSlider.value = Manager.Instance.musicVolumen;
			break;
		case SettingName.FX_SLIDER:	
			logic.fxSlider.value = Manager.Instance.fxVolumen;
			break;
		case SettingName.CONTROL_ACCELEROMETER:
		case SettingName.CONTROL_JOYSTICK:
			if(Manager.Instance.control == Manager.Control.ACCELEROMETER){
				logic.controlAccelerometer.defaultColor = orangeColor;
				logic.controlAccelerometer.UpdateColor(true, true);
			}else{
				logic.controlJoystick.defaultColor = orangeColor;
				logic.controlJoystick.UpdateColor(true, true);
			}
			break;
		case SettingName.UNIT_MI:
		case SettingName.UNIT_KM:
			if(Manager.Instance.unit == Manager.Unit.MI){
				logic.unitMI.defaultColor = orangeColor;
				logic.unitMI.UpdateColor(true, true);
			}else{
				logic.unitKM.defaultColor = orangeColor;
				logic.unitKM.UpdateColor(true, true);
			}
			break;
		}
	}
	
	/// <summary>
	/// Funcionalidad en caso de que se presio el boton/slider.
	/// </summary>
	/// <param name="isPressed">true: pulsado, false: soltado</param>
	private void OnPress(bool isPressed){
		if(enabled && !isPressed){
			switch(elementName){
			case SettingName.MUSIC_SLIDER:
				//Guardas en Settings y actualizas interfaz
				if(Manager.Instance.musicVolumen != logic.musicSlider.value){
					//save in android phone
					PlayerPrefs.SetFloat("musicVolumen", logic.musicSlider.value);
					//save in Manager
					Manager.Instance.musicVolumen = logic.musicSlider.value;
					//updates all transform with the music if this option is choosen
					OnMusicChanged();
				}
				break;
				
			case SettingName.FX_SLIDER:
				//Guardas en Settings y actualizas interfaz
				if(Manager.Instance.fxVolumen != logic.fxSlider.value){
					//save in android phone
					PlayerPrefs.SetFloat("fxVolumen", logic.fxSlider.value);
					//save in Manager
					Manager.Instance.fxVolumen = logic.fxSlider.value;
					// lastFxVol is updated as well. Otherwise HidePausePanel would bring back the
					// volume from before the pause and drop this change.
					GUIIngameLogic.lastFxVol = logic.fxSlider.value;
					//updates all transforms with the fx if this option is choosen
					OnFxChanged();
				}
				break;
				
			case SettingName.CONTROL_ACCELEROMETER:
				if(Manager.Instance.control != Manager.Control.ACCELEROMETER){
					//save in android phone
					PlayerPrefs.SetInt("carControl", 1);
					//save in Manager
					Manager.Instance.control = Manager.Control.ACCELEROMETER;
					//anim button
					logic.controlAccelerometer.defaultColor = orangeColor;
					// Both buttons are recoloured so that exactly one shows as selected.
					logic.controlJoystick.defaultColor = whiteColor;
					logic.controlAccelerometer.UpdateColor(true, true);
					logic.controlJoystick.UpdateColor(true, true);
				}
				break;
				
			case SettingName.CONTROL_JOYSTICK:
				if(Manager.Instance.control != Manager.Control.JOYSTICK){
					//save in android phone
					PlayerPrefs.SetInt("carControl", 0);
					//save in Manager
					Manager.Instance.control = Manager.Control.JOYSTICK;
					//anim button
					logic.controlJoystick.defaultColor = orangeColor;
					logic.controlAccelerometer.defaultColor = whiteColor;
					logic.controlJoystick.UpdateColor(true, true);
					logic.controlAccelerometer.UpdateColor(true, true);
				}
				break;
				
			case SettingName.UNIT_MI:
				if(Manager.Instance.unit != Manager.Unit.MI){
					//save in android phone
					PlayerPrefs.SetInt("carUnit", 0);
					//save in Manager
					Manager.Instance.unit = Manager.Unit.MI;
					//anim button
					logic.unitMI.defaultColor = orangeColor;
					logic.unitKM.defaultColor = whiteColor;
					logic.unitMI.UpdateColor(true, true);
					logic.unitKM.UpdateColor(true, true);
				}
				break;
				
			case SettingName.UNIT_KM:
				if(Manager.Instance.unit != Manager.Unit.KM){
					//save in android phone
					PlayerPrefs.SetInt("carUnit", 1);
					//save in Manager
					Manager.Instance.unit = Manager.Unit.KM;
					//anim button
					logic.unitKM.defaultColor = orangeColor;
					logic.unitMI.defaultColor = whiteColor;
					logic.unitKM.UpdateColor(true, true);
					logic.unitMI.UpdateColor(true, true);
				}
				break;
			}
		}
	}
	

	/** Types of buttons/slider with behavior */
	public enum SettingName{
		MUSIC_SLIDER, FX_SLIDER, CONTROL_ACCELEROMETER, CONTROL_JOYSTICK, UNIT_MI, UNIT_KM
	}
}
