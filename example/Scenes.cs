// The two scenes, built from the game's classes as loading them would: each object named and tagged,
// with its components and field values. The roots are built inactive and activated once their
// fields are set. Scenes also keeps what each touch of a button is wired to.
using System;
using System.Collections.Generic;
using UnityEngine;
using SettingName = SaveSettingsIngame.SettingName;
using MenuFunction = GUIMenuButton.MenuButtonFunction;

/// <summary>
/// Builds the menu and the race for Game, which calls Menu at start and Menu or Race from Load
/// after unloading the old scene and clearing both touch tables. Obj records every parentless
/// object in roots, and each builder ends with Activate, which turns those roots on and empties the
/// list for the next scene. The helpers build on Obj: Widget adds one component, and Panel, Button
/// and Setting add a widget with its state. Trigger, Pickup, Billboard and Pool build colliders and
/// hidden sprites. Race also fills pressed and released, which Game.Touch calls right after
/// OnPress.
/// </summary>
public static class Scenes
{
	/// <summary>What a touch (press) and its lift (release) call besides OnPress, by object name.</summary>
	public static readonly Dictionary<string, Action> pressed = new Dictionary<string, Action>();
	/// <summary>
	/// Only Race fills these tables, so in the menu a touch sends OnPress and nothing more;
	/// Game.Load clears both before building the next scene.
	/// </summary>
	public static readonly Dictionary<string, Action> released = new Dictionary<string, Action>();
	/// <summary>
	/// Shared by Obj, which adds to it, and Activate, which empties it. A builder that skipped
	/// Activate would leave its roots inactive and carry them into the next scene's list.
	/// </summary>
	private static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Every panel here is built inactive, so nothing shows until GUIMenuLogic.Start picks the main
	/// panel and decides whether the rate panel appears.
	/// </summary>
	public static void Menu()
	{
		Obj("Manager").AddComponent<Manager>();
		GameObject gui = Obj("GUIMenuLogic");
		GUIMenuLogic logic = gui.AddComponent<GUIMenuLogic>();
		gui.AddComponent<AndroidBackButtonMenu>();

		logic.panelMenu = Panel("PanelMenu", gui);
		Button("PlayButton", logic.panelMenu, MenuFunction.SELECT_LEVEL);
		Button("SettingsButton", logic.panelMenu, MenuFunction.SETTINGS);
		Button("CreditsButton", logic.panelMenu, MenuFunction.CREDITS);
		logic.panelSelectLevel = Panel("PanelSelectLevel", gui);
		Button("Level1Button", logic.panelSelectLevel, MenuFunction.GAME).level = Manager.Level.LEVEL1;
		Button("Level2Button", logic.panelSelectLevel, MenuFunction.GAME).level = Manager.Level.LEVEL2;
		logic.panelSettings = Panel("PanelSettings", gui);
		GameObject settings = logic.panelSettings.gameObject;
		// Passing true makes these controls save through SaveSettingsMenu; the same names in the
		// race pass false.
		logic.musicSlider = Setting<UISlider>("MusicSlider", settings, SettingName.MUSIC_SLIDER, true);
		logic.fxSlider = Setting<UISlider>("FxSlider", settings, SettingName.FX_SLIDER, true);
		logic.controlAccelerometer = Setting<UIButton>("ControlAccelerometer", settings, SettingName.CONTROL_ACCELEROMETER, true);
		logic.controlJoystick = Setting<UIButton>("ControlJoystick", settings, SettingName.CONTROL_JOYSTICK, true);
		logic.unitMI = Setting<UIButton>("UnitMI", settings, SettingName.UNIT_MI, true);
		logic.unitKM = Setting<UIButton>("UnitKM", settings, SettingName.UNIT_KM, true);
		logic.panelCredits = Panel("PanelCredits", gui);
		logic.panelConfirmation = Panel("PanelConfirmation", gui);
		Button("YesExit", logic.panelConfirmation, MenuFunction.YES_EXIT);
		Button("NoExit", logic.panelConfirmation, MenuFunction.NO_EXIT);
		logic.panelLoading = Panel("PanelLoading", gui);
		logic.panelRate = Panel("PanelRate", gui);
		Button("YesRate", logic.panelRate, MenuFunction.YES_RATE);
		Button("NoRate", logic.panelRate, MenuFunction.NO_RATE);

		// The music loops and starts on its own; the click sound does neither.
		Sound("Music", VolumeSetter.AudioCategory.MUSIC, true);
		Sound("ClickSound", VolumeSetter.AudioCategory.FX, false);
		Activate();
	}

