// The example's scenes and resources, built in code as the editor's scenes held them; missing art is a blank placeholder.
using UnityEngine;

public static class Scenes {
	public static void Register () {
		// Matches the 1280-wide design size used in the GUI insets, so an inset's width and height
		// are screen pixels.
		Screen.width = 1280; Screen.height = 720;
		// n is copied on each pass because a for loop's variable is shared; capturing i would make
		// every lambda build Level(16).
		for (int i = 1; i <= 15; i++) { int n = i; Engine.RegisterScene("Level" + n, () => Level(n)); }
		Engine.RegisterScene("levelcomplete", Win);
		Engine.RegisterScene("Gamewin", Win);
		Engine.RegisterScene("Store", Shop);
		// The Loading scene holds only the script that loads the scene named in Loading.levelName.
		Engine.RegisterScene("Loading", () => Go("Loading").AddComponent<Loading>());
		// Makers run on the first Resources.Load of that name, not at registration.
		Engine.RegisterResource("StartBT", () => Tex("StartBT"));
		Engine.RegisterResource("ETHNOCENTRIC", () => new Font { name = "ETHNOCENTRIC" });
		Engine.RegisterResource("truck1", Truck);
	}

	static GameObject Go (string n, float x = 0, float y = 0, float z = 0, GameObject p = null) {
		GameObject g = new GameObject(n);
		// The parent is set before the local position, so x, y and z are relative to the parent.
		if (p) g.transform.parent = p.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A GUITexture at x,y (0..1 of the screen) with its design size (at 1280 wide) in the inset.
	static GameObject Gui (string n, float x, float y, float w, float h, GameObject p = null, float a = 1) {
		GameObject g = Go(n, x, y, 0, p);
		GUITexture t = g.AddComponent<GUITexture>();
		// The inset starts at 0,0, so the texture's corner sits at x and y times the screen size:
		// x 0.85 gives 0.85 × 1280 = 1088 pixels.
		t.pixelInset = new Rect(0, 0, w, h);
		// Mid grey is the untinted colour. An a of 0 makes overlays such as blackScreen invisible
		// until a script raises it.
		t.color = new Color(0.5f, 0.5f, 0.5f, a);
		return g;
	}

	static Texture2D Tex (string n) { return new Texture2D { name = n }; }
	/// <summary>
	/// length is how long a source playing this clip reports isPlaying.
	/// </summary>
	static AudioClip Clip (string n, float len) { return new AudioClip { name = n, length = len }; }

	static Collider Col (GameObject g, bool trigger = false) {
		Collider c = g.AddComponent<Collider>();
		c.isTrigger = trigger;
		return c;
	}

	static AudioSource Snd (string n, string clip) {
		AudioSource s = Go(n).AddComponent<AudioSource>();
		if (clip != null) s.clip = Clip(clip, 1);
		return s;
	}

	// Front wheels at -z: the truck drives toward -z.
	static WheelData[] Wheels (GameObject car) {
		string[] names = { "wheelFL", "wheelFR", "wheelBL", "wheelBR" };
		WheelData[] w = new WheelData[4];
		for (int i = 0; i < 4; i++) {
			// Indexes 0 to 3 give FL (-1, 0, -1.5), FR (1, 0, -1.5), BL (-1, 0, 1.5) and BR (1, 0,
			// 1.5). The first two form the Front axle, which JCar steers.
			WheelCollider c = Go(names[i], i % 2 == 0 ? -1 : 1, 0, i < 2 ? -1.5f : 1.5f, car).AddComponent<WheelCollider>();
			c.radius = 0.5f;
			w[i] = new WheelData { col = c, axle = i < 2 ? JWheelType.Front : JWheelType.Back };
		}
		return w;
	}

	static void Cargo (string n, float z) {
		GameObject g = Go(n, 4, 1, z);
		g.AddComponent<Rigidbody>().useGravity = true;
		Col(g);
		g.AddComponent<Renderer>();
		// n[5] is the sixth character, so cargo1 gets blast1; cargo names need at least six
		// characters.
		g.AddComponent<Drag2>().blastEffect = Go("blast" + n[5]).transform;
	}

	// The camera comes first: its Start spawns the truck, whose Awake finds the objects below by name.
	static void Level (int n) {
		GameObject cam = Go("Main Camera", 0, 10, 30);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<newsmoothfollow>();
		// The camera object also carries the waypoint mover, which travels between these two
		// points.
		cam.AddComponent<wpobstacle>().waypoints = new Transform[] { Go("waypoint1", 12, 5, -35).transform, Go("waypoint2", 8, 5, -25).transform };
		Go("Light"); Go("Playerpos", 0, 0.5f); Go("CubeCamara", 0, 15, -20); Go("FrontCamara", 0, 3, -5);
		Snd("breaksound", "crash").gameObject.AddComponent<crashsound>();
		// This takes effect even though it is set after AddComponent, because the scene's
		// components are enabled only after the whole build.
		Snd("blastsound", "blast").playOnAwake = true;
		Go("standbyobj");
		Gui("DirectionText", 0.3f, 0.6f, 500, 80); Gui("DirectionText1", 0.3f, 0.6f, 500, 80);
		Gui("pause", 0.92f, 0.85f, 80, 80);
		GameObject ps = Gui("pausescreen", 0, 0, 600, 400);
		ps.AddComponent<pausescreen>();
		// The four buttons are children of pausescreen, so they go active and inactive with it.
		foreach (string b in new[] { "retry", "mgames", "home", "close" }) Gui(b, 0, 0, 128, 64, ps);
		Gui("timerpatch", 0.42f, 0.88f, 200, 60); Gui("timerglow", 0.42f, 0.88f, 200, 60);
		Gui("crashimage", 0.3f, 0.3f, 500, 300);
		Gui("driver", 0, 0, 1280, 720);
		Gui("blackScreen", 0, 0, 1280, 720, null, 0); Gui("pause_patch", 0, 0, 1280, 720, null, 0);
		Gui("Timeup", 0.3f, 0.4f, 500, 200);
		Go("Police", 10, 0, -30); Go("policecam", 15, 5, -40); Go("Blast Prefab");
		GameObject ct = Go("controls");
		multitouch mt = ct.AddComponent<multitouch>();
		// multitouch reads the accelerator and brake pedals through these GUITexture references.
		mt.accelerator = Gui("accelerator", 0.85f, 0.05f, 150, 150, ct).guiTexture;
		mt.brake = Gui("brake", 0.7f, 0.05f, 150, 150, ct).guiTexture;
		Gui("steering", 0.02f, 0.05f, 250, 250, ct).AddComponent<steerworking>();
		changetexture gear = Gui("gear", 0.3f, 0.05f, 100, 150, ct).AddComponent<changetexture>();
		gear.forwardTexture = Tex("forward"); gear.reverseTexture = Tex("reverse");
		Cargo("cargo1", 2); Cargo("cargo2", -2);
		foreach (string s in new[] { "ground", "platform", "road", "road_DeadPoint" }) Col(Go(s));
		Col(Go("Destination", 0, 0, -60));
		Col(Go("obstacle", 6, 0, -20)).gameObject.tag = "obstacle";
		foreach (string s in new[] { "HelpDir1", "HelpDir2", "HelpDir3" }) Col(Go(s), true);
		GameObject tp = Go("teleport", -10, 0, -10);
		Col(tp, true);
		tp.AddComponent<JTeleport>().dest = Go("teleportdest", 50, 0, 50).transform;
		GameObject prop = Go("prop", -6, 0, -20);
		Rigidbody rb = prop.AddComponent<Rigidbody>();
		// The prop is kinematic, so the physics step leaves it in place until a script changes
		// that.
		rb.isKinematic = true; rb.mass = 10;
		Col(prop);
		prop.AddComponent<JCollateralDamage>();
		AudioSource birds = Snd("birds", null);
		birds.gameObject.AddComponent<JBird>().sounds = new[] { Clip("bird1", 2), Clip("bird2", 2) };
		GameObject fin = Go("finish", 0, 0, -40);
		Col(fin, true);
		JRecordRoute rec = fin.AddComponent<JRecordRoute>();
		JSpawnGhosts sg = fin.AddComponent<JSpawnGhosts>();
		fin.AddComponent<JFinish>();
		GameObject ghost = Go("ghost");
		ghost.AddComponent<Rigidbody>().isKinematic = true;
		JGhostCar gc = ghost.AddComponent<JGhostCar>();
		gc.playback = rec; gc.wheels = Wheels(ghost);
		// The spawner and the ghost share the same recorder, and the spawner is given this ghost
		// as its template.
		sg.original = gc; sg.record = rec;
		if (n == 1) Gui("helpPop", 0.25f, 0.25f, 640, 360);
		// The ghost is deactivated last, so when the scene's scripts are woken after the build,
		// the ghost's scripts stay asleep and it serves as an inactive template.
		ghost.SetActive(false);
	}

	// The truck prefab: built in asset mode, copied by newsmoothfollow.Start.
	static Object Truck () {
		GameObject r = Go("truck1");
		// With mass 1500, one back wheel at full throttle in gear 1 gets torque 1 × 12 × 25 = 300.
		// That adds 300 / 0.5 × 0.02 / 1500 = 0.008 m/s per frame, and two driven wheels make
		// 0.016.
		r.AddComponent<Rigidbody>().mass = 1500;
		r.AddComponent<AudioSource>();
		JControlledCar car = r.AddComponent<JControlledCar>();
		car.wheels = Wheels(r);
		car.camsymbol = Tex("camsymbol"); car.startBtn = Tex("StartBT");
		r.AddComponent<JFlipBack>();
		GameObject body = Go("truck", 0, 0, 0, r);
		JCollide jc = r.AddComponent<JCollide>();
		// The collider is on the child body while JCollide sits on the root. Contacts still reach
		// the root because it owns the rigidbody.
		jc.handleMe = Col(body);
		body.AddComponent<Renderer>();
		jc.prefab = Go("spark");
		jc.prefab.AddComponent<ParticleEmitter>();
		Go("Driverposition", 0, 2, -1, r);
		GameObject d = Go("dashboard", 0, 1.5f, -1, r);
		Go("driveNeedle", 0, 0, 0, d).AddComponent<JDisplayDrive>().car = car;
		Go("gearNeedle", 0, 0, 0, d).AddComponent<JDisplayGear>().car = car;
		Go("modeNeedle", 0, 0, 0, d).AddComponent<JDisplayGearMode>().car = car;
		Go("rpmNeedle", 0, 0, 0, d).AddComponent<JDisplayRPM>().car = car;
		JDisplaySpeed sp = Go("speedNeedle", 0, 0, 0, d).AddComponent<JDisplaySpeed>();
		sp.car = car;
		sp.dials = new Transform[4];
		for (int i = 0; i < 4; i++) sp.dials[i] = Go("dial" + i, 0, 0, 0, sp.gameObject).transform;
		Go("arrow", 0, 3, 0, r).AddComponent<JShowDirection>().car = car;
		return r;
	}

	// Level complete and game won: the buttons wait off screen at x 1.2 for gameWin's tweens.
	static void Win () {
		gameWin w = Go("gameWin").AddComponent<gameWin>();
		w.GsignedIn = Tex("GsignedIn"); w.scoreFont = new Font { name = "score" };
		Go("gameConfigs").AddComponent<gameConfigs>();
		Gui("BG", 0, 0, 1280, 720);
		// x 1.2 puts the left edge at 1.2 × 1280 = 1536 pixels, past the right edge of the screen.
		Gui("nextlevel", 1.2f, 0.68f, 200, 80); Gui("home", 1.2f, 0.32f, 200, 80);
		Gui("mgames", 1.2f, 0.15f, 200, 80); Gui("retry", 1.2f, 0.5f, 200, 80);
		Gui("fb", 1.2f, 0.09f, 100, 80); Gui("lvltext", 1.2f, 0.8f, 300, 80);
		Gui("lBorad", 1.2f, 0.025f, 100, 80); Gui("Achievements", 1.2f, 0.026f, 100, 80);
		Gui("1star", 1.2f, 0.33f, 80, 80); Gui("2star", 1.2f, 0.35f, 80, 80); Gui("3star", 1.2f, 0.33f, 80, 80);
	}

	static void Shop () {
		Go("Store").AddComponent<Store>();
		// With alpha 0, the background starts invisible.
		Gui("BG", 0, 0, 1280, 720, null, 0);
		Gui("home", 1.2f, 0.02f, 150, 80);
		Gui("lvltext", 0.15f, 1.2f, 300, 80);	// Store tweens only its y
		Gui("lock1", 1.2f, 0.17f, 150, 150); Gui("lock2", 1.2f, 0.17f, 150, 150); Gui("lock3", 1.2f, 0.17f, 150, 150);
	}
}
