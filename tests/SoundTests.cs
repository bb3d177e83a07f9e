/*
 * Checks the race audio after tapping into the first level. Pickup clips share the SoundManager's
 * AudioSource components, while crash, motor and explosion sounds come from pooled objects placed
 * at or on cars. Volumes follow the slider of their category. When no source is free the sound is
 * dropped and an error is logged, which two tests find in Engine.errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : Play
{
	public SoundTests() { Race(); }

	[Fact]
	public void PickupsPlayTheirClipsOnAFreeSourceAndAreDroppedWhenAllAreBusy()
	{
		AudioSource[] sources = Obj("SoundManager").GetComponents<AudioSource>();
		Do("enter Camaro Coin");
		Do("enter Camaro Fuel");
		// Coin and fuel fill both sources, so nitro finds none free. After 1.1 s the first source
		// is free again and takes the missile clip.
		Assert.Equal(new[] { "coin", "fuel" }, sources.Select(s => s.clip.name));
		Assert.All(sources, s => Assert.True(s.isPlaying));
		Do("enter Camaro NitroPickup");
		Assert.Contains(Engine.errors, e => e.StartsWith("ATENCION: Todos los AudiosSources"));
		Do("wait 1.1");
		Do("enter Camaro MissilePickup");
		Assert.Equal("missile", sources[0].clip.name);
	}

	[Fact]
	public void ACrashSoundsAtTheCarWithTheNextClipAndFreesItsSourceAfterwards()
	{
		// Two quick crashes use two crash sound objects, each placed at the struck car with a
		// different clip. A third crash before they finish is not played and is logged.
		Do("hit Enemy1 Camaro");
		Do("hit Enemy2 Camaro");
		AudioSource first = Get<AudioSource>("CrashSound1"), second = Get<AudioSource>("CrashSound2");
		Assert.True(first.isPlaying && second.isPlaying);
		Assert.Equal(At("Enemy1"), At("CrashSound1"));
		Assert.NotEqual(first.clip.name, second.clip.name);
		Do("hit Enemy1 Camaro");
		Assert.Contains(Engine.errors, e => e.Contains("sonido(Crash) no se ha reproducido"));
		Do("wait 1.4");
		// After 1.4 s the first crash sound has ended and its object is deactivated.
		Assert.False(Obj("CrashSound1").activeSelf);
	}

	[Fact]
	public void EachTrafficCarCarriesALoopingEngineUntilItCrashes()
	{
		AudioSource motor = Get<AudioSource>("MotorSound1");
		Assert.True(motor.isPlaying && motor.loop);
		Assert.Equal("ia motor", motor.clip.name);
		Transform car = motor.transform.parent;
		Assert.Equal("Enemy", car.gameObject.tag);
		// Crashing the car that carries the loop deactivates and stops its motor sound.
		Do("hit " + car.gameObject.name + " Camaro");
		Assert.False(motor.gameObject.activeSelf);
		Assert.False(motor.isPlaying);
	}

	[Fact]
	public void AMissileExplosionSoundsAtItsTargetUntilItEnds()
	{
		// The explosion sound is parented to its target, so it follows the target.
		MissileExplosionSound.Play(Obj("Enemy2").transform);
		AudioSource explosion = Get<AudioSource>("SoundExplosion1");
		Assert.Same(Obj("Enemy2").transform, explosion.transform.parent);
		Assert.True(explosion.isPlaying);
		Assert.StartsWith("explosion", explosion.clip.name);
		Do("wait 1.4");
		Assert.False(explosion.gameObject.activeSelf);
	}

	[Fact]
	public void AFiredMissileSoundsAtARandomPitch()
	{
		Do("enter Camaro MissilePickup");
		Do("enter Enemy1 Aimer");
		Do("wait 0.1");
		Do("tap FireButton");
		float pitch = Get<AudioSource>("Missile(Clone)").pitch;
		// Pitch falls between 0.5 and 1.5, and the test expects it not to be exactly 1.
		Assert.InRange(pitch, 0.5f, 1.5f);
		Assert.NotEqual(1, pitch);
	}

	[Fact]
	public void ATrafficCarPlaysACrashClipOnlyWhenItHitsACar()
	{
		AudioSource one = Get<AudioSource>("Enemy1"), two = Get<AudioSource>("Enemy2");
		// Hitting a pickup plays nothing. Hitting another car plays a crash clip on both cars,
		// with different clips and no damage to the player.
		Do("hit Enemy1 Fuel");
		Assert.False(one.isPlaying);
		Do("hit Enemy1 Enemy2");
		Assert.True(one.isPlaying && two.isPlaying);
		Assert.StartsWith("crash", one.clip.name);
		Assert.NotEqual(one.clip.name, two.clip.name);
		Assert.Equal(1, GameLogic.health);
	}

	[Fact]
	public void TheEnginePitchFollowsTheSpeed()
	{
		Do("push Camaro 0 0 20");
		Do("wait 0.1");
		// At a forward speed of 20 the engine pitch is 0.5.
		Assert.Equal(0.5f, Get<AudioSource>("Camaro").pitch, 3);
	}

	[Fact]
	public void VolumesFollowTheSliderOfTheirCategory()
	{
		Do("enter Camaro MissilePickup");
		Do("enter Enemy1 Aimer");
		Do("wait 0.1");
		Do("tap FireButton");
		Do("tap PauseButton");
		// The music slider sets only the music. The fx slider sets every effect source, including
		// pooled sounds and the fired missile.
		Do("slide MusicSlider 0.2");
		Do("slide FxSlider 0.6");
		Assert.Equal(0.2f, Get<AudioSource>("Music").volume);
		foreach (string fx in new[] { "StartSound", "SoundManager", "CrashSound1", "MotorSound2", "SoundExplosion1", "Enemy2", "Missile(Clone)" })
			Assert.Equal(0.6f, Get<AudioSource>(fx).volume);
	}

	[Fact]
	public void FxAreMutedWhilePaused()
	{
		Do("tap PauseButton");
		// Pausing silences the engine without changing the stored fx volume, and resuming brings
		// it back.
		Assert.Equal(0, Get<AudioSource>("Camaro").volume);
		Assert.Equal(1, Manager.Instance.fxVolumen);
		Do("tap ResumeButton");
		Assert.Equal(1, Get<AudioSource>("Camaro").volume);
	}

	[Fact]
	public void TheStartSoundWaitsItsDelay()
	{
		AudioSource start = Get<AudioSource>("StartSound");
		// The start sound begins between 0.9 and 1.1 seconds.
		Do("wait 0.9");
		Assert.False(start.isPlaying);
		Do("wait 0.2");
		Assert.True(start.isPlaying);
	}
}