	public static void Race()
	{
		Obj("GameLogic").AddComponent<GameLogic>();
		// Its tag matters because the camera is the one the billboards turn toward.
		GameObject cameraObj = Obj("MainCamera", null, 0, 5, -10);
		cameraObj.tag = "MainCamera";
		cameraObj.AddComponent<Camera>().fieldOfView = 70;
		SmoothFollowAIM follow = cameraObj.AddComponent<SmoothFollowAIM>();

		// The player's car, moving forward as its wheels would drive it
		GameObject car = Obj("Camaro", null, 0, 0.5f, 0);
		// GameLogic.Start finds the car by this tag and takes its z of 0 as the start, so the
		// distance it reports is the car's z cut to an int, for example 47 at z 47.9.
		car.tag = "Camaro";
		follow.target = car.transform;
		// The 30 on z is the car's starting speed along the road; everything placed ahead of it is
		// at a positive z.
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 30);
		car.AddComponent<BoxCollider>();
		Obj("Body", car).AddComponent<MeshRenderer>();
		CarController controller = car.AddComponent<CarController>();
		controller.frontLeft = Obj("FrontLeft", car, -1, 0, 1.5f).AddComponent<WheelCollider>().transform;
		controller.frontRight = Obj("FrontRight", car, 1, 0, 1.5f).AddComponent<WheelCollider>().transform;
		controller.speed = 150;
		controller.maxSpeedAllow = 40;
		controller.maxSteerAngleAllow = 30;
		controller.brakeForce = 100;
		controller.maxCarAngleAllow = 30;
		CarReset reset = car.AddComponent<CarReset>();
		reset.minVelocityAllow = 5;
		reset.yPositon = 0.5f;
		reset.zMargin = 10;
		reset.xSizeBounds = 12;
		CarRotationLock rotationLock = car.AddComponent<CarRotationLock>();
		// The chained assignment sets all three limits to 20.
		rotationLock.xLimitAngle = rotationLock.yLimitAngle = rotationLock.zLimitAngle = 20;
		CarActions actions = car.AddComponent<CarActions>();
		actions.explosions = new[] { Billboard("Explosion1", car), Billboard("Explosion2", car) };
		Nitrous nitrous = car.AddComponent<Nitrous>();
		nitrous.nitros = new[] { Billboard("Nitro1", car), Billboard("Nitro2", car) };
		nitrous.speedMultiplier = 1.5f;
		AudioSource engine = car.AddComponent<AudioSource>();
		engine.clip = Resources.Load<AudioClip>("motor");
		engine.loop = true;
		car.AddComponent<SoundMotorCarPlayer>();
		car.AddComponent<FxPausedController>();

		GameObject aimerObj = Obj("Aimer", car, 0, 0, 20);
		aimerObj.AddComponent<BoxCollider>().bounds.size = new Vector3(10, 2, 40);
		Aimer aimer = aimerObj.AddComponent<Aimer>();
		// Prefab does not go through Obj, so the missile and aim objects never enter roots and
		// Activate leaves them inactive.
		aimer.firedMissilePrefab = Prefab("Missile");
		aimer.firedMissilePrefab.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("fired missile");
		aimer.firedMissilePrefab.AddComponent<FiredMissileSound>();
		aimer.aimPrefab = Prefab("Aim");

