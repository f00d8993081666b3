/*
 * Drives the player's car each frame from touch-control statics on multitouch, steerworking,
 * changetexture and newsmoothfollow. It turns them into a motor value and a steer value, shifts
 * gears when automatic, and passes both to HandleMotor. Awake must run first: it finds scene
 * objects by name, sizes the GUI textures, and resets the static level state. The car stays
 * kinematic until the start button is pressed, and that press also turns on cargo-drag blocking
 * through disableLoadDrag. Collisions and triggers set the shared carhit and levelcompletes flags
 * and show hint texts. The static Levelcompletes and LevelFail pick the next scene, and
 * checkForBlast reacts to Drag2.truckblast.
 */
using UnityEngine;
using System.Collections;

public class JControlledCar : JCar
{
	private bool isaccelarate;
	private bool isbrake;
	private float steeringangle;
	private bool isreverse;
	/// <summary>
	/// Set when the Destination is reached. It blocks the pause button.
	/// </summary>
	public static bool levelcompletes;
	private string Gearvalue;
	public static int camview;
	/// <summary>
	/// Set by an obstacle hit. It stops Destination from completing the level and suppresses hints
	/// and pausing. Only LevelFail clears it.
	/// </summary>
	public static bool carhit;
	private bool ispark;
	public bool automatic = true;
	public float shiftDownRPM = 1500;
	public float shiftUpRPM = 2700;
	public static bool levelfail = false;
	public static GameObject driver;
	public static Vector3 drivepos;
	public static Quaternion driverrotation;

	public static float timeseconds;
	public static int currentlevel;
	private string levelname;
	public static bool gamepause;
	public GUIStyle pauseStyle;
	public GUITexture pausesymbol;
	private GUITexture pausebg;
	public Texture2D camsymbol,startBtn;
	private Vector3 pausePos = new Vector3 (0, 0, 1);
	private Vector3 _boardpos = new Vector3(0.25f,0.2f, 1);
	private Vector3 _pauseposkk= new Vector3(0,0, 1);
	private GameObject blast;
	private float zval, xval;
	private float xdashval, ydashval;
	private float buttonwidth,buttonheight, pageres, minscreen;
	public static GameObject CubeCamara,FrontCamara;
	private GameObject light;
	private GUITexture bombdetails;
	public static bool started;
	private bool isstarted;
	private bool showStart = true;
	public static GameObject HelpPop;
	public static bool ispaused;
	GUIStyle startBtnStyle;
	Texture2D startBtnTex;
	GameObject blastsound;
	GameObject standbyobj;
	GUITexture footer;
	GameObject DirectionText,DirectionText1;
	GameObject breaksound;
	private float RandVals;
	private bool canStopForce;
	public static bool landmite;

	void xfun(float buttonwidth,float buttonheight)
	{
		xval = buttonwidth/buttonheight;

	}

	void xdashfun(float buttonwidth,float pageres, float minscreen)
	{
		xdashval =buttonwidth *minscreen/pageres;

	}

	void ydashfun(float minscreen, float xdashval)
	{
		ydashval= minscreen/xdashval;
	}
	/// <summary>
	/// Needs xval and ydashval first, so buttoncalculations must keep its call order.
	/// </summary>
	void zfun()
	{
		zval=xval*ydashval;

	}


	/// <summary>
	/// Example: a 200×100 button with 1280 and 480 gives xval 2, xdashval 75, ydashval 6.4 and zval
	/// 12.8. Screen.width/ydashval and Screen.width/zval then equal width×bw/1280 and
	/// width×bh/1280, so the texture keeps its aspect ratio and its authored size on a 1280-wide
	/// screen.
	/// </summary>
	void  buttoncalculations(float buttonwidth,float buttonheight, float pageres, float minscreen)
	{
		xfun (buttonwidth,buttonheight);
		xdashfun (buttonwidth, pageres,minscreen);
		ydashfun (minscreen, xdashval);
		zfun ();
		
	}

