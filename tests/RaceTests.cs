/*
 * Exercises a running race. The constructor taps through to the first level, and each test then
 * advances time and physics with text commands such as wait, push, move, hit and enter. It checks
 * objects found by name through the Play lookups. Static GameLogic fields and Manager.Instance
 * hold the race state, which tests read and also set directly. Control or unit changes made
 * mid-race show on the next step.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	public RaceTests() { Race(); }

	/// <summary>The front wheels' steering angle, signed.</summary>
	private static float Steer()
	{
		float y = Obj("FrontLeft").transform.localEulerAngles.y;
		// Euler angles come back in the range 0 to 360, so 330 becomes -30 while 15 stays 15.
		return y > 180 ? y - 360 : y;
	}

	private static void CrashFourTimes()
	{
		// Each hit costs 0.25 health, as the traffic test shows, so four hits take health from 1
		// to 0 and end the race.
		for (int i = 0; i < 4; i++) Do("hit Enemy1 Camaro");
	}

	[Fact]
	public void ArrowsRampTheSteeringToFullLockAndBack()
	{
		Do("press LeftArrow");
		Do("wait 0.1");
		// After 0.1 s the angle lies strictly between 0 and full lock. It reaches -30 by 0.6 s,
		// and releasing the key ramps it back to 0.
		Assert.InRange(Steer(), -29, -1);
		Do("wait 0.5");
		Assert.Equal(-30, Steer(), 1);
		Do("release LeftArrow");
		Do("wait 0.5");
		Assert.Equal(0, Steer(), 1);
	}

	[Fact]
	public void SteeringTakesKeyboardThenArrowsThenTiltAndStopsPastTheAngle()
	{
		CarController car = Get<CarController>("Camaro");
		// Tilt is ignored while joystick control is selected. With the accelerometer, a 0.5 tilt
		// gives 15 degrees, half of the 30 degree lock.
		Do("tilt 0.5");
		Do("wait 0.04");
		Assert.Equal(0, Steer(), 1);
		Manager.Instance.control = Manager.Control.ACCELEROMETER;
		Do("wait 0.04");
		Assert.Equal(15, Steer(), 1);
		// Keyboard input overrides tilt, and a -1 axis gives full lock.
		car.keyboardControl = true;
		Input.SetAxis("Horizontal", -1);
		Do("wait 0.04");
		Assert.Equal(-30, Steer(), 1);
		car.keyboardControl = false;
		// With the car yawed 40 degrees, positive steering that would turn it further is blocked.
		// A -0.5 tilt, which turns it back, still gives -15.
		Obj("Camaro").transform.rotation = Quaternion.Euler(0, 40, 0);
		Do("wait 0.04");
		Assert.Equal(0, Steer(), 1);
		Do("tilt -0.5");
		Do("wait 0.04");
		Assert.Equal(-15, Steer(), 1);
	}

	[Fact]
	public void WheelsDriveUnderTheLimitAndBrakeAbove()
	{
		WheelCollider wheel = Get<WheelCollider>("FrontRight");
		Assert.Equal(150, wheel.motorTorque);
		Assert.Equal(0, wheel.brakeTorque);
		// A forward speed of 45 is above the limit of 40 shown in the nitro test, so motor torque
		// drops to 0 and a brake of 100 is applied.
		Do("push Camaro 0 0 45");
		Do("wait 0.02");
		Assert.Equal(0, wheel.motorTorque);
		Assert.Equal(100, wheel.brakeTorque);
	}

	[Fact]
	public void ASlowCarIsPutBackOnTheRoadAheadAndBlinks()
	{
		// The car is tipped on its side off centre at z 100 and slowed to speed 1.
		Do("wait 2");
		Do("move Camaro 5 3 100");
		Obj("Camaro").transform.rotation = Quaternion.Euler(0, 0, 90);
		Do("push Camaro 0 0 1");
		Do("wait 0.1");
		Assert.Equal(0, At("Camaro").x);
		Assert.Equal(0.5f, At("Camaro").y);
		// The car is put back on the centre line at height 0.5, about 10 further along, facing
		// straight down the road.
		Assert.InRange(At("Camaro").z, 110, 110.2f);
		Assert.Equal(Vector3.forward, Obj("Camaro").transform.forward);
		// The body is hidden right after the reset and shown again within a second, which makes it
		// blink.
		Assert.False(Get<MeshRenderer>("Body").enabled);
		Do("wait 1");
		Assert.True(Get<MeshRenderer>("Body").enabled);
	}

	[Fact]
	public void AFastCarOffTheRoadIsResetToo()
	{
		Do("wait 2");
		// Upright at x 13, the car is off the road, and it is reset to x 0 too.
		Do("move Camaro 13 0.5 100");
		Do("wait 0.1");
		Assert.Equal(0, At("Camaro").x);
	}

	[Fact]
	public void SpinPastTheLimitAnglesIsStopped()
	{
		Rigidbody body = Get<Rigidbody>("Camaro");
		// A spin of 1 about x pitches the car until it passes the limit, between 20 and 26
		// degrees, where all spin is zeroed.
		Do("spin Camaro 1 0 0");
		Do("wait 1");
		Assert.Equal(new Vector3(), body.angularVelocity);
		Assert.InRange(Obj("Camaro").transform.rotation.eulerAngles.x, 20, 26);
		// Pitched 25 and rolled 330, which is -30, the car loses its x and z spin but keeps its
		// yaw rate of 2.
		Obj("Camaro").transform.rotation = Quaternion.Euler(25, 0, 330);
		Do("spin Camaro 1 2 -3");
		Do("wait 0.1");
		Assert.Equal(new Vector3(0, 2, 0), body.angularVelocity);
		// Pitch 350 and roll 10 are -10 and 10 degrees, both inside the limits, so the whole spin
		// is kept.
		Obj("Camaro").transform.rotation = Quaternion.Euler(350, 0, 10);
		Do("spin Camaro 1 2 -3");
		Do("wait 0.1");
		Assert.Equal(new Vector3(1, 2, -3), body.angularVelocity);
	}

	[Fact]
	public void TheAimerMarksTheNearestTrafficCar()
	{
		// Enemy2 is moved aside so that Enemy1 is the nearer car when both enter the aimer.
		Do("move Enemy2 -3 0.5 45");
		Do("enter Camaro MissilePickup");
		Do("enter Enemy2 Aimer");
		Do("enter Enemy1 Aimer");
		Do("wait 0.06");
		Assert.Same(Obj("Enemy1").transform, Get<Aimer>("Aimer").choosenCar);
		Assert.True(Obj("Aim(Clone)").activeSelf);
		// The marker sits 6 from its target, checked to three decimals.
		Assert.Equal(6, Vector3.Distance(At("Aim(Clone)"), At("Enemy1")), 3);
	}

	[Fact]
	public void TheAimerSkipsCarsOutOfRangeOrCrashedAndAimsAtNothingWithoutMissiles()
	{
		Aimer aimer = Get<Aimer>("Aimer");
		Do("enter Enemy1 Aimer");
		Do("enter Enemy2 Aimer");
		Do("wait 0.06");
		// Without missiles nothing is chosen, even with both cars in the trigger.
		Assert.Null(aimer.choosenCar);
		Do("enter Camaro MissilePickup");
		Do("wait 0.06");
		Assert.Same(Obj("Enemy1").transform, aimer.choosenCar);
		// Marking the chosen car as crashed clears the choice and hides the marker on the next
		// check.
		Get<IAGallardo>("Enemy1").isCrashed = true;
		Do("wait 0.06");
		Assert.Null(aimer.choosenCar);
		Assert.False(Obj("Aim(Clone)").activeSelf);
	}

	[Fact]
	public void AFiredMissileFliesToItsTargetAndBlowsItUp()
	{
		Do("enter Camaro MissilePickup");
		Do("enter Enemy1 Aimer");
		Do("wait 0.1");
		// Firing spends the only missile at once. Within a second the missile crashes Enemy1,
		// starts both of its explosions and leaves it moving forward at 9 to 10.
		Do("tap FireButton");
		Assert.Equal(0, GameLogic.missiles);
		Assert.True(Obj("Missile(Clone)").activeSelf);
		Do("wait 1");
		Assert.False(Obj("Missile(Clone)").activeSelf);
		Assert.True(Get<IAGallardo>("Enemy1").isCrashed);
		Assert.True(Obj("Enemy1Explosion1").activeSelf && Obj("Enemy1Explosion2").activeSelf);
		Assert.InRange(Get<Rigidbody>("Enemy1").velocity.z, 9, 10);
	}

	[Fact]
	public void WithNoTargetTheFireButtonIsOffAndNoMissileIsSpent()
	{
		Do("enter Camaro MissilePickup");
		Do("wait 0.1");
		Assert.Equal("fire_btn_off", Get<UISprite>("FireButton").spriteName);
		// With no target the button refuses touches. Calling FireMissile directly also keeps the
		// count at 1 and the missile inactive.
		Assert.Contains("takes no touch", Do("tap FireButton"));
		Get<CarActions>("Camaro").FireMissile();
		Assert.Equal(1, GameLogic.missiles);
		Assert.False(Obj("Missile(Clone)").activeSelf);
	}

	[Fact]
	public void TheCarExplodesHalfASecondAfterTheRaceEnds()
	{
		CrashFourTimes();
		// The race ends with the fourth hit. The explosion is still off after 0.4 s and on by 0.6
		// s, and the cause label shows by 1.6 s.
		Do("wait 0.4");
		Assert.False(Obj("Explosion1").activeSelf);
		Do("wait 0.2");
		Assert.True(Obj("Explosion1").activeSelf && Obj("Explosion2").activeSelf);
		Assert.Contains("CauseOfDeath=your car was destroyed!", Do("wait 1"));
	}

	[Fact]
	public void PickupsGiveFuelCoinsNitroAndMissiles()
	{
		// A second of driving spends some fuel, so the pickup shows as a refill to exactly 1.
		Do("wait 1");
		foreach (string pickup in new[] { "Fuel", "Coin", "NitroPickup", "MissilePickup" })
		{
			Do("enter Camaro " + pickup);
			Assert.False(Obj(pickup).activeSelf);
		}
		Assert.Equal(1, GameLogic.fuel);
		// The coin is inactive after its pickup, so entering it again leaves the count at 1.
		Do("enter Camaro Coin");
		Assert.Equal(1, GameLogic.actualsCoins);
		Assert.True(Obj("Nitro1").activeSelf);
		Assert.Equal(1, GameLogic.missiles);
	}

	[Fact]
	public void OnlyThePlayerCollectsAndAMissileStaysOnTheRoadAtFive()
	{
		// A traffic car touching the coin leaves it active and uncounted.
		Do("enter Enemy1 Coin");
		Assert.True(Obj("Coin").activeSelf);
		Assert.Equal(0, GameLogic.actualsCoins);
		// The pickup is reactivated before each of six entries. The sixth finds the count already
		// at 5, so the count stays there and the pickup stays on the road.
		for (int i = 0; i < 6; i++)
		{
			Obj("MissilePickup").SetActive(true);
			Do("enter Camaro MissilePickup");
		}
		Assert.Equal(5, GameLogic.missiles);
		Assert.True(Obj("MissilePickup").activeSelf);
	}

	[Fact]
	public void NitroRaisesTheLimitAndWidensTheViewForThreeSeconds()
	{
		CarController car = Get<CarController>("Camaro");
		// Nitro raises the limit from 40 to 60 and speed from 150 to 300, and a second nitro while
		// one is active does not stack.
		Do("enter Camaro NitroPickup");
		Assert.Equal(60, car.maxSpeedAllow);
		Assert.Equal(300, car.speed);
		Obj("NitroPickup").SetActive(true);
		Do("enter Camaro NitroPickup");
		Assert.Equal(60, car.maxSpeedAllow);
		Do("wait 0.3");
		// The field of view widens to 100 during nitro and returns to 70 shortly after nitro ends.
		Assert.Equal(100, Get<Camera>("MainCamera").fieldOfView, 1);
		Do("wait 3");
		Assert.Equal(40, car.maxSpeedAllow);
		Assert.Equal(150, car.speed);
		Assert.False(Obj("Nitro1").activeSelf);
		Do("wait 0.2");
		Assert.Equal(70, Get<Camera>("MainCamera").fieldOfView, 1);
	}

	[Fact]
	public void TrafficWaitsDrivesToItsLimitAndACrashBlinksAndRecyclesIt()
	{
		Rigidbody body = Get<Rigidbody>("Enemy2");
		// Traffic stands still for its first 3 seconds and cruises at 20 by 9 seconds.
		Do("wait 3");
		Assert.Equal(0, body.velocity.z);
		Do("wait 6");
		Assert.InRange(body.velocity.z, 20, 20.2f);
		Do("hit Enemy2 Camaro");
		Assert.True(Get<IAGallardo>("Enemy2").isCrashed);
		Assert.Equal(0.75f, GameLogic.health);
		Do("wait 0.2");
		// Just after the crash the car is on layer 14 with its body hidden. Two seconds later it
		// is deactivated, no longer crashed, back on layer 0 and parked at (0, 0.5, 0).
		Assert.Equal(14, Obj("Enemy2").layer);
		Assert.False(Get<MeshRenderer>("Enemy2Body").enabled);
		Do("wait 2");
		Assert.False(Obj("Enemy2").activeSelf);
		Assert.False(Get<IAGallardo>("Enemy2").isCrashed);
		Assert.Equal(0, Obj("Enemy2").layer);
		Assert.Equal(new Vector3(0, 0.5f, 0), At("Enemy2"));
		Obj("Enemy2").SetActive(true);
		// Setting destroyMe deactivates the car on the next step and takes its motor sound off.
		// Reactivating the car gives it a motor sound again.
		Get<IAGallardo>("Enemy2").destroyMe = true;
		Do("wait 0.02");
		Assert.False(Obj("Enemy2").activeSelf);
		Assert.DoesNotContain(Engine.objects, g => g.name.StartsWith("MotorSound") && g.activeSelf && g.transform.parent == Obj("Enemy2").transform);
		Obj("Enemy2").SetActive(true);
		Do("wait 0.02");
		Assert.Contains(Engine.objects, g => g.name.StartsWith("MotorSound") && g.activeSelf && g.transform.parent == Obj("Enemy2").transform);
	}

	[Fact]
	public void AFenceTakesTheWheelUntilTheCarLeavesIt()
	{
		CarController car = Get<CarController>("Camaro");
		Do("enter Camaro Fence");
		// Entering the fence costs 0.1 health and takes control away, steering at full left lock
		// until the car leaves.
		Assert.False(car.isControllable);
		Assert.Equal(0.9f, GameLogic.health, 3);
		Do("wait 0.02");
		Assert.Equal(-30, Steer(), 1);
		Do("exit Camaro Fence");
		Assert.True(car.isControllable);
		Do("wait 0.02");
		Assert.Equal(0, Steer(), 1);
	}

	[Fact]
	public void AnAirFencePushesTheCarSidewaysWithoutDamage()
	{
		Do("enter Camaro AirFence");
		// Two stay steps give a sideways velocity of 1 while the heading stays within half a
		// degree of the road, with no damage or loss of control.
		Do("stay Camaro AirFence");
		Do("stay Camaro AirFence");
		Assert.Equal(1, Get<Rigidbody>("Camaro").velocity.x);
		Assert.InRange(Vector3.Angle(Obj("Camaro").transform.forward, Vector3.forward), 0, 0.5f);
		Assert.True(Get<CarController>("Camaro").isControllable);
		Assert.Equal(1, GameLogic.health);
	}

	[Fact]
	public void TheGarbageCollectorFollowsTheCarAndClearsWhatItMeets()
	{
		Do("wait 1");
		// After a second the collector trails the car by at most 2.5.
		Assert.InRange(At("Camaro").z - At("GarbageCollector").z, 0, 2.5f);
		// What the destroyer meets is deactivated without being counted as collected.
		Do("enter Coin Destroyer");
		Assert.False(Obj("Coin").activeSelf);
		Assert.Equal(0, GameLogic.actualsCoins);
	}

	[Fact]
	public void TheCameraSitsBehindTheCarAndEasesSideways()
	{
		Do("move Camaro 4 0.5 50");
		Do("wait 0.02");
		// One step after the car moves to x 4 at z 50, the camera is exactly 10 behind it but only
		// at x 0.4, a tenth of the way across.
		Assert.Equal(At("Camaro").z - 10, At("MainCamera").z, 3);
		Assert.Equal(0.4f, At("MainCamera").x, 3);
	}

	[Fact]
	public void SeenBillboardsTurnToTheCameraAndHiddenOnesDoNot()
	{
		Do("push Camaro 0 0 0");
		// The sign is the first active object with an underscore in its name, the naming that road
		// items use.
		Transform sign = Engine.objects.First(g => g.activeSelf && g.name.Contains("_")).transform;
		Do("wait 0.2");
		Assert.InRange(Vector3.Angle(sign.forward, At("MainCamera") - sign.position), 0, 0.5f);
		Quaternion turned = sign.rotation;
		// With its renderer off, the sign keeps its rotation after the car and camera move.
		sign.GetComponent<MeshRenderer>().enabled = false;
		Do("move Camaro 0 0.5 50");
		Do("wait 0.2");
		Assert.Equal(turned, sign.rotation);
	}

	[Fact]
	public void PickupsSpin()
	{
		float before = Obj("Coin").transform.rotation.eulerAngles.y;
		Do("wait 1");
		// Pickups turn 90 degrees of yaw per second.
		Assert.Equal(before + 90, Obj("Coin").transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void RoadPiecesAreLinedWithItemsOfThePools()
	{
		Transform[] items = Engine.objects.Where(g => g.activeSelf && g.name.Contains("_")).Select(g => g.transform).ToArray();
		Assert.Equal(12, items.Length);
		Assert.All(items, t => Assert.Equal(15, Math.Abs(t.position.x)));
		// Dividing z by 200/3 and rounding gives a slot. Each of the twelve items holds its own
		// side and slot, and the highest slot is 5, which is near z 333.
		Assert.Equal(12, items.Select(t => (t.position.x, Math.Round(t.position.z * 3 / 200))).Distinct().Count());
		Assert.Equal(5, items.Max(t => Math.Round(t.position.z * 3 / 200)));
	}

	[Fact]
	public void AnEmptyPoolLeavesItsPlacesEmpty()
	{
		RoadActivator road = Get<RoadActivator>("Road");
		int free = road.bushes1.Count(t => !t.gameObject.activeSelf);
		// Asking for two more than are free returns the free ones first, then null for each place
		// the pool cannot fill.
		Transform[] given = road.GetNBushes1(free + 2);
		Assert.All(given.Take(free), t => Assert.False(t.gameObject.activeSelf));
		Assert.Null(given[free]);
		Assert.Null(given[free + 1]);
		// With every pool item active, Populate finds none to place and the signs keep their
		// positions.
		foreach (Transform t in road.bushes1.Concat(road.bushes2).Concat(road.cactuses1).Concat(road.cactuses2).Concat(road.signes))
			t.gameObject.SetActive(true);
		Vector3[] places = road.signes.Select(t => t.position).ToArray();
		Get<BillboardCalculator>("Road2").Populate(road);
		Assert.Equal(places, road.signes.Select(t => t.position));
	}

	[Fact]
	public void TheOdometerShowsKilometresOrMiles()
	{
		Do("move Camaro 0 0.5 1234");
		Do("wait 0.1");
		Assert.Equal(new[] { "odo_w_2", "odo_1", "odo_0" }, Get<Odometer>("Odometer").number.Select(n => n.spriteName));
		Manager.Instance.unit = Manager.Unit.MI;
		Do("wait 0.02");
		Assert.Equal(new[] { "odo_w_7", "odo_0", "odo_0" }, Get<Odometer>("Odometer").number.Select(n => n.spriteName));
	}

	[Fact]
	public void EmptyFuelEndsTheRaceOnceAndSavesItsCoins()
	{
		Do("enter Camaro Coin");
		// Ten seconds burn 0.2 fuel and cover about 300. At 0.02 per second the remaining 0.8
		// lasts 40 seconds, so 41.2 more seconds runs it past empty.
		Do("wait 10");
		Assert.Equal(0.8f, GameLogic.fuel, 3);
		Assert.Equal(300, GameLogic.distance, 3f);
		Do("wait 41.2");
		Assert.True(GameLogic.isGameOver);
		int distance = GameLogic.distance;
		// Distance stops counting after game over, and the coin is saved to both Manager and
		// PlayerPrefs.
		Do("wait 1");
		Assert.Equal(distance, GameLogic.distance);
		Assert.Equal(1, Manager.Instance.savedCoins);
		Assert.Equal(1, PlayerPrefs.GetInt(Manager.KEY_SAVED_COINS));
		Assert.Equal("your car ran out of fuel!", Get<UILabel>("CauseOfDeath").text);
	}

	[Fact]
	public void TheHudShowsTheRaceState()
	{
		Do("enter Camaro Coin");
		Do("enter Camaro MissilePickup");
		Do("hit Enemy1 Camaro");
		string screen = Do("wait 1.1");
		// After 1.1 s fuel is at 0.98, one hit leaves 0.75 health, and a single missile lights
		// only the first LED.
		Assert.Contains("DistanceUnit=km_unit_hud FuelBar=0.98 HealthBar=0.75 Coins=1 Led1=on Led2=off", screen);
		Assert.Contains("Joystick", screen);
		Manager.Instance.control = Manager.Control.ACCELEROMETER;
		Manager.Instance.unit = Manager.Unit.MI;
		screen = Do("wait 0.1");
		Assert.DoesNotContain("Joystick", screen);
		Assert.Contains("DistanceUnit=mi_unit_hud", screen);
	}

	[Fact]
	public void PauseStopsTheRaceAndTheBackKeyResumesIt()
	{
		AudioSource engine = Get<AudioSource>("Camaro");
		// Pause stops the engine audio and freezes the car. Escape resumes both, and a second
		// escape pauses again.
		Assert.StartsWith("PanelPause:", Do("tap PauseButton"));
		Assert.False(engine.isPlaying);
		float z = At("Camaro").z;
		Do("wait 1");
		Assert.Equal(z, At("Camaro").z);
		Assert.StartsWith("PanelHud:", Do("key escape"));
		Assert.True(engine.isPlaying);
		Do("wait 0.1");
		Assert.True(At("Camaro").z > z);
		Assert.StartsWith("PanelPause:", Do("key escape"));
	}

	[Fact]
	public void LeavingTheAppPausesOnceKeepingTheFxVolume()
	{
		// Leaving again while paused keeps lastFxVol at 1 rather than the muted value, so resuming
		// restores fx to 1.
		Assert.StartsWith("PanelPause: ResumeButton MusicSlider=1 FxSlider=1", Do("leave"));
		Assert.Equal(0, Time.timeScale);
		Do("leave");
		Assert.Equal(1, GUIIngameLogic.lastFxVol);
		Assert.StartsWith("PanelHud:", Do("tap ResumeButton"));
		Assert.Equal(1, Manager.Instance.fxVolumen);
	}

	[Fact]
	public void TheGameOverScreenShowsTheRunTheBestMarkAndAnAd()
	{
		Do("enter Camaro Coin");
		Do("move Camaro 0 0.5 1234");
		Do("wait 0.1");
		CrashFourTimes();
		string screen = Do("wait 2");
		Assert.StartsWith("PanelGameOver:", screen);
		// On a first run the distance also becomes the best mark, so both rows show the same
		// digits.
		Assert.Contains("Dist1=odo_w_2 Dist2=odo_1 Dist3=odo_0 DistanceUnitGameOver=km BestDist1=odo_w_2 BestDist2=odo_1 BestDist3=odo_0 BestMarkUnits=km GameCoins=1 TotalCoins=1", screen);
		Assert.Equal(GameLogic.distance, PlayerPrefs.GetInt("bestMark"));
		Assert.Equal(1, Get<Ads>("Ads").interstitialRequests);
		Assert.False(Obj("GarbageCollector").activeSelf);
		Assert.Equal("explosion", Get<AudioSource>("Camaro").clip.name);
		Assert.StartsWith("PanelGameOver:", Do("key escape"));
	}

	[Fact]
	public void AnUnbeatenBestMarkStaysAndShowsInMiles()
	{
		// The stored best of 5000 beats this short run, so it is kept and shown in miles.
		PlayerPrefs.SetInt("bestMark", 5000);
		Manager.Instance.unit = Manager.Unit.MI;
		CrashFourTimes();
		Assert.Contains("BestDist1=odo_w_1 BestDist2=odo_3 BestDist3=odo_0 BestMarkUnits=mi", Do("wait 2"));
		Assert.Equal(5000, PlayerPrefs.GetInt("bestMark"));
	}

	[Fact]
	public void InRaceSettingsAreSavedAndShown()
	{
		// Escape in the race opens the pause panel with its settings. Each change is saved at once
		// and also applied to Manager.
		Assert.Contains("MusicSlider=1 FxSlider=1", Do("key escape"));
		Do("slide FxSlider 0.4");
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("fxVolumen"));
		Assert.Contains("ControlAccelerometer=RGBA(0.99, 0.66, 0, 1) ControlJoystick=RGBA(1, 1, 1, 1)", Do("tap ControlAccelerometer"));
		Assert.Equal(1, PlayerPrefs.GetInt("carControl"));
		Do("tap UnitMI");
		Assert.Equal(0, PlayerPrefs.GetInt("carUnit"));
		Assert.Equal(Manager.Unit.MI, Manager.Instance.unit);
		Do("key escape");
		Assert.Equal(0.4f, Manager.Instance.fxVolumen);
	}
}