		// Traffic
		for (int i = 1; i <= 2; i++)
		{
			// The first enemy is placed at x 3, z 40, and the second at x -3, z 80, one in each
			// lane beside the car.
			GameObject enemy = Obj("Enemy" + i, null, i == 1 ? 3 : -3, 0.5f, 40 * i);
			enemy.tag = "Enemy";
			enemy.AddComponent<Rigidbody>().mass = 1500;
			enemy.AddComponent<BoxCollider>();
			Obj("Enemy" + i + "Body", enemy).AddComponent<MeshRenderer>();
			IAGallardo gallardo = enemy.AddComponent<IAGallardo>();
			gallardo.speed = 5;
			gallardo.maxSpeedAllow = 20;
			gallardo.explosion1 = Billboard("Enemy" + i + "Explosion1", enemy).transform;
			gallardo.explosion2 = Billboard("Enemy" + i + "Explosion2", enemy).transform;
			enemy.AddComponent<IACrashSound>().audioSource = enemy.AddComponent<AudioSource>();
		}

		// Pickups, fences and the garbage collector behind the car
		Pickup("Fuel", Collectible.CollectibleElement.FUEL, 60);
		Pickup("Coin", Collectible.CollectibleElement.COIN, 70);
		Pickup("NitroPickup", Collectible.CollectibleElement.NITROSO, 80);
		Pickup("MissilePickup", Collectible.CollectibleElement.MISSILE, 90);
		// The two fences sit on opposite sides, at x 8 and x -8, with opposite sense values.
		TriggerFence fence = Trigger("Fence", null, 8, 0, 100).AddComponent<TriggerFence>();
		fence.sense = -1;
		TriggerFence airFence = Trigger("AirFence", null, -8, 0, 150).AddComponent<TriggerFence>();
		airFence.airFence = true;
		airFence.sense = 1;
		GameObject garbage = Obj("GarbageCollector");
		garbage.AddComponent<Follower>();
		// Its z of -20 is relative to the GarbageCollector object, which is its parent.
		Trigger("Destroyer", garbage, 0, 0, -20).AddComponent<Destroyer>();

		// The road: two pieces and the roadside pools
		GameObject road = Obj("Road");
		RoadActivator activator = road.AddComponent<RoadActivator>();
		activator.bushes1 = Pool("Bush1", road);
		activator.bushes2 = Pool("Bush2", road);
		activator.cactuses1 = Pool("Cactus1", road);
		activator.cactuses2 = Pool("Cactus2", road);
		activator.signes = Pool("Sign", road);
		// The two pieces start 200 apart, at z 0 and z 200, and each holds 3 billboards.
		activator.roads = new[] { Piece("Road1", road, 0), Piece("Road2", road, 200) };

		// Sound
		Obj("SoundManager").AddComponent<SoundManager>().numOfAudioSources = 2;
		Obj("CrashManager").AddComponent<CrashManager>().numOfAudioSources = 2;
		Obj("IAMotorManager").AddComponent<IAMotorManager>().numOfAudioSources = 2;
		Obj("MissileExplosionSound").AddComponent<MissileExplosionSound>().numOfAudioSources = 2;
		Sound("Music", VolumeSetter.AudioCategory.MUSIC, true);
		// The start sound does not play on its own; DelayPlay is given a delay of 1.
		Sound("StartSound", VolumeSetter.AudioCategory.FX, false).AddComponent<DelayPlay>().delay = 1;
		GameObject ads = Obj("Ads");
		ads.tag = "Ads";
		ads.AddComponent<Ads>();

		// The GUI: HUD, pause (with the settings), loading and game over
		GameObject gui = Obj(GUIIngameLogic.NAME_GAME_OBJECT_GUI_GAME);
		GUIIngameLogic logic = gui.AddComponent<GUIIngameLogic>();
		gui.AddComponent<AndroidBackButtonGame>();
		logic.aimer = aimer;
		logic.audioMotorCoche = engine;
		logic.explosionGameOver = Resources.Load<AudioClip>("explosion");
		logic.garbargerCollector = garbage;

