using UnityEngine;

/**
 * Class of the odometer of the position (number sprite)
 */
public class Odometer : MonoBehaviour {

	/** One kilometer in miles */
	public const float ONE_KM_IN_MI = 0.6213712f;

	/** Prefix to search the asset */
	private const string SPRITE_PREFIX= "odo_";
	
	/** Prefix to search the asset to the GUI GAMEOVER */
	private const string SPRITE_PREFIX_WHITE= "odo_w_";

	/** Less weight to more weight */
	[Comment("Less weight to more weight", order = 10, color = CommentColor.RED)]
	public int Comment0;

	/** All the sprites to control the odometer */ 
	public UISprite[] number;

	/** Distance of the odometer given by the GameLogic */
	private float distance;

	// Update is called once per frame
	private void Update () {
		// The value is read from GameLogic again every frame. It must not accumulate, because the
		// miles conversion scales a fresh copy each time.
		distance = GameLogic.distance;
		//Transfom to miles the number if needed
		if(Manager.Instance.unit == Manager.Unit.MI){
			distance *= ONE_KM_IN_MI;
		}
		// number[] runs from least to most significant digit: hundreds, thousands, ten-thousands.
		// It needs at least three entries.
		number[0].spriteName = SPRITE_PREFIX_WHITE + (int) distance % 1000 / 100;
		number[1].spriteName = SPRITE_PREFIX + (int) distance % 10000 / 1000;
		number[2].spriteName = SPRITE_PREFIX + (int) distance % 100000 / 10000;
	}
}
