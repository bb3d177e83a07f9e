// The host's part, which Unity does for a phone: it loads the scenes the game asks for, runs the
// frames, hands the game the typed touches, keys and tilt, and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Game
{
	public const int RACE_LEVEL = 2;

	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0) Console.WriteLine(Do(line));
	}

	/// <summary>Starts in the menu, with its first frame run.</summary>
	public static void Start()
	{
		Scenes.Menu();
		Engine.Run(Engine.FRAME_TIME);
	}

	/// <summary>Runs one command and returns what the screen shows then.</summary>
	public static string Do(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a[0])
			{
				case "wait": Engine.Run(Number(a[1])); break;
				case "tap": return Touch(a[1], true) ?? Touch(a[1], false) ?? Frame();
				case "press": return Touch(a[1], true) ?? Frame();
				case "release": return Touch(a[1], false) ?? Frame();
				case "key":
					Input.ReleaseKey(KeyCode.Escape);
					return Frame();
				case "tilt": Input.acceleration = new Vector3(Number(a[1]), 0, 0); break;
				case "slide":
					string refused = Touch(a[1], true);
					if (refused != null) return refused;
					Named(a[1]).GetComponent<UISlider>().value = Number(a[2]);
					return Touch(a[1], false) ?? Frame();
				case "enter":
				case "stay":
				case "exit":
					string message = "OnTrigger" + char.ToUpper(a[0][0]) + a[0].Substring(1);
					Named(a[2]).SendMessage(message, Named(a[1]).GetComponent<Collider>());
					Named(a[1]).SendMessage(message, Named(a[2]).GetComponent<Collider>());
					break;
				case "hit":
					Named(a[2]).SendMessage("OnCollisionEnter", new Collision { gameObject = Named(a[1]) });
					Named(a[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Named(a[2]) });
					break;
				case "leave":
					Engine.objects.ToList().ForEach(g => g.SendMessage("OnApplicationPause", true));
					return Frame();
				case "push": Named(a[1]).rigidbody.velocity = Vector(a); break;
				case "spin": Named(a[1]).rigidbody.angularVelocity = Vector(a); break;
				case "move": Named(a[1]).transform.position = Vector(a); break;
				case "inspect": return Inspect(Named(a[1]));
				default: return "unknown command: " + line;
			}
		}
		catch (Exception e)
		{
			return "cannot " + line + ": " + e.Message;
		}
		return Load();
	}

	/// <summary>A touch (down) or its lift on an object on the screen whose collider, if any, takes touches.</summary>
	private static string Touch(string name, bool down)
	{
		GameObject go = Named(name);
		Collider collider = go.GetComponent<Collider>();
		if (!go.activeInHierarchy || (collider && !collider.enabled)) return name + " takes no touch now";
		go.SendMessage("OnPress", down);
		Action wired;
		if ((down ? Scenes.pressed : Scenes.released).TryGetValue(name, out wired)) wired();
		return null;
	}

	/// <summary>A touch or a key lasts one frame.</summary>
	private static string Frame()
	{
		Engine.Run(Engine.FRAME_TIME);
		return Load();
	}

	/// <summary>Loads the scene the game asked for, if any, and returns the screen.</summary>
	private static string Load()
	{
		if (Engine.levelToLoad >= 0)
		{
			int level = Engine.levelToLoad;
			Engine.levelToLoad = -1;
			Engine.Unload();
			Scenes.pressed.Clear();
			Scenes.released.Clear();
			if (level == RACE_LEVEL) Scenes.Race(); else Scenes.Menu();
			Engine.Run(Engine.FRAME_TIME);
		}
		return Screen();
	}

	/// <summary>The active panels, each with its visible widgets and their values.</summary>
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		foreach (GameObject panel in Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<UIPanel>()))
		{
			text.Append(text.Length > 0 ? " | " : "").Append(panel.name).Append(':');
			foreach (MonoBehaviour widget in panel.GetComponentsInChildren<MonoBehaviour>())
			{
				string value = Show(widget);
				if (value != null) text.Append(' ').Append(widget.gameObject.name).Append(value.Length > 0 ? "=" + value : "");
			}
		}
		if (Engine.quit) text.Append(" (the game quit)");
		return text.ToString();
	}

	/// <summary>A widget's value, "" for a button with none, null for what is not a widget.</summary>
	private static string Show(MonoBehaviour widget)
	{
		return widget switch
		{
			UISprite sprite => sprite.spriteName ?? "",
			UILabel label => label.text ?? "",
			UISlider slider => Format(slider.value),
			UIToggle toggle => toggle.value ? "on" : "off",
			UIButton button => Format(button.color),
			UIWidget or GUIMenuButton => "",
			_ => null
		};
	}

	private static string Inspect(GameObject go)
	{
		StringBuilder text = new StringBuilder(go.name + " position " + go.transform.position
			+ " rotation " + go.transform.rotation.eulerAngles + (go.activeSelf ? " active" : " inactive"));
		foreach (Component component in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			text.Append(" | ").Append(component.GetType().Name);
			// Its public fields and states, down to those of the engine's component it is built on (enabled, isPlaying)
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m is FieldInfo || m is PropertyInfo))
					text.Append(' ').Append(member.Name).Append('=').Append(Format(member is FieldInfo ? ((FieldInfo)member).GetValue(component) : ((PropertyInfo)member).GetValue(component)));
		}
		return text.ToString();
	}

	private static string Format(object value)
	{
		if (value == null || value is UnityEngine.Object && !(UnityEngine.Object)value) return "none";
		if (value is Component) return ((Component)value).gameObject.name;
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		if (value is Array) return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Format)) + "]";
		return value is float ? ((float)value).ToString("0.##", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	private static GameObject Named(string name)
	{
		return Engine.objects.Find(g => g.name == name) ?? throw new ArgumentException("no object is named " + name);
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static Vector3 Vector(string[] a)
	{
		return new Vector3(Number(a[2]), Number(a[3]), Number(a[4]));
	}
}
