// Stand-in for the NGUI user-interface toolkit: the widgets the game's scripts set and read, and the
// camera field-of-view tween. Nothing is drawn; the host prints the widgets' values.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIPanel : MonoBehaviour { }

/// <summary>Value from 0 to 1.</summary>
public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = new Color(1, 1, 1, 1);
	/// <summary>The colour the button shows.</summary>
	public Color color = new Color(1, 1, 1, 1);

	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		if (shouldBeEnabled) color = defaultColor;
	}
}

/// <summary>Tweens the field of view of its object's camera over the duration, on scaled time.</summary>
public class TweenFOV : MonoBehaviour
{
	private float from;
	private float to;
	private float duration;
	private float elapsed;

	public static TweenFOV Begin(GameObject go, float duration, float fov)
	{
		TweenFOV tween = go.GetComponent<TweenFOV>() ?? go.AddComponent<TweenFOV>();
		tween.from = go.GetComponent<Camera>().fieldOfView;
		tween.to = fov;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		GetComponent<Camera>().fieldOfView = Mathf.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) enabled = false;
	}
}