		// Only the HUD starts active; pause, loading and game over are built hidden.
		logic.panelHud = Panel("PanelHud", gui, true);
		GameObject hud = logic.panelHud.gameObject;
		logic.joystick = Widget<UIWidget>("Joystick", hud);
		// The UIJoyStick sits on the same object as the Joystick widget, and the car controller
		// reads the arrows through it.
		controller.joystick = logic.joystick.gameObject.AddComponent<UIJoyStick>();
		Widget<UISprite>("LeftArrow", logic.joystick.gameObject);
		Widget<UISprite>("RightArrow", logic.joystick.gameObject);
		// A "tap" in Game presses and then releases, so it calls the Pressed handler and then the
		// Unpressed one.
		pressed["LeftArrow"] = controller.LeftArrowPressed;
		released["LeftArrow"] = controller.LeftArrowUnpressed;
		pressed["RightArrow"] = controller.RightArrowPressed;
		released["RightArrow"] = controller.RightArrowUnpressed;
		Odometer odometer = Obj("Odometer", hud).AddComponent<Odometer>();
		// The digits are listed in the order Digit1, Digit2, Digit3.
		odometer.number = new[] { Widget<UISprite>("Digit1", odometer.gameObject), Widget<UISprite>("Digit2", odometer.gameObject), Widget<UISprite>("Digit3", odometer.gameObject) };
		logic.distanceUnit = Widget<UISprite>("DistanceUnit", hud);
		logic.fuelBar = Widget<UISlider>("FuelBar", hud);
		logic.healthBar = Widget<UISlider>("HealthBar", hud);
		logic.coins = Widget<UILabel>("Coins", hud);
		// There are five LEDs, the same as GameLogic's missile limit of 5, one for each missile
		// that can be held.
		logic.missileLeds = new UIToggle[5];
		for (int i = 0; i < 5; i++) logic.missileLeds[i] = Widget<UIToggle>("Led" + (i + 1), hud);
		logic.fireButton = Widget<UISprite>("FireButton", hud);
		// This is the only HUD button with a collider. Game.Touch refuses a touch on it while that
		// collider is disabled, and checks only activeInHierarchy for the others.
		logic.fireButton.gameObject.AddComponent<BoxCollider>();
		// The missile is fired when the touch lifts, not when it lands.
		released["FireButton"] = actions.FireMissile;
		Widget<UISprite>("PauseButton", hud);
		released["PauseButton"] = logic.ShowPausePanel;

		logic.panelPause = Panel("PanelPause", gui);
		GameObject pause = logic.panelPause.gameObject;
		Widget<UISprite>("ResumeButton", pause);
		released["ResumeButton"] = logic.HidePausePanel;
		// Passing false makes these controls save through SaveSettingsIngame instead of the menu's
		// saver.
		logic.musicSlider = Setting<UISlider>("MusicSlider", pause, SettingName.MUSIC_SLIDER, false);
		logic.fxSlider = Setting<UISlider>("FxSlider", pause, SettingName.FX_SLIDER, false);
		logic.controlAccelerometer = Setting<UIButton>("ControlAccelerometer", pause, SettingName.CONTROL_ACCELEROMETER, false);
		logic.controlJoystick = Setting<UIButton>("ControlJoystick", pause, SettingName.CONTROL_JOYSTICK, false);
		logic.unitMI = Setting<UIButton>("UnitMI", pause, SettingName.UNIT_MI, false);
		logic.unitKM = Setting<UIButton>("UnitKM", pause, SettingName.UNIT_KM, false);

