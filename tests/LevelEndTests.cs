/*
 * Covers how a level ends: cargo dragged by a finger, cargo loaded onto the truck, reaching the
 * destination, crashes and the dead point. Each test reads the static flags on JControlledCar,
 * Drag2 and selectlevel and then the scene that loads afterwards. The frame waits mark how long
 * each ending screen lasts before the next scene comes up.
 */
using UnityEngine;
using Xunit;

public class LevelEndTests : Play {
	[Fact]
	public void DraggedCargoFollowsTheFingerAndBlastsOnTheGround () {
		// Touch 0 begins on cargo1, which names the object under the finger. Moving the finger to
		// (320,340) puts the cargo at (4,3,1) with gravity off until the finger lifts.
		Run("load Level3", "frames 2", "touch 0 300 300 cargo1", "frames 1", "touch 0 320 340", "frames 1");
		GameObject cargo = Obj("cargo1");
		Near(new Vector3(4, 3, 1), cargo.transform.position);
		Assert.False(cargo.rigidbody.useGravity);
		Run("lift 0", "frames 1");
		Assert.True(cargo.rigidbody.useGravity);
		// When the cargo hits the ground, blast1 is placed on it, the cargo is hidden and
		// truckblast is set for one frame. On the next frame the blast sound plays and levelfail
		// loads.
		Run("collide cargo1 ground 2");
		Assert.True(Obj("blast1").activeSelf);
		Near(cargo.transform.position, Obj("blast1").transform.position);
		Assert.False(cargo.renderer.enabled);
		Assert.True(Drag2.truckblast);
		Run("frames 1");
		Assert.True(Printed("[audio] blastsound plays blast"));
		Assert.False(Drag2.truckblast);
		Assert.Equal("levelfail", Application.loadedLevelName);
	}

	[Fact]
	public void CargoStaysPutAfterStartAndWhilePausedAndCountsOnceOnTheTruck () {
		// Repeated collisions of cargo1 with the truck count once, so two cargoes give 2. After
		// the start tap, dragging no longer moves cargo2, and reloading the level resets the count
		// to 0.
		Run("load Level3", "frames 2", "collide cargo1 truck 1", "collide cargo1 truck 1", "collide cargo2 truck 1");
		Assert.Equal(2, selectlevel.goodscount);
		Tap(600, 400);
		Run("touch 0 300 300 cargo2", "frames 1", "touch 0 400 400", "frames 1");
		Near(new Vector3(4, 1, -2), Obj("cargo2").transform.position);
		Run("lift 0");
		Assert.True(Obj("cargo2").rigidbody.useGravity);
		Near(new Vector3(4, 1, -2), Obj("cargo2").transform.position);
		Run("load Level3", "frames 2");
		Assert.Equal(0, selectlevel.goodscount);
		// The pause button also blocks dragging, so cargo2 stays where it lies.
		Tap(1200, 650);
		Run("touch 0 300 300 cargo2", "frames 1", "touch 0 400 400", "frames 1");
		Assert.True(JControlledCar.ispaused);
		Near(new Vector3(4, 1, -2), Obj("cargo2").transform.position);
	}

	[Fact]
	public void ReachingTheDestinationWithCargoCompletesTheLevel () {
		Started();
		// With cargo on board, reaching the destination sets levelcompletes and widens the view to
		// 100 degrees. levelcomplete loads 140 to 160 frames later and clears the flag.
		Run("collide cargo1 truck 1", "collide truck Destination 3", "frames 1");
		Assert.True(JControlledCar.levelcompletes);
		Assert.Equal(100, Obj("Main Camera").camera.fieldOfView);
		Run("frames 140");
		Assert.Equal("Level3", Application.loadedLevelName);
		Run("frames 20");
		Assert.Equal("levelcomplete", Application.loadedLevelName);
		Assert.False(JControlledCar.levelcompletes);
	}

	[Theory]
	[InlineData(10, 1, "Gamewin")]
	[InlineData(4, 0, "levelfail")]
	public void TheDestinationLeadsOnByLevelAndCargo (int level, int cargo, string scene) {
		// Level 10 with cargo leads to Gamewin; level 4 without cargo ends in levelfail.
		Started(level);
		if (cargo > 0) Run("collide cargo1 truck 1");
		Run("collide truck Destination 3", "frames 160");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void AHitSpoilsTheDestination () {
		Started();
		// A hit before arrival keeps the level from completing, even with cargo on board.
		Run("collide cargo1 truck 1", "collide truck obstacle 2", "collide truck Destination 3", "frames 1");
		Assert.False(JControlledCar.levelcompletes);
	}

	[Fact]
	public void ACrashShowsThePoliceThenFailsTheLevel () {
		Started();
		// A crash at speed 5 hides the controls and starts fading blackScreen. After 155 frames
		// the police appear and the camera switches from newsmoothfollow to wpobstacle near
		// policecam. levelfail loads later and clears carhit.
		Run("collide truck obstacle 5", "frames 1");
		Assert.True(JControlledCar.carhit);
		Assert.True(Printed("[audio] breaksound plays crash"));
		Assert.True(Obj("crashimage").activeSelf);
		Assert.False(multitouch.controls.activeSelf);
		Run("frames 100");
		Assert.InRange(Obj("blackScreen").guiTexture.color.a, 0.01f, 0.99f);
		Assert.False(Obj("Police").activeSelf);
		Run("frames 55");
		GameObject cam = Obj("Main Camera");
		Assert.True(Obj("Police").activeSelf);
		Assert.True(cam.GetComponent<wpobstacle>().enabled);
		Assert.False(cam.GetComponent<newsmoothfollow>().enabled);
		Assert.True((cam.transform.position - Obj("policecam").transform.position).magnitude < 1);
		Run("frames 200");
		Assert.Equal("levelfail", Application.loadedLevelName);
		Assert.False(JControlledCar.carhit);
	}

	[Fact]
	public void TheDeadPointFailsAtOnce () {
		Started();
		// The dead point loads levelfail within one frame.
		Run("collide truck road_DeadPoint 1", "frames 1");
		Assert.Equal("levelfail", Application.loadedLevelName);
		Assert.True(JControlledCar.levelfail);
	}
}
