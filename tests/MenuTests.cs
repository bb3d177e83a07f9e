/*
 * Drives the main menu through the shared Play harness. Each tap, key or slide command is sent as
 * text, and the command returns a summary that starts with the active panel's name and then lists
 * its buttons or widget states. Two tests write preferences and then restart the game inside the
 * test with Engine.Unload and Game.Start, to check what survives the restart.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MenuButtonsOpenTheirPanelsAndALevelLoadsTheRace()
	{
		// The game opens on the rating prompt, and declining it shows the menu with its three
		// buttons.
		Assert.Equal("PanelMenu: PlayButton SettingsButton CreditsButton", Do("tap NoRate"));
		Assert.StartsWith("PanelSettings:", Do("tap SettingsButton"));
		// Escape closes the sub-panel and returns to the menu before the next button is tapped.
		Do("key escape");
		Assert.StartsWith("PanelCredits:", Do("tap CreditsButton"));
		Do("key escape");
		Assert.Equal("PanelSelectLevel: Level1Button Level2Button", Do("tap PlayButton"));
		Assert.StartsWith("PanelHud:", Do("tap Level2Button"));
		Assert.Equal(Manager.Level.LEVEL2, Manager.Instance.levelSelected);
		// Loading a level removes the menu logic object, so Find returns null.
		Assert.Null(GameObject.Find("GUIMenuLogic"));
	}

	[Fact]
	public void RatingOpensTheStoreAndIsNotAskedAgain()
	{
		Do("tap YesRate");
		Assert.StartsWith("market://details?id=", Engine.openedURL);
		// The stored -1 marks the prompt as answered, so after the restart the rating panel is not
		// shown.
		Assert.Equal(-1, PlayerPrefs.GetInt("keyRate"));
		Engine.Unload(true);
		Game.Start();
		Assert.DoesNotContain("PanelRate", Game.Screen());
	}

	[Fact]
	public void TheBackKeyGoesBackToTheMenuAndFromThereAsksToExit()
	{
		Do("tap SettingsButton");
		Assert.StartsWith("PanelMenu:", Do("key escape"));
		Assert.StartsWith("PanelConfirmation: YesExit NoExit", Do("key escape"));
		Assert.StartsWith("PanelMenu:", Do("tap NoExit"));
		// From the menu, the first escape opens the exit confirmation and the second closes it
		// again, so escape toggles the prompt rather than quitting.
		Do("key escape");
		Assert.StartsWith("PanelMenu:", Do("key escape"));
		Do("key escape");
		Do("tap YesExit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuSettingsAreSavedForTheRace()
	{
		Do("tap SettingsButton");
		Do("slide MusicSlider 0.25");
		Do("slide FxSlider 0.5");
		Assert.Equal(0.25f, Get<AudioSource>("Music").volume);
		Assert.Equal(0.5f, Get<AudioSource>("ClickSound").volume);
		// The chosen option is tinted RGBA(0.99, 0.66, 0, 1) and the other is white, so picking
		// miles turns UnitMI orange.
		Assert.Contains("UnitMI=RGBA(0.99, 0.66, 0, 1) UnitKM=RGBA(1, 1, 1, 1)", Do("tap UnitMI"));
		Do("tap ControlAccelerometer");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("musicVolumen"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("fxVolumen"));
		// Miles are stored as 0 and accelerometer control as 1.
		Assert.Equal(0, PlayerPrefs.GetInt("carUnit"));
		Assert.Equal(1, PlayerPrefs.GetInt("carControl"));
		Do("key escape");
		Race();
		string screen = Do("wait 0.1");
		Assert.Contains("DistanceUnit=mi_unit_hud", screen);
		Assert.DoesNotContain("Joystick", screen);
	}

	[Fact]
	public void TheSettingsShowWhatWasSaved()
	{
		PlayerPrefs.SetFloat("musicVolumen", 0.3f);
		PlayerPrefs.SetInt("carControl", 1);
		PlayerPrefs.SetInt("carUnit", 0);
		Engine.Unload(true);
		Game.Start();
		// FxSlider reads 1 because no fx volume was stored before the restart.
		Assert.Contains("MusicSlider=0.3 FxSlider=1 ControlAccelerometer=RGBA(0.99, 0.66, 0, 1) ControlJoystick=RGBA(1, 1, 1, 1) UnitMI=RGBA(0.99, 0.66, 0, 1) UnitKM=RGBA(1, 1, 1, 1)", Do("tap SettingsButton"));
	}

	[Fact]
	public void MissingReferencesAreLogged()
	{
		new GameObject("Loose").AddComponent<AndroidBackButtonGame>();
		new GameObject("Loose menu").AddComponent<GUIMenuLogic>();
		// One 0.02 s step lets both components start and log their missing references.
		Do("wait 0.02");
		Assert.Contains("AndroidBackButtonGame debe de estar asignado en el mismo gameobject que GUIIngameLogic", Engine.errors);
		Assert.Contains("panelMenu no asignado al script GUIMenuLogic", Engine.errors);
	}
}