		logic.panelLoading = Panel("PanelLoading", gui);
		logic.panelGameOver = Panel("PanelGameOver", gui);
		GameObject over = logic.panelGameOver.gameObject;
		logic.causeOfDeath = Widget<UILabel>("CauseOfDeath", over);
		// This text is in place before the game over panel is first shown.
		logic.causeOfDeath.text = "your car was destroyed!";
		logic.dist1 = Widget<UISprite>("Dist1", over);
		logic.dist2 = Widget<UISprite>("Dist2", over);
		logic.dist3 = Widget<UISprite>("Dist3", over);
		logic.distanceUnitGameOver = Widget<UILabel>("DistanceUnitGameOver", over);
		logic.bestDist1 = Widget<UISprite>("BestDist1", over);
		logic.bestDist2 = Widget<UISprite>("BestDist2", over);
		logic.bestDist3 = Widget<UISprite>("BestDist3", over);
		logic.bestMarkUnits = Widget<UILabel>("BestMarkUnits", over);
		logic.gameCoins = Widget<UILabel>("GameCoins", over);
		logic.totalCoins = Widget<UILabel>("TotalCoins", over);
		Activate();
	}

	/// <summary>
	/// A parentless object is made inactive and queued for Activate, and its x, y, z are world
	/// coordinates. A child inherits its root's activity, and its x, y, z are offsets from the
	/// parent. FrontLeft at -1, 0, 1.5 on the car at 0, 0.5, 0 ends up at -1, 0.5, 1.5.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent == null)
		{
			go.SetActive(false);
			roots.Add(go);
		}
		else
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	private static void Activate()
	{
		// Turning the roots on only at the end means every field set in Menu or Race is already in
		// place when its object becomes active.
		foreach (GameObject root in roots) root.SetActive(true);
		roots.Clear();
	}

	/// <summary>A prefab: an object that is never in the scene, only copied.</summary>
	private static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	private static T Widget<T>(string name, GameObject parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The panel is hidden by default; because its root is still inactive, this only sets the
	/// panel's own state, which takes effect at Activate.
	/// </summary>
	private static UIPanel Panel(string name, GameObject parent, bool active = false)
	{
		UIPanel panel = Widget<UIPanel>(name, parent);
		panel.gameObject.SetActive(active);
		return panel;
	}

	private static GUIMenuButton Button(string name, UIPanel panel, MenuFunction function)
	{
		GUIMenuButton button = Widget<GUIMenuButton>(name, panel.gameObject);
		button.function = function;
		return button;
	}

	/// <summary>A settings control, saved by SaveSettingsMenu in the menu and by SaveSettingsIngame in the race.</summary>
	private static T Setting<T>(string name, GameObject panel, SettingName setting, bool menu) where T : Component, new()
	{
		T control = Widget<T>(name, panel);
		// The setting name tells the saver which value this control stands for.
		if (menu) control.gameObject.AddComponent<SaveSettingsMenu>().elementName = setting;
		else control.gameObject.AddComponent<SaveSettingsIngame>().elementName = setting;
		return control;
	}

	private static GameObject Sound(string name, VolumeSetter.AudioCategory category, bool loop)
	{
		GameObject go = Obj(name);
		AudioSource source = go.AddComponent<AudioSource>();
		// The clip is loaded under the object's own name, so each Sound name must also be the name
		// of a resource.
		source.clip = Resources.Load<AudioClip>(name);
		// Looping sounds also play as soon as they start; the others wait to be played.
		source.loop = source.playOnAwake = loop;
		go.AddComponent<VolumeSetter>().audioCategory = category;
		return go;
	}

	/// <summary>A sprite that turns to the camera, inactive until the game shows it.</summary>
	private static CameraFacingBillboard Billboard(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshRenderer>();
		// Setting the billboard inactive itself keeps it hidden after Activate turns on its root,
		// until the game shows it.
		go.SetActive(false);
		return go.AddComponent<CameraFacingBillboard>();
	}

	private static Transform[] Pool(string name, GameObject road)
	{
		// Each pool holds four hidden billboards, named for example Bush1_1 to Bush1_4.
		Transform[] pool = new Transform[4];
		for (int i = 0; i < pool.Length; i++) pool[i] = Billboard(name + "_" + (i + 1), road).transform;
		return pool;
	}

	private static BillboardCalculator Piece(string name, GameObject road, float z)
	{
		BillboardCalculator piece = Obj(name, road, 0, 0, z).AddComponent<BillboardCalculator>();
		piece.billboardsCount = 3;
		return piece;
	}

	private static GameObject Trigger(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		// Because it is a trigger, it reports overlaps rather than collisions, which is what
		// Game's enter, stay and exit commands send, to both objects.
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	private static void Pickup(string name, Collectible.CollectibleElement element, float z)
	{
		// Every pickup is a trigger at the car's height of 0.5 and spins 90 degrees per second
		// about y.
		GameObject go = Trigger(name, null, 0, 0.5f, z);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Collectible>().element = element;
		go.AddComponent<Rotator>().yDegreesPerSeconds = 90;
	}
}