	void Awake() {

		ispaused = false;
		isstarted = false;

		camview = 1;
		
		
		breaksound=GameObject.Find ("breaksound");
		DirectionText = GameObject.Find ("DirectionText");
		// These are looked up before being hidden, because GameObject.Find skips inactive objects.
		// OnTriggerEnter and displaydirection reuse the stored references.
		DirectionText.SetActive (false);
		DirectionText1 = GameObject.Find ("DirectionText1");
		DirectionText1.SetActive (false);
		blastsound = GameObject.Find ("blastsound");
		blastsound.SetActive (false);
		standbyobj = GameObject.Find ("standbyobj");
		
		
		
		CubeCamara=GameObject.Find("CubeCamara");
		FrontCamara = GameObject.Find ("FrontCamara");
		
		
		//pausesymbol
		pausesymbol=GameObject.Find("pause").guiTexture;
		
		buttoncalculations ( pausesymbol.pixelInset.width, pausesymbol.pixelInset.height, 1280f, 480f);
		// Each sizing call overwrites xval, ydashval and zval, so these must be read right after
		// their own buttoncalculations call.
		pausesymbol.pixelInset = new Rect(0,0, Screen.width/ydashval, Screen.width/zval);
		
		
		//pausescreen
		pausebg=GameObject.Find("pausescreen").guiTexture;
		
		buttoncalculations (pausebg.pixelInset.width, pausebg.pixelInset.height, 1280f, 480f);
		// Offsets are fractions of screen width, so the pause panel scales with the width like its
		// size does.
		pausebg.pixelInset=new Rect(Screen.width/3.5f,Screen.width/6.25f, Screen.width/ydashval, Screen.width/zval);
		pausebg.transform.position=_pauseposkk;
		pausebg.gameObject.SetActive(false);
		
		ispark = false;
		// While false, Drag2.OnMouseDown accepts drags. The start button sets it to true.
		disableLoadDrag = false;

		
		levelname = Application.loadedLevelName;
		// The level number is read from the scene name after its first five characters. For
		// example, "Level12" gives 12. A non-numeric remainder makes int.Parse throw.
		string levelstring = levelname.Substring (5);
		currentlevel = int.Parse (levelstring);

		
		if (currentlevel==1){
			HelpPop=GameObject.Find("helpPop");
			buttoncalculations (HelpPop.guiTexture.pixelInset.width, HelpPop.guiTexture.pixelInset.height, 1280f, 480f);
			HelpPop.guiTexture.pixelInset=new Rect(0,0, Screen.width/ydashval, Screen.width/zval);
			
			
		}

		startBtnTex = Resources.Load("StartBT") as Texture2D;
		
		
		
		levelfail = false;
		landmite = false;

		
		light = GameObject.Find("Light");
		// Levels 1–10 keep the scene light on, and later levels switch it off.
		if (currentlevel < 11) {
			light.SetActive (true);
		} else {
			light.SetActive (false);
		}
		
		blast = GameObject.Find("Blast Prefab");
		if (currentlevel == 7) {
			RateMe.askToRate(gameConfigs.APP_ID,string.Empty,"Please rate SPEED CAR PARKING 3D  and Play Next Level!.","Rate Now","Later",null);
			
		}
		
	}

