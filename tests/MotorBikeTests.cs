/*
 * Tests MotorBike_Engine through BikeScene. Each test builds a fresh scene, feeds it input lines
 * one frame at a time with Run, and asserts on the bike's wheels, transforms, brake light, cameras
 * and audio. Drawn captures the stub GUI's console lines for one frame, so that labels and buttons
 * can be checked. BikeScene keeps v, rpm and y from line to line, so a line without them reuses
 * the last values, while keys and touches last only for their own line. Every rate in the expected
 * numbers is per 0.02 s frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state (input, time, platform, screen) is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MotorBikeTests
{
	/// <summary>
	/// Screen points on the 960 by 640 screen that BikeScene sets, written as "touch=X,Y," so that
	/// appending a TouchPhase name such as "Stationary" completes the word.
	/// </summary>
	const string Accelerate = "touch=880,100,";
	const string BrakeZone = "touch=880,200,";
	const string RearZone = "touch=700,100,";
	const string StuntZone = "touch=100,200,";
	const string LeftZone = "touch=100,100,";
	const string RightZone = "touch=250,100,";

	static BikeScene Run (BikeScene scene, string line, int frames = 1)
	{
		for (int i = 0; i < frames; i++)
			scene.Frame(line);
		return scene;
	}

	/// <summary>
	/// Redirects Console.Out for the duration of one frame and restores it afterwards, so the
	/// returned text holds only what the stub GUI drew in that frame.
	/// </summary>
	static string Drawn (BikeScene scene, string line)
	{
		TextWriter console = Console.Out;
		StringWriter screen = new StringWriter();
		Console.SetOut(screen);
		scene.Frame(line);
		Console.SetOut(console);
		return screen.ToString();
	}

	static float Tilt (BikeScene scene) { return scene.Bike.transform.localEulerAngles.z; }
	static float Lean (BikeScene scene) { return scene.Bike.transform.localEulerAngles.x; }
	/// <summary>
	/// Index 8 is the material that BikeScene starts with RedLightOFF.
	/// </summary>
	static bool BrakeLight (BikeScene scene) { return scene.Bike.Body.renderer.sharedMaterials[8].color.Equals(scene.Bike.RedLightON); }

	[Fact]
	public void StartLowersCentreOfMassAndReleasesBrakes ()
	{
		MotorBike_Engine bike = new BikeScene(false).Bike;
		// The BikeScene constructor has already called Start.
		Assert.Equal(-1.5f, bike.rigidbody.centerOfMass.y);
		Assert.Equal(0, bike.FrontWheel.brakeTorque);
		Assert.Equal(0, bike.BackWheel.brakeTorque);
	}

	[Fact]
	public void SpeedIsScaledFlooredVelocityAndDrawn ()
	{
		BikeScene scene = new BikeScene(false);
		string drawn = Drawn(scene, "v=10.3");
		Assert.Equal(32, scene.Bike.Speed);
		Assert.Equal(10.3f / 250, scene.Bike.rigidbody.drag, 5);
		// The rectangle prints as bare numbers because of the stub Rect's ToString.
		Assert.Contains("Label (10, 10, 100, 100) 32", drawn);
		Assert.Contains("Label (10, 610, 960, 30) STEER: AWSD", drawn);
	}

	[Fact]
	public void KeyboardDriveDividesByLastFramesSpeed ()
	{
		BikeScene scene = Run(new BikeScene(false), "w");
		Assert.Equal(310f / 16, scene.Bike.FrontWheel.motorTorque);
		Run(scene, "s v=14.1 rpm=10");
		// No v= or rpm= here, so this frame still runs at v=14.1 and rpm=10 from the line before.
		Run(scene, "s");
		Assert.Equal(-310f / 11, scene.Bike.FrontWheel.motorTorque);
	}

	[Fact]
	public void KeyboardSteerTurnsWheelHandlebarAndFrontPart ()
	{
		BikeScene scene = Run(new BikeScene(false), "d v=10");
		Assert.Equal(20, scene.Bike.FrontWheel.steerAngle, 4);
		Assert.Equal(20, scene.Bike.WheelSteer.transform.localEulerAngles.z, 4);
		Assert.Equal(10, scene.Bike.FrontPart.transform.localEulerAngles.z, 4);
	}

	[Fact]
	public void SpeedLimitBrakesBackWheelUntilBelowIt ()
	{
		BikeScene scene = Run(new BikeScene(false), "w v=20");
		Assert.Equal(60, scene.Bike.Speed);
		Assert.Equal(35, scene.Bike.BackWheel.brakeTorque);
		// Lowering v to 19 on the next frame releases the back-wheel brake to 0.
		Assert.Equal(0, Run(scene, "v=19").Bike.BackWheel.brakeTorque);
	}

	[Fact]
	public void ReverseLimitCutsDriveAboveItAndAddsTorqueBelowIt ()
	{
		BikeScene fast = Run(new BikeScene(false), "s v=5 rpm=-100");
		Assert.Equal(0, fast.Bike.FrontWheel.motorTorque);
		Assert.Equal(15, fast.Bike.FrontWheel.brakeTorque);
		Assert.Equal(8, fast.Bike.Speed);
		// A fresh scene at v=1 gets reverse drive rather than the cut that v=5 gets.
		Assert.Equal(-410f / 16, Run(new BikeScene(false), "s v=1 rpm=-100").Bike.FrontWheel.motorTorque);
	}

	[Fact]
	public void BrakeLightsAndReleases ()
	{
		BikeScene scene = Run(new BikeScene(false), "s");
		Assert.True(BrakeLight(scene));
		Assert.Equal(20, scene.Bike.FrontWheel.brakeTorque);
		Run(scene, "");
		Assert.False(BrakeLight(scene));
		Assert.Equal(12, scene.Bike.FrontWheel.brakeTorque);
	}

	[Fact]
	public void BrakeRules ()
	{
		// w pressed as s is released leaves 2; with q held, s does not brake.
		Assert.Equal(2, Run(Run(new BikeScene(false), "s"), "w").Bike.FrontWheel.brakeTorque);
		BikeScene stunt = Run(new BikeScene(false), "q s");
		Assert.False(BrakeLight(stunt));
		Assert.Equal(0, stunt.Bike.FrontWheel.brakeTorque);

		// Above 40 with the wheel turning forward the brake holds 20; the nose dips from the 11th
		// frame and eases back.
		BikeScene dip = Run(new BikeScene(false), "s v=13 rpm=100", 10);
		Assert.Equal(0, Tilt(dip));
		Assert.Equal(20, dip.Bike.FrontWheel.brakeTorque);
		Run(dip, "s v=13 rpm=100", 5);
		float dipped = Tilt(dip);
		Assert.True(dipped < -1);
		// One frame without s moves the tilt back up by 15 × 0.02 = 0.3.
		Assert.Equal(dipped + 15 * 0.02f, Tilt(Run(dip, "v=13 rpm=100")), 4);
	}

	[Fact]
	public void WheelieLiftsAFrameToThirtyAndComesBack ()
	{
		// Three frames of q give a tilt of 3, so the lift is 1 degree per frame. The next 40
		// frames stop it at 30, and each released frame lowers it by 1.
		BikeScene scene = Run(new BikeScene(false), "q", 3);
		Assert.Equal(3, Tilt(scene));
		Assert.Equal(30, Tilt(Run(scene, "q", 40)));
		Assert.Equal(29, Tilt(Run(scene, "")));
		Assert.Equal(0, Tilt(Run(scene, "", 40)));
		// With s already held, adding q gives no lift.
		Assert.Equal(0, Tilt(Run(Run(new BikeScene(false), "s"), "s q")));
	}

	[Fact]
	public void HeadlightTogglesOnPress ()
	{
		BikeScene scene = Run(new BikeScene(false), "l");
		// l is still held from the frame before, so GetKeyDown is false and the light stays on.
		// Releasing the key for one frame lets the next l toggle it off.
		Assert.True(Run(scene, "l").Bike.FrontLight.enabled);
		Assert.False(Run(Run(scene, ""), "l").Bike.FrontLight.enabled);
	}

	[Fact]
	public void DesktopLeanBuildsWhileRevsRiseAndReturns ()
	{
		BikeScene scene = Run(new BikeScene(false), "d v=10 rpm=202", 2);
		Assert.Equal(2.32f, scene.Bike.AngleToPosition, 4);
		// The lean is -1.4 times AngleToPosition.
		Assert.Equal(-1.4f * 2.32f, Lean(scene), 4);
		Run(scene, "v=10 rpm=202");
		// The third frame has no d, and AngleToPosition falls by 0.4678901 × 0.02 × 32.
		Assert.Equal(2.32f - 0.4678901f * 0.02f * 32, scene.Bike.AngleToPosition, 4);
	}

	[Fact]
	public void DesktopLeanRules ()
	{
		// Held within 25; no lean with revs not rising, or below speed 30.
		Assert.InRange(Run(new BikeScene(false), "d v=10 rpm=202", 30).Bike.AngleToPosition, 24, 25);
		Assert.Equal(0, Lean(Run(new BikeScene(false), "d v=10 rpm=200", 3)));
		Assert.Equal(0, Lean(Run(new BikeScene(false), "d v=9 rpm=202", 3)));
	}

	[Fact]
	public void WheelMeshesSpinSteerAndSitOnTheGround ()
	{
		BikeScene scene = Run(new BikeScene(false), "d rpm=100", 2);
		// At rpm 100 the wheel turns 100 × 6 = 600 degrees a second (360 / 60 per rpm), which is
		// 12 degrees in a 0.02 s frame.
		AssertRotation(Quaternion.Euler(100 * 6 * 0.02f, 27, 0), scene.Bike.FrontWheelMesh.transform.rotation);
		// The back mesh is placed after the spin is added, one step ahead of the front.
		AssertRotation(Quaternion.Euler(2 * 100 * 6 * 0.02f, 0, 0), scene.Bike.BackWheelMesh.transform.rotation);
		// 0.35 is the wheel radius that BikeScene.Wheel sets, above the stub Raycast's ground at y
		// = 0.
		Assert.Equal(0.35f, scene.Bike.FrontWheelMesh.transform.position.y, 4);
		Assert.Equal(0.35f, scene.Bike.BackWheelMesh.transform.position.y, 4);
		Run(scene, "y=1");
		// 0.8 is the new centre height of 1 less the 0.2 suspension distance that BikeScene.Wheel
		// sets.
		Assert.Equal(0.8f, scene.Bike.FrontWheelMesh.transform.position.y, 4);
		Assert.Equal(0.8f, scene.Bike.BackWheelMesh.transform.position.y, 4);
	}

	static void AssertRotation (Quaternion expected, Quaternion actual)
	{
		Assert.Equal(expected.x, actual.x, 4);
		Assert.Equal(expected.y, actual.y, 4);
		Assert.Equal(expected.z, actual.z, 4);
		Assert.Equal(expected.w, actual.w, 4);
	}

	[Fact]
	public void EngineSoundFollowsRevs ()
	{
		BikeScene scene = Run(new BikeScene(false), "");
		// The stub AudioSource clamps volume to 0..1 and pitch to -3..3, so these are the values
		// after clamping.
		Assert.Equal(1, scene.Bike.audio.volume);
		Assert.Equal(2, scene.Bike.audio.pitch);
		Run(scene, "rpm=20");
		Assert.Equal(1, scene.Bike.audio.volume);
		Assert.Equal(1.7f, scene.Bike.audio.pitch, 3);
		Run(scene, "rpm=6000");
		Assert.Equal(0.5f, scene.Bike.audio.volume, 4);
		Assert.Equal(2.5f, scene.Bike.audio.pitch, 4);
	}

	[Fact]
	public void CameraKeysSwitchCameras ()
	{
		BikeScene scene = Run(new BikeScene(false), "2");
		Assert.True(scene.Bike.MobileCamera.active);
		Assert.False(scene.Bike.StandaloneCamera.active);
		Run(scene, "1");
		Assert.False(scene.Bike.MobileCamera.active);
		Assert.True(scene.Bike.StandaloneCamera.active);
	}

	[Fact]
	public void PhoneForcesMobileCameraAndDrawsTouchButtons ()
	{
		// Even after the 1 key, the phone platform keeps the mobile camera on and the terrain off.
		BikeScene scene = Run(new BikeScene(true), "1");
		string drawn = Drawn(scene, "");
		Assert.False(scene.Bike.MapTerrain.active);
		Assert.True(scene.Bike.MobileCamera.active);
		Assert.False(scene.Bike.StandaloneCamera.active);
		Assert.Equal(5, drawn.Split("RepeatButton").Length - 1);
		Assert.Contains("Button (650, 510, 85, 100) ButtonRearUp", drawn);
		// Each Began touch in the rear zone swaps the rear button's texture: Down after the first
		// touch, Up after the second.
		Assert.Contains("ButtonRearDown", Drawn(scene, RearZone + "Began"));
		Assert.Contains("ButtonRearUp", Drawn(scene, RearZone + "Began"));
	}

	[Fact]
	public void TouchDrivesForwardAndAfterRearBackwards ()
	{
		BikeScene scene = Run(new BikeScene(true), Accelerate + "Stationary");
		Assert.Equal(310f / 16, scene.Bike.FrontWheel.motorTorque);
		Run(scene, RearZone + "Began");
		// After one rear touch, the same accelerate touch gives the negative of the forward
		// torque.
		Assert.Equal(-310f / 16, Run(scene, Accelerate + "Stationary").Bike.FrontWheel.motorTorque);
	}

	[Fact]
	public void TouchDriveHasKeyboardCapsAndReverseBrake ()
	{
		Assert.Equal(0, Run(new BikeScene(true), "v=20 " + Accelerate + "Stationary").Bike.FrontWheel.motorTorque);
		BikeScene fast = Run(Run(new BikeScene(true), RearZone + "Began"), "v=5 rpm=-100 " + Accelerate + "Stationary");
		Assert.Equal(0, fast.Bike.FrontWheel.motorTorque);
		Assert.Equal(25, fast.Bike.FrontWheel.brakeTorque);
		Assert.Equal(9, fast.Bike.Speed);
		BikeScene slow = Run(Run(new BikeScene(true), RearZone + "Began"), "v=1 rpm=-100 " + Accelerate + "Stationary");
		Assert.Equal(-410f / 16, slow.Bike.FrontWheel.motorTorque);
		Assert.Equal(0, slow.Bike.FrontWheel.brakeTorque);
	}

	[Fact]
	public void TouchBrakeLightsAndReleases ()
	{
		BikeScene scene = Run(new BikeScene(true), BrakeZone + "Stationary");
		Assert.True(BrakeLight(scene));
		Assert.Equal(22, scene.Bike.FrontWheel.brakeTorque);
		Run(scene, BrakeZone + "Ended");
		Assert.False(BrakeLight(scene));
		Assert.Equal(10, scene.Bike.FrontWheel.brakeTorque);
	}

	[Fact]
	public void TouchStuntLiftsAndLetsDown ()
	{
		// Four Stationary frames leave a tilt of 3, one less than the frame count. After Ended,
		// the first empty frame still reads 3 and the next one reads 2.
		BikeScene scene = Run(new BikeScene(true), StuntZone + "Stationary", 4);
		Assert.Equal(3, Tilt(scene));
		Run(scene, StuntZone + "Ended");
		Assert.Equal(3, Tilt(Run(scene, "")));
		Assert.Equal(2, Tilt(Run(scene, "")));
	}

	[Fact]
	public void TouchSteerRampsToSteerAngleAndResets ()
	{
		BikeScene scene = Run(new BikeScene(true), LeftZone + "Stationary", 2);
		// Each Stationary frame in the left zone adds -0.834534 to the steer angle, and an Ended
		// touch resets it to 0.
		Assert.Equal(-2 * 0.834534f, scene.Bike.FrontWheel.steerAngle, 4);
		Run(scene, LeftZone + "Ended");
		Assert.Equal(0, scene.Bike.FrontWheel.steerAngle);
		Assert.Equal(-0.834534f, Run(scene, LeftZone + "Stationary").Bike.FrontWheel.steerAngle);
		Run(scene, LeftZone + "Ended");
		Run(scene, "v=10 " + RightZone + "Stationary", 40);
		// Forty frames at v=10 stop the steer at 24 steps of 0.834534.
		Assert.Equal(24 * 0.834534f, scene.Bike.FrontWheel.steerAngle, 3);
	}

	[Fact]
	public void TouchLeanUsesTouchRatesAndClamps ()
	{
		// The steer is ramped past 2 with revs not rising, then a rising frame adds one touch step.
		BikeScene scene = Run(new BikeScene(true), "v=10 rpm=200 " + RightZone + "Stationary", 3);
		Assert.Equal(0, Lean(scene));
		Run(scene, "rpm=202 " + RightZone + "Stationary");
		// The touch rate is 1.56789 per second, so one frame adds 1.56789 × 0.02 × (72 − 32).
		Assert.Equal(1.56789f * 0.02f * (72 - 32), scene.Bike.AngleToPosition, 4);
		Assert.Equal(-1.4f * scene.Bike.AngleToPosition, Lean(scene), 4);
		Assert.Equal(24.8f, Run(scene, RightZone + "Stationary", 25).Bike.AngleToPosition);
	}
}
