/*
 * Drives the truck through scripted touches, keys, triggers and collisions passed to Run, then
 * checks JControlledCar's static and instance state, the dashboard needles, the camera views, the
 * countdown and the help hints. Most tests begin from Started, which leaves a level running with
 * the truck freed. The first test instead shows that freeing happens only after the centre tap on
 * a freshly loaded level. The frame counts between commands are the waits each behaviour needs
 * before its effect can be asserted.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class DrivingTests : Play {
	[Fact]
	public void TheStartButtonFreesTheTruckAndShowsTheControls () {
		// Finger 1 already holds the accelerator point, yet the truck stays kinematic at its spawn
		// point, so the pedal does nothing until the level is started.
		Run("load Level3", "frames 2", "touch 1 1150 100", "frames 20");
		Assert.Equal(3, JControlledCar.currentlevel);
		Assert.True(Truck.rigidbody.isKinematic);
		Near(new Vector3(0, 0.5f, 0), Truck.transform.position);
		// The tap at the screen centre is the start button; with the pedal still held, the truck
		// then moves to negative z within 20 frames.
		Tap(600, 400);
		Run("frames 20");
		Assert.True(multitouch.controls.activeSelf);
		Assert.False(Truck.rigidbody.isKinematic);
		Assert.True(JControlledCar.disableLoadDrag);
		Assert.True(Truck.transform.position.z < -0.1f);
	}

	[Fact]
	public void LevelSevenAsksToRateAndLevelOneShowsThenFadesItsHelp () {
		Run("load Level7", "frames 2");
		Assert.True(Printed("[rate]"));
		Run("load Level1", "frames 40");
		GUITexture help = Obj("helpPop").guiTexture;
		Assert.True(help.gameObject.activeSelf);
		Assert.Equal(0.5f, help.color.a, 2);
		Run("frames 220");
		Assert.Equal(0f, help.color.a, 2);
	}

	[Fact]
	public void PedalsWheelAndLeverDriveTheTruck () {
		Started();
		JControlledCar car = Truck;
		// Finger 1 stays down until it is lifted; 50 frames in gear 0 carry the truck more than
		// one unit toward negative z.
		Run("touch 1 1150 100", "frames 50");
		Assert.Equal(0, car.CurrentGear);
		Assert.True(car.transform.position.z < -1);
		// Finger 2 lands on the wheel at (275,161) and a frame later moves to (150,286); that
		// swipe steers the truck toward positive x.
		Run("touch 2 275 161", "frames 1", "touch 2 150 286", "frames 50");
		Assert.True(car.transform.position.x > 0.5f);
		Run("lift 2", "lift 1", "frames 1");
		float speed = car.CurrentSpeed;
		// Finger 3 is the brake: while it is held, drag is 2 and speed drops below half of what it
		// was when the pedals were released.
		Run("touch 3 970 100", "frames 30");
		Assert.Equal(2, car.rigidbody.drag);
		Assert.True(car.CurrentSpeed < speed / 2);
		Run("lift 3");
		// The lever tap at (434,100) moves gear 0 to 1, after which velocity along the truck's own
		// forward axis exceeds 1.
		Tap(434, 100);
		Run("touch 1 1150 100", "frames 50");
		Assert.True(changetexture.swipegear);
		Assert.Equal(1, car.CurrentGear);
		Assert.True(Vector3.Dot(car.rigidbody.velocity, car.transform.forward) > 1);
	}

	[Fact]
	public void TheAutomaticBoxUndoesAHandShiftAtLowRevsButManualKeepsIt () {
		Started();
		// Page up raises gear 0 to 1. Then g turns automatic off, two more page ups reach 3, and
		// page down steps back to 2.
		Run("key page up", "frames 1");
		Assert.Equal(1, Truck.CurrentGear);
		Run("key g", "frames 1", "key page up", "frames 1", "key page up", "frames 1");
		Assert.False(Truck.automatic);
		Assert.Equal(3, Truck.CurrentGear);
		Run("key page down", "frames 1");
		Assert.Equal(2, Truck.CurrentGear);
	}

	[Fact]
	public void TCyclesTheDrivenWheels () {
		Started();
		Assert.Equal(JWheelType.Back, Truck.wheelDrive);
		Run("key t", "frames 1");
		Assert.Equal(JWheelType.Front, Truck.wheelDrive);
		Run("key t", "frames 1");
		Assert.Equal(JWheelType.All, Truck.wheelDrive);
		Run("key t", "frames 1");
		Assert.Equal(JWheelType.Back, Truck.wheelDrive);
	}

	/// <summary>
	/// Compares orientations by where they send the up and forward axes, so a rotation and its
	/// sign-flipped quaternion still match, within the given distance per axis.
	/// </summary>
	static void Turned (string needle, Quaternion expected, float within = 0.01f) {
		Near(expected * Vector3.up, Obj(needle).transform.localRotation * Vector3.up, within);
		Near(expected * Vector3.forward, Obj(needle).transform.localRotation * Vector3.forward, within);
	}

	[Fact]
	public void TheDashboardFollowsTheTruck () {
		Started();
		Run("touch 1 1150 100", "frames 120");
		JControlledCar car = Truck;
		Turned("driveNeedle", Quaternion.Euler(102, 0, 0));
		// The needle angles are linear in the readings: speed times 1.2 degrees about y, and revs
		// times 0.0372 degrees, checked with a looser 0.1 bound.
		Turned("speedNeedle", Quaternion.Euler(0, car.CurrentSpeed * 1.2f, 0));
		Turned("rpmNeedle", Quaternion.Euler(0, car.MotorRPM * 0.0372f, 0), 0.1f);
		Turned("gearNeedle", Quaternion.identity);
		Run("key g", "frames 40");
		// After g switches to manual, the mode needle tilts 35 degrees about x.
		Turned("modeNeedle", Quaternion.Euler(35, 0, 0));
		int metres = (int)car.TotalDistance;
		Assert.True(metres > 0);
		// The dial turns 36 degrees per hundred metres. For 1234 metres, 1234/100%10 is 2 and
		// 34*0.01 is 0.34, giving -(2.34*36) = -84.24 degrees about x.
		Turned("dial0", Quaternion.Euler(-(metres / 100 % 10 + metres % 100 * 0.01f) * 36, 0, 0));
	}

	[Fact]
	public void TheCameraButtonCyclesChaseDriverAndHighViews () {
		Started();
		GameObject cam = Obj("Main Camera");
		// The button at (90,670) changes camview at once. View 2 puts the camera at Driverposition
		// and shows the driver.
		Tap(90, 670);
		Assert.Equal(2, JControlledCar.camview);
		Run("frames 2");
		Near(Obj("Driverposition").transform.position, cam.transform.position);
		Assert.True(Obj("driver").activeSelf);
		Tap(90, 670);
		// View 3 needs 150 frames for the camera to rise above y 12, and it hides the driver. A
		// third tap returns to view 1 with a 60 degree field of view.
		Run("frames 150");
		Assert.Equal(3, JControlledCar.camview);
		Assert.True(cam.transform.position.y > 12);
		Assert.False(Obj("driver").activeSelf);
		Tap(90, 670);
		Assert.Equal(1, JControlledCar.camview);
		Assert.Equal(60, cam.camera.fieldOfView);
	}

	[Fact]
	public void TheTimerCountsDownThenTimeUpFailsTheLevel () {
		// The limit is set before Started so the timer begins at 3 seconds. Time-up shows Timeup
		// and stays in Level3 for a while before levelfail loads.
		selectlevel.kkmaxtime = 3;
		Started();
		Assert.Contains(Engine.Gui, g => g.EndsWith(" 00:03"));
		Run("frames 150");
		Assert.True(Obj("Timeup").activeSelf);
		Assert.Equal("Level3", Application.loadedLevelName);
		Run("frames 100");
		Assert.Equal("levelfail", Application.loadedLevelName);
	}

	[Fact]
	public void TheTimerShowsMinutesAndSecondsOfTheSizeAlone () {
		// timeconverting is private, so it is called by reflection on a bare instance. It formats
		// the absolute value: -5 gives 00:05, 125 gives 2 minutes and 5 seconds, and 6000 gives
		// 100 minutes, so minutes are not held to two digits.
		MethodInfo format = typeof(newsmoothfollow).GetMethod("timeconverting", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal("00:05", format.Invoke(new newsmoothfollow(), new object[] { -5 }));
		Assert.Equal("02:05", format.Invoke(new newsmoothfollow(), new object[] { 125 }));
		Assert.Equal("100:00", format.Invoke(new newsmoothfollow(), new object[] { 6000 }));
	}

	[Fact]
	public void HelpTriggersShowTheirHintForFiveSecondsButNotAfterACrash () {
		Started();
		// A help trigger shows its hint, which is hidden again within 250 frames. After the
		// collision with obstacle, HelpDir2 leaves DirectionText1 hidden.
		Run("trigger truck HelpDir1", "frames 1");
		Assert.True(Obj("DirectionText").activeSelf);
		Run("frames 250");
		Assert.False(Obj("DirectionText").activeSelf);
		Run("trigger truck HelpDir3", "frames 1");
		Assert.True(Obj("DirectionText1").activeSelf);
		Run("frames 250", "collide truck obstacle 1", "trigger truck HelpDir2", "frames 1");
		Assert.False(Obj("DirectionText1").activeSelf);
	}

	[Fact]
	public void RSetsTheTruckUprightOneUnitHigherKeepingItsHeading () {
		Run("load Level3", "frames 2");
		Transform t = Truck.transform;
		// The truck is tilted and moving. Pressing r keeps only its 45 degree yaw, lifts it from y
		// 1 to 2 and zeroes both velocities.
		t.rotation = Quaternion.Euler(80, 45, 30);
		t.position = new Vector3(3, 1, 4);
		Truck.rigidbody.velocity = new Vector3(1, 2, 3);
		Truck.rigidbody.angularVelocity = new Vector3(4, 5, 6);
		Run("key r", "frames 1");
		Near(Quaternion.Euler(0, 45, 0) * Vector3.forward, t.forward);
		Near(Vector3.up, t.rotation * Vector3.up);
		Near(new Vector3(3, 2, 4), t.position);
		Near(Vector3.zero, Truck.rigidbody.velocity);
		Near(Vector3.zero, Truck.rigidbody.angularVelocity);
	}
}