	void Update()
	{



		if (Input.GetKeyDown("page up")) ShiftUp();
		if (Input.GetKeyDown("page down")) ShiftDown();
		if (Input.GetKeyDown("g")) automatic =! automatic;
		if (Input.GetKeyDown("t")) {
			// Cycles Front → All → Back → Front. All wheel torques are zeroed so wheels leaving
			// the drive don't keep their last torque.
			switch (wheelDrive) {
			case JWheelType.Front: wheelDrive = JWheelType.All; break;
			case JWheelType.Back: wheelDrive = JWheelType.Front; break;
			case JWheelType.All: wheelDrive = JWheelType.Back; break;
			}
			
			foreach (WheelData wd in wheels) {
				WheelCollider wc = wd.col;
				wc.motorTorque = 0;
				wc.brakeTorque = 0;
			}
		}



		// The driver position and car rotation are published as statics for other scripts each
		// frame.
		driver = GameObject.Find ("Driverposition");
		drivepos = driver.transform.position;
		driverrotation=transform.rotation;
		
		isaccelarate = multitouch.accelG;
		isbrake = multitouch.deAccelG;
		steeringangle = steerworking.wheelAngle;
		isreverse = changetexture.swipegear;
		ispark = changetexture.park;
		
		timeseconds = -newsmoothfollow.roundedRestSeconds;
		

		// A negative value drives forward (-4). A value of 2.8 is used with the reverse gear flag.
		// In the brake branch val is still 0, so the subtraction leaves it 0 and braking acts only
		// through the higher drag.
		float val = 0;


		if (isaccelarate) {
			if (isreverse) {
				val = 2.8f; 
			} else {
				val = -4f; 
			}
			rigidbody.drag = .5f;
		}
			else if (isbrake&&val>=0) {
				float deccel=val/4;
				val=val-deccel;
				rigidbody.drag = 2;
			}

			// The wheel angle is clamped to ±100, then divided by 150 and negated. For example,
			// 100 gives -0.667 and -50 gives 0.333.
			float steer = -(Mathf.Clamp(steeringangle, -100, 100)/150);

			
			if (automatic && CurrentGear == 1 && val < 0) ShiftDown();
			else if (automatic && CurrentGear == 0 && val > 0) ShiftUp();
			
			else if (automatic && MotorRPM > shiftUpRPM && val > 0) ShiftUp();
			else if (automatic && MotorRPM < shiftDownRPM && CurrentGear > 1) ShiftDown();
			
			// In gear 0 the motor value's sign is flipped before HandleMotor.
			if (automatic && CurrentGear == 0) val = -val;
			
			HandleMotor(steer, val);



			if(Input.GetMouseButton(0))
			{
			ButtonControl(Input.mousePosition);
			}
			
			// Holding the car kinematic until the start button is pressed keeps it still during
			// setup.
			if (showStart == true) {
			rigidbody.isKinematic = true;
			}
			
			
			
			// Called every frame, so the fail scene loads as soon as a cargo blast sets the flag.
			checkForBlast ();
			
			

		
	}

	
	void checkForBlast()
	{
		if(Drag2.truckblast == true)
		{
			blastsound.SetActive(true);
			standbyobj.SetActive(false);
			multitouch.controls.SetActive(false);
			
			Drag2.truckblast = false;
			Application.LoadLevel("levelfail");
			
		}
	}

	
	void OnCollisionEnter(Collision col) {
		if(col.gameObject.name=="road_DeadPoint")
			{
			print("Level fail landmite");
				LevelFail();
			}
					// Reaching Destination counts only if no obstacle has been hit.
					if (col.gameObject.name == "Destination" && !carhit) {
						
				
				levelcompletes = true;
			}
			
			if (col.gameObject.name == "mine") {
				print ("blast effect");
			}
			
			
			if (col.gameObject.tag == "obstacle") {
				
				carhit=true;
				// Relies on the "breaksound" object found in Awake carrying a crashsound
				// component.
				breaksound.GetComponent<crashsound>().crash();

				print ("crashsound");
				
				
				
			}

}
	/// <summary>
	/// Needs at least one loaded good to pass. Level 10 or higher goes to Gamewin, and lower levels
	/// go to levelcomplete. With zero goods the level fails.
	/// </summary>
	public static void Levelcompletes()
	{

		print ("goods"+selectlevel.goodscount);
		if (selectlevel.goodscount >=1) {
			if (currentlevel >= 10) {
				
				Application.LoadLevel("Gamewin");
			
			} else {

				Application.LoadLevel("levelcomplete");
			}
			
		} else {
			levelfail = true;
			Application.LoadLevel("levelfail");
		}
	}
	
