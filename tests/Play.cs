using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through its commands, as a person would type them.
public abstract class Play {
	protected Play () {
		Engine.Reset();
		Engine.Output = line => { };
		Scenes.Register();
		// The game's statics outlive scene loads; a test starts where a fresh game would.
		JControlledCar.carhit = JControlledCar.levelcompletes = false;
		selectlevel.kkmaxtime = 180;
	}

	protected static void Run (params string[] lines) { foreach (string line in lines) Commands.Run(line); }
	protected static bool Printed (string text) { return Engine.Log.Any(l => l.Contains(text)); }
	protected static GameObject Obj (string name) { return Engine.FindAny(name); }
	protected static JControlledCar Truck { get { return Obj("truck1(Clone)").GetComponent<JControlledCar>(); } }
	protected static void Tap (float x, float y) { Run("touch 0 " + x + " " + y, "frames 1", "lift 0", "frames 1"); }
	protected static void Started (int level = 3) { Run("load Level" + level, "frames 2"); Tap(600, 400); }
	protected static void Near (Vector3 expected, Vector3 actual, float within = 0.01f) {
		Assert.True((expected - actual).magnitude < within, "expected " + expected + " got " + actual);
	}
}
