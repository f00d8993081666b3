/*
 * Checks the effects the truck has on its level: the teleport pad, props knocked over by hard
 * hits, sparks from body contacts, bird sounds, the finish arrow and the ghost replay. A scripted
 * collision names two objects followed by an impact speed. The ghost tests record the truck
 * between two passes of the finish and then replay that stretch.
 */
using UnityEngine;
using Xunit;

public class ExtrasTests : Play {
	[Fact]
	public void TheTeleportPadMovesTheTruckToItsDestinationAtItsOwnHeight () {
		Run("load Level3", "frames 2", "trigger truck teleport");
		Near(new Vector3(50, 0.6f, 50), Truck.transform.position);
	}

	[Fact]
	public void AHardHitKnocksAPropOverAndASoftOneLeavesItAlone () {
		// At speed 3 the prop stays kinematic and keeps its JCollateralDamage. At speed 10 it
		// becomes a free body, loses that component and is pushed toward negative z.
		Run("load Level3", "frames 2", "collide truck prop 3", "frames 1");
		GameObject prop = Obj("prop");
		Assert.True(prop.rigidbody.isKinematic);
		Assert.NotNull(prop.GetComponent<JCollateralDamage>());
		Run("collide truck prop 10", "frames 1");
		Assert.False(prop.rigidbody.isKinematic);
		Assert.Null(prop.GetComponent<JCollateralDamage>());
		Assert.True(prop.transform.position.y > 0.5f);
		Assert.True(prop.rigidbody.velocity.z < -0.1f);
	}

	[Fact]
	public void ContactsWithTheBodyMakeSparksByImpactSpeed () {
		// A contact with truck1(Clone) makes no sparks. The same contact on truck at speed 4
		// spawns sparks with both emission bounds at 160 and a velocity scale of 0.04, at the
		// contact point.
		Run("load Level3", "frames 2", "collide truck1(Clone) ground 4");
		Assert.Null(Obj("spark(Clone)"));
		Run("collide truck ground 4");
		ParticleEmitter sparks = Obj("spark(Clone)").particleEmitter;
		Assert.Equal(160, sparks.minEmission);
		Assert.Equal(160, sparks.maxEmission);
		Assert.True(sparks.emit);
		Assert.Equal(0.04f, sparks.emitterVelocityScale, 4);
		Near(new Vector3(0, 0.25f, 0), sparks.transform.position);
	}

	[Fact]
	public void BirdsSingNowAndThen () {
		Run("load Level3", "frames 5000");
		Assert.True(Printed("[audio] birds plays bird"));
	}

	[Fact]
	public void TheArrowPointsFlatAtTheFinishFromTheTrucksHeading () {
		Run("load Level3", "frames 3");
		Transform arrow = Obj("arrow").transform;
		Near(new Vector3(0, 0, -1), arrow.forward);
		// The arrow stays level: raising the truck to y 5 or moving it sideways still leaves the
		// arrow along the truck's 90 degree heading.
		Truck.transform.rotation = Quaternion.Euler(0, 90, 0);
		Truck.transform.position = new Vector3(0, 5, -20);
		Run("frames 1");
		Near(Quaternion.Euler(0, 90, 0) * Vector3.forward, arrow.forward);
		Truck.transform.position = new Vector3(0.2f, 0, -40);
		Run("frames 1");
		Near(Quaternion.Euler(0, 90, 0) * Vector3.forward, arrow.forward);
	}

	[Fact]
	public void AGhostReplaysTheStretchBetweenTwoFinishPasses () {
		Started();
		// The first finish pass starts recording. The second pass spawns the ghost at the first
		// pass's position. After 15 frames the ghost sits at the history entry just played, behind
		// that start in z, and 16 frames later it has been destroyed.
		Run("touch 1 1150 100", "frames 20", "trigger truck finish");
		Vector3 first = Truck.transform.position;
		Run("frames 30");
		Assert.Null(Obj("ghost(Clone)"));
		Run("trigger truck finish", "frames 1");
		GameObject ghost = Obj("ghost(Clone)");
		Assert.True(ghost.activeInHierarchy);
		Near(first, ghost.transform.position, 0.2f);
		Run("frames 15");
		JGhostCar replay = ghost.GetComponent<JGhostCar>();
		Assert.Equal(replay.playback.GetHistory(replay.playbackPos - 1).pos, ghost.transform.position);
		Assert.True(ghost.transform.position.z < first.z - 0.1f);
		Run("frames 16");
		Assert.Null(Obj("ghost(Clone)"));
	}

	[Fact]
	public void AGhostWithAnInvalidStartIsDestroyed () {
		Run("load Level3", "frames 2");
		JGhostCar ghost = (JGhostCar)Object.Instantiate(Obj("ghost").GetComponent<JGhostCar>());
		// Activate with 5 and 9 is an invalid start, so the copy is destroyed on the next frame; a
		// destroyed Unity object then tests false.
		ghost.Activate(5, 9);
		Run("frames 1");
		Assert.False(ghost);
	}
}