	public static void LevelFail()
	{
		levelfail = true;
		// Cleared because the static would otherwise carry a crash into the next attempt.
		carhit = false;
		
		print ("levelFailed" + levelfail);
		
		Application.LoadLevel("levelfail");
		
		disableLoadDrag=false;
	}
	
	/// <summary>
	/// Hides both hint texts. Overlapping triggers start separate coroutines, and the first one to
	/// finish hides both.
	/// </summary>
	IEnumerator displaydirection(float sec) 
	{
		yield return new WaitForSeconds (sec); 
		DirectionText.SetActive (false);
		DirectionText1.SetActive(false);
	}
	
	void OnTriggerEnter(Collider cold)
	{
		if (cold.gameObject.name == "HelpDir1"&& !carhit) {
			
			
			DirectionText.SetActive (true);
			StartCoroutine (displaydirection (5));
		}
		if (cold.gameObject.name == "HelpDir2" && !carhit) {
			
			
			DirectionText1.SetActive (true);
			StartCoroutine (displaydirection (5));
		}
		if (cold.gameObject.name == "HelpDir3"&& !carhit) {
			
			
			DirectionText1.SetActive (true);
			StartCoroutine (displaydirection (5));
		}
		
		
		if (cold.gameObject.name == "Cube1") {
			cube1Hit = true;
			
			print ("tempCount" + tempCount);
		}
		
		if (cold.gameObject.name == "Cube2") {
			cube2Hit = true;
			
			print ("tempCount" + tempCount);
		}
		if (cold.gameObject.name == "Cube3") {
			cube3Hit = true;
			
			print ("tempCount" + tempCount);
		}
		
	}

	
	

	private bool cube1Hit, cube2Hit, cube3Hit;
	private int tempCount;

	public static bool disableLoadDrag;
	private bool obsOnTruck;

	/// <summary>
	/// Pausing requires the pause texture to be hit, active, and no crash or completion. It freezes
	/// time with timeScale 0 and mutes all audio.
	/// </summary>
	void ButtonControl(Vector2 position) {
		//pause game when pause symbol active in the screen
		
		if(pausesymbol.GetScreenRect().Contains(position)&& pausesymbol.gameObject.activeInHierarchy && !carhit&& !levelcompletes){
			multitouch.controls.SetActive(false);
			ispaused = true;
			pausebg.gameObject.SetActive(true);
			
			Time.timeScale = 0;
			
			if (AudioListener.volume != 0)
				
				AudioListener.volume = 0f;
			
		}
	}
	
	
	IEnumerator wait(float sec)
	{
		yield return new WaitForSeconds (sec);
		
		
	}
	
	void OnGUI() {
		
		GUIStyle sky=new GUIStyle() ;
		sky.padding=new RectOffset(0,0,0,0);
		// The camera button shows only after start, cycling camview 1 → 2 → 3 → 1, and ignores
		// presses while paused.
		if(disableLoadDrag){
		if (GUI.Button(new Rect(Screen.width/90, Screen.height/50, Screen.width/8, Screen.height/10),camsymbol,sky) && !ispaused ) {
			
			
			if (camview<3){
				camview ++;
			}
			
			
			else {
				camview =1; 
				
			}
		}
	}
		// The start press enables controls and physics, blocks cargo dragging, and hides the
		// button for good.
		if (showStart) {
		if (GUI.Button(new Rect(Screen.width/3f, Screen.height/3f, Screen.width/4, Screen.height/4),startBtnTex,sky))
		{
			
			multitouch.controls.SetActive(true);
			rigidbody.isKinematic=false;
			disableLoadDrag=true;
			showStart=false;
			started=true;

		}
		}
		
		
	} 
}
