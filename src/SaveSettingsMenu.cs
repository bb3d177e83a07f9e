using UnityEngine;

/*
 * Save setttings in the menu: the same settings and PlayerPrefs keys as SaveSettingsIngame, with the
 * controls of GUIMenuLogic
 */
public class SaveSettingsMenu : MonoBehaviour {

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
	private GUIMenuLogic logic;

	/** Name of the setting object */
	public SaveSettingsIngame.SettingName elementName;

	/** Changes the color font of the button */
	private Color orangeColor = new Color(0.99f, 0.66f, 0, 1);
	private Color whiteColor = new Color(1, 1, 1, 1);

	// Use this for initialization
	void Start () {
		logic = GameObject.Find("GUIMenuLogic").GetComponent<GUIMenuLogic>();
		if(!logic){
			Debug.LogError("No se encuentra el gameobject GUIMenuLogic en la escena");
		}

		//Configura el elemento de la settings (slider, button)
		switch(elementName){
		case SaveSettingsIngame.SettingName.MUSIC_SLIDER:
			logic.musicSlider.value = Manager.Instance.musicVolumen;
			break;
		case SaveSettingsIngame.SettingName.FX_SLIDER:
			logic.fxSlider.value = Manager.Instance.fxVolumen;
			break;
		case SaveSettingsIngame.SettingName.CONTROL_ACCELEROMETER:
		case SaveSettingsIngame.SettingName.CONTROL_JOYSTICK:
			if(Manager.Instance.control == Manager.Control.ACCELEROMETER){
				Select(logic.controlAccelerometer, logic.controlJoystick);
			}else{
				Select(logic.controlJoystick, logic.controlAccelerometer);
			}
			break;
		case SaveSettingsIngame.SettingName.UNIT_MI:
		case SaveSettingsIngame.SettingName.UNIT_KM:
			if(Manager.Instance.unit == Manager.Unit.MI){
				Select(logic.unitMI, logic.unitKM);
			}else{
				Select(logic.unitKM, logic.unitMI);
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
			case SaveSettingsIngame.SettingName.MUSIC_SLIDER:
				if(Manager.Instance.musicVolumen != logic.musicSlider.value){
					//save in android phone
					PlayerPrefs.SetFloat("musicVolumen", logic.musicSlider.value);
					//save in Manager
					Manager.Instance.musicVolumen = logic.musicSlider.value;
					OnMusicChanged();
				}
				break;

			case SaveSettingsIngame.SettingName.FX_SLIDER:
				if(Manager.Instance.fxVolumen != logic.fxSlider.value){
					PlayerPrefs.SetFloat("fxVolumen", logic.fxSlider.value);
					Manager.Instance.fxVolumen = logic.fxSlider.value;
					OnFxChanged();
				}
				break;

			case SaveSettingsIngame.SettingName.CONTROL_ACCELEROMETER:
				SaveControl(Manager.Control.ACCELEROMETER, logic.controlAccelerometer, logic.controlJoystick);
				break;

			case SaveSettingsIngame.SettingName.CONTROL_JOYSTICK:
				SaveControl(Manager.Control.JOYSTICK, logic.controlJoystick, logic.controlAccelerometer);
				break;

			case SaveSettingsIngame.SettingName.UNIT_MI:
				SaveUnit(Manager.Unit.MI, logic.unitMI, logic.unitKM);
				break;

			case SaveSettingsIngame.SettingName.UNIT_KM:
				SaveUnit(Manager.Unit.KM, logic.unitKM, logic.unitMI);
				break;
			}
		}
	}

	/// <summary>
	/// Guarda el control ("carControl": 0 joystick, 1 accelerometro) y marca su boton.
	/// </summary>
	private void SaveControl(Manager.Control control, UIButton selected, UIButton other){
		if(Manager.Instance.control != control){
			PlayerPrefs.SetInt("carControl", (int) control);
			Manager.Instance.control = control;
			Select(selected, other);
		}
	}

	/// <summary>
	/// Guarda la unidad ("carUnit": 0 MI, 1 KM) y marca su boton.
	/// </summary>
	private void SaveUnit(Manager.Unit unit, UIButton selected, UIButton other){
		if(Manager.Instance.unit != unit){
			PlayerPrefs.SetInt("carUnit", (int) unit);
			Manager.Instance.unit = unit;
			Select(selected, other);
		}
	}

	/// <summary>
	/// Exactly one of the two buttons shows as selected.
	/// </summary>
	private void Select(UIButton selected, UIButton other){
		selected.defaultColor = orangeColor;
		other.defaultColor = whiteColor;
		selected.UpdateColor(true, true);
		other.UpdateColor(true, true);
	}
}
