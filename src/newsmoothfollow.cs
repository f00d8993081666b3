/*
 * Drives the gameplay camera and the timed-level flow around it. Start places the chosen truck at
 * the spawn point, caches and hides the HUD and crash objects, and starts the timer-glow and
 * help-popup coroutines. FixedUpdate reads the view mode and crash/complete flags from
 * JControlledCar every physics step and either follows the truck or swings to the crash view. The
 * crash path continues through crashpage, ShakeComplete and showpolice to a police camera shot and
 * finally LevelFail. OnGUI counts down from initTime, and reaching zero also ends in LevelFail
 * through crashpage.
 */
using UnityEngine;
using System.Collections;

public class newsmoothfollow : MonoBehaviour {
	
	/// <summary>
	/// Camera sits this many units from the truck; FixedUpdate's third view mode changes it after
	/// Cam has run, so the new value applies from the next step.
	/// </summary>
	public static int totalLoadCount;
	public Transform Player1; // Target for the camera to look at, ie, the player object...	
	public Vector3 relCameraPos; //Position of the camera relative to the object.
	private float relCameraPosMag; //Magnitude of the position vector... Actual distance from the object
	private Vector3 newPos; //Position the camera belongs in.
	private int camviewvalue;
	public Vector3 camview1;
	private Vector3 driverposition;
	private Quaternion driverot;
	
	
	private float distance  = 21f;
	private float height = 16.0f;
	public  float heightDamping = 2.0f;
	public  float rotationDamping = 3.0f;
	public float smooth1 = 6.0f;
	private float angle;
	
	private bool gamestarted = true;
	private GUIStyle myStyle = new GUIStyle();
	
	public static bool isnotReset = true;
	private GUITexture drivertex;
	
	private GameObject truck;
	
	public static string selectedtruck;
	private GameObject playerpos;
	
	public static float initTime;
	private int totalTime;
	private string timstring;
	public string[] loads;
	private GUITexture timepatch;
	private GUITexture timerglow;
	private GUITexture crashimage;
	public GUITexture crashset;
	private bool timeranim;
	private GameObject Police;
	private GameObject policecam;
	private bool policeman;
	private GUITexture blackScreen;
	private GUITexture pause_patch;
	private GameObject Timeup;
	private bool timeupbool;
	private bool tweening;
	public static float startTime;
	public static float restSeconds;
	public static int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	private int countDownSeconds;
	private string text;
	private Font myFont;
	
	
	/// <summary>
	/// GameObject.Find does not return inactive objects, so every object is looked up here before
	/// it is deactivated; later code re-shows them through these cached references.
	/// </summary>
	void Start () {
		
		StartCoroutine(wait(0.5f));
		
		Timeup = GameObject.Find ("Timeup");
		Timeup.SetActive (false);
		
		GetComponent<wpobstacle>().enabled = false;
		blackScreen = GameObject.Find("blackScreen").guiTexture;
		blackScreen.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
		pause_patch = GameObject.Find("pause_patch").guiTexture;
		pause_patch.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
		policecam = GameObject.Find ("policecam");
		
		Police = GameObject.Find("Police");
		Police.SetActive (false);
		
		timepatch = GameObject.Find ("timerpatch").guiTexture;
		timerglow = GameObject.Find ("timerglow").guiTexture;
		timerglow.gameObject.SetActive (false);
		crashimage = GameObject.Find ("crashimage").guiTexture;
		crashimage.gameObject.SetActive (false);
		
		// The returned scale factors are read from guiControl's static fields straight after each
		// call, so each call must come right before the pixelInset that uses it.
		guiControl.buttoncalculations (crashimage.pixelInset.width, crashimage.pixelInset.height, 1280, 480);
		crashimage.pixelInset = new Rect (0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
		
		guiControl.buttoncalculations (timerglow.pixelInset.width, timerglow.pixelInset.height, 1280, 480);
		timerglow.pixelInset = new Rect (0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
		
		guiControl.buttoncalculations (timepatch.pixelInset.width, timepatch.pixelInset.height, 1280, 480);
		timepatch.pixelInset = new Rect (0, 0, Screen.width / guiControl.ydashval, Screen.width / guiControl.zval);
		
		// The countdown length comes from the level selection, and ResetTimer marks the start;
		// OnGUI resets the start again once JControlledCar.started turns true.
		initTime = selectlevel.kkmaxtime;
		camviewvalue = 1; 
		JControlledCar.started = false;
		ResetTimer(); 
		drivertex = GameObject.Find("driver").guiTexture;
		drivertex.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		drivertex.gameObject.SetActive(false);
		
		
		playerpos = GameObject.Find ("Playerpos");
		
		
		// With no selection the prefab name falls back to "truck1", and Resources.Load then loads
		// that name.
		selectedtruck = selectedBikeData.selectedbike;
		if (selectedtruck == null) {
			selectedtruck = "truck1";
		}
		
		
		truck = Instantiate (Resources.Load (selectedtruck)) as GameObject;
		
		truck.transform.position = playerpos.transform.position;
		truck.transform.rotation = playerpos.transform.rotation;
		
		// The followed transform is looked up by the name "truck" rather than taken from the
		// instance created above.
		Player1 = GameObject.Find("truck").transform;
		myFont = Resources.Load("ETHNOCENTRIC") as Font;	
	
		
		// The timer glow starts blinking 4 seconds into the level.
		StartCoroutine (changetimer (4));
	}
	
	/// <summary>
	/// Holds smooth1 at 2 for the first half second so the camera eases into place, then restores
	/// the normal 6. On level 1 it also fades the help popup to half alpha and schedules its
	/// fade-out 3 seconds later.
	/// </summary>
	IEnumerator wait (float sec) {
		
		smooth1 = 2f;
		yield return new WaitForSeconds (sec);
		
		smooth1 = 6f;
		
		if (JControlledCar.currentlevel == 1) {
			JControlledCar.HelpPop.SetActive (true);	
			
			if (JControlledCar.HelpPop) {
				iTween.FadeTo (JControlledCar.HelpPop, iTween.Hash ("alpha", 0.5, "time", 0, "delay", 0.2, "easetype", "easeincubic"));
				StartCoroutine (waitToRemoveHelp ());	
			}
		}
		
	}
	
	IEnumerator waitToRemoveHelp() {
		 yield return new WaitForSeconds(3);	
		iTween.FadeTo (JControlledCar.HelpPop, iTween.Hash ("alpha", 0, "time", 1, "delay", 0.2, "easetype", "easeincubic"));
	}
	
	void showpolice() {
		crashimage.gameObject.SetActive (false);
		
		policeman = true;
		Police.SetActive (true);
	}
	
	/// <summary>
	/// FixedUpdate starts this coroutine on every physics step while the crash or complete state
	/// lasts, so each branch guards itself. levelcompletes is cleared after the first call,
	/// tweening lets only one black-screen fade start, and timeupbool is cleared after the first
	/// LevelFail.
	/// </summary>
	IEnumerator crashpage(float sec){
		yield return new WaitForSeconds(sec);
		if(JControlledCar.levelcompletes){
			
			JControlledCar.Levelcompletes();
			JControlledCar.levelcompletes = false;
		}else if(JControlledCar.carhit && !policeman && !tweening){
			tweening = true;
			print("ONly One..?tweening running.......");
			// iTween calls ShakeComplete by name on this gameObject when the fade ends, so
			// renaming that method breaks the police sequence.
			iTween.FadeTo(blackScreen.gameObject, iTween.Hash("alpha", 1, "time", 1.5, "easetype", "easeincubic", "onComplete", "ShakeComplete", "onCompleteTarget", gameObject));
			crashimage.gameObject.SetActive (false);
			
		}else if(timeupbool){
			JControlledCar.LevelFail();
			timeupbool = false;
		}
	}
	
	/// <summary>
	/// Sets policeman through showpolice, which moves FixedUpdate into its final police-camera
	/// branch.
	/// </summary>
	private void ShakeComplete()
	{
		
		tweening = false;
		print("tween i complete..");
		showpolice();
		
	}
	
	/// <summary>
	/// Fails the level 3.7 s after the police shot begins. It still runs after FixedUpdate disables
	/// this component, because Unity keeps coroutines running on a disabled MonoBehaviour.
	/// </summary>
	IEnumerator showcrash(float sec){
		
		yield return new WaitForSeconds(sec);
		if(policeman){
				JControlledCar.LevelFail();
				policeman = false;
		}
	}
	
	/// <summary>
	/// Blinks the timer glow by switching its alpha between 1 and 0.2 every 0.3 s, with each run
	/// scheduling the next. Once carhit is set, both timer textures go to alpha 0 and no further
	/// run is scheduled.
	/// </summary>
	IEnumerator changetimer(float sec){
		
		yield return new WaitForSeconds(sec);
		if(!JControlledCar.carhit){
			if(!timeranim){
				if(JControlledCar.started){
					timerglow.gameObject.SetActive (true);
				}
				iTween.FadeTo(timerglow.gameObject,iTween.Hash("alpha",1,"time",0,"delay",0,"easetype","easeincubic"));
				StartCoroutine(changetimer(0.3f));
				timeranim = true;		
			}else{
				iTween.FadeTo(timerglow.gameObject,iTween.Hash("alpha",0.2,"time",0,"delay",0,"easetype","easeincubic"));
				StartCoroutine(changetimer(0.3f));
				timeranim = false;		
			}
		}else{
			iTween.FadeTo(timerglow.gameObject,iTween.Hash("alpha",0,"time",0,"delay",0,"easetype","easeincubic"));
			iTween.FadeTo(timepatch.gameObject,iTween.Hash("alpha",0,"time",0,"delay",0,"easetype","easeincubic"));
		}
	}
	/// <summary>
	/// Each mode picks a camera placement. Mode 1 is the chase view, mode 2 the driver's seat with
	/// the driver overlay, and any other value a high follow view. In every mode a crash or level
	/// complete switches to the shared wide view, which has FOV 100, drifts toward CubeCamara and
	/// hides the touch controls.
	/// </summary>
	void FixedUpdate () {
		
		camviewvalue = JControlledCar.camview;
		driverposition = JControlledCar.drivepos;
		driverot = JControlledCar.driverrotation;
		
		if(camviewvalue == 1) {
			if(!JControlledCar.started)
			{
				camview1 = new Vector3(2f, 10f, 30f);
				height = 12.0f;
				distance = 18f;
				
			}
			else if(JControlledCar.started && !JControlledCar.carhit && !JControlledCar.levelcompletes && !policeman)
			{
				
				
				
				camview1 = new Vector3 (15f, 10f, 30f);
				angle = 180.0f;
				Cam ();
				
				height = 10f; distance = 20f;
			}
			if (!JControlledCar.carhit && !JControlledCar.levelcompletes && !policeman) {
				// At a 0.02 s step the offset closes about 1% of its gap to camview1 per step (0.5
				// × 0.02).
				relCameraPos = Vector3.Lerp(relCameraPos, camview1, 0.5f * Time.deltaTime);
				// Cam has already placed the camera; this then pulls it toward newPos, the point
				// that the check-point loop below chose on the previous step.
				transform.position = Vector3.Lerp(transform.position, newPos, smooth1 * Time.deltaTime);
				drivertex.gameObject.SetActive(false);
				camera.fieldOfView = 60;
			}				
			else {
				camview1 = new Vector3 (0, 10, 10);					
				angle = 360.0f; SmoothLookAt (); height = 5.0f; distance = 12f;
				relCameraPos = Vector3.Lerp(relCameraPos, camview1, 0.5f * Time.deltaTime);
				// A factor of 0.4 × 0.02 moves the camera 0.8% of the way to CubeCamara each step,
				// which gives a slow drift.
				transform.position = Vector3.Lerp(transform.position, JControlledCar.CubeCamara.transform.position, 0.4f * Time.deltaTime);
				drivertex.gameObject.SetActive(false);
				camera.fieldOfView = 100;
				multitouch.controls.SetActive(false);
						
				if(JControlledCar.carhit && !policeman){
					
					crashimage.gameObject.SetActive (true);
					transform.position = 
						Vector3.Lerp(newPos, Police.transform.position, 1f * Time.deltaTime);
					// Runs after the drift above, so in this crash frame the camera ends up near
					// newPos, nudged toward the police object.
					transform.LookAt(Player1.transform);
					StartCoroutine(crashpage(1.5f));
				}
						
				else if(JControlledCar.levelcompletes){
							StartCoroutine(crashpage(3));
				}
			}		
		}else if(camviewvalue == 2){
			if (!JControlledCar.carhit && !JControlledCar.levelcompletes) {
						angle = 178.0f; Cam ();
						drivertex.gameObject.SetActive(true);
						
						camview1 = driverposition;
						transform.position = driverposition;
						camera.fieldOfView = 60;
						print ("======");
			} else {
						camview1 = new Vector3 (0, 10, 10);					
						angle = 360.0f; SmoothLookAt (); height = 5.0f; distance = 12f;
						relCameraPos = Vector3.Lerp(relCameraPos, camview1, 0.5f * Time.deltaTime);
						transform.position = Vector3.Lerp(transform.position, JControlledCar.CubeCamara.transform.position, 0.4f * Time.deltaTime);
						drivertex.gameObject.SetActive(false);
						camera.fieldOfView = 100;
						multitouch.controls.SetActive(false);
						if(JControlledCar.carhit && !policeman){
					
							crashimage.gameObject.SetActive (true);
							transform.position = Vector3.Lerp(newPos, Police.transform.position, 1f * Time.deltaTime);
							transform.LookAt(Player1.transform);
							StartCoroutine(crashpage(1.5f));
						}
						
						else if(JControlledCar.levelcompletes){
							StartCoroutine(crashpage(3));
						}
			}
		}else if(!JControlledCar.carhit && !JControlledCar.levelcompletes){
				angle = 178.0f; Cam (); SmoothLookAt (); drivertex.gameObject.SetActive(false);
				camera.fieldOfView = 60;
				distance  = 22.0f;
				height = 25.0f;
				
		}else{
			
			camview1 = new Vector3 (0, 10, 10);					
			angle = 360.0f; SmoothLookAt (); height = 5.0f; distance = 12f;
			relCameraPos = Vector3.Lerp(relCameraPos, camview1, 0.5f * Time.deltaTime);
			transform.position = Vector3.Lerp(transform.position, JControlledCar.CubeCamara.transform.position, 0.4f * Time.deltaTime);
			drivertex.gameObject.SetActive(false);
			camera.fieldOfView = 100;
			multitouch.controls.SetActive(false);
						if(JControlledCar.carhit && !policeman){
							crashimage.gameObject.SetActive (true);
							transform.position = Vector3.Lerp(newPos, Police.transform.position, 1f * Time.deltaTime);
							transform.LookAt(Player1.transform);
							StartCoroutine(crashpage(1.5f));
						}
						
						else if(JControlledCar.levelcompletes){
							StartCoroutine(crashpage(3));
						}
		}
		
		// Reached only after ShakeComplete has set policeman. The black screen fades back in, the
		// view cuts to policecam, wpobstacle takes over, and disabling this component stops
		// FixedUpdate and OnGUI.
		if(JControlledCar.carhit && policeman) {
		iTween.FadeTo(blackScreen.gameObject, iTween.Hash("alpha", 0, "time", 1f, "delay", 0, "easetype", "easeincubic"));
			
			
			
			transform.position = policecam.transform.position;
			transform.LookAt(Police.transform);
			GetComponent<wpobstacle>().enabled = true;
			enabled = false;
			print ("fasde out and pplice visible");
			StartCoroutine (showcrash (3.7f));
		}
		// newPos is meant to be the player position plus relCameraPos, with four fallbacks blended
		// toward a point straight above the player. ViewingPosCheck returns true for the first
		// point, so newPos always ends up as camPosEq.
		Vector3 camPosEq = Player1.position + relCameraPos; //Vector3 equation to calculate ideal camera position
		Vector3 comparisonPlayerPos = Player1.position + Vector3.up * relCameraPosMag;
		Vector3[] checkPoints = new Vector3[5];
		checkPoints[0] = camPosEq;
		checkPoints[1] = Vector3.Lerp(camPosEq, comparisonPlayerPos, 0.25f);
		checkPoints[2] = Vector3.Lerp(camPosEq, comparisonPlayerPos, 0.5f);
		checkPoints[3] = Vector3.Lerp(camPosEq, comparisonPlayerPos, 0.75f);
		checkPoints[4] = comparisonPlayerPos;
		for (int i = 0; i < checkPoints.Length; i++){ //Looping over all check positions
		if(ViewingPosCheck(checkPoints[i]))
				break;
		}
		
		
		
		// After a truck blast the camera stops updating and time runs at half speed for 2 s of
		// scaled time, which is about 4 real seconds.
		if(Drag2.truckblast){
					enabled = false;
					StartCoroutine(waitforslow(2));
		}
				
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so the wait lasts longer in real time while timeScale is
	/// 0.5.
	/// </summary>
	IEnumerator waitforslow(float sec) {
		Time.timeScale = 0.5f;
			yield return new WaitForSeconds(sec);
		Time.timeScale = 1f;
	}
	
	bool ViewingPosCheck (Vector3 checkPos){
	newPos = checkPos;
		
		return true;
	}
		
	/// <summary>
	/// Aims at a point 10 units along world +Z from the player, not along the player's heading, and
	/// turns toward it by smooth1 × deltaTime per call (6 × 0.02 = 12%).
	/// </summary>
	void SmoothLookAt(){
			
			if(!Drag2.truckblast){
			Vector3 relPlayerPosition = new Vector3(Player1.position.x, Player1.position.y, Player1.position.z + 10f);//+ 10f means look over 10 meters ahead, decrease this value for fast motion and shake, but if this is 0 i.e camera directly above active objecct then the player comes at proper position
			Vector3 lookDir = relPlayerPosition - transform.position;
			Quaternion rotation = Quaternion.LookRotation(lookDir, Vector3.up);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, smooth1 * Time.deltaTime);
		}
	}
	/// <summary>
	/// GUILayout-free label drawing. Unity calls OnGUI several times a frame, which is why the
	/// time-up branch guards its coroutine start with timeupbool.
	/// </summary>
	void OnGUI () {
		if(JControlledCar.started)
		{
			if(gamestarted) {
				gamestarted = false;
				ResetTimer();
			}
			myStyle.font = myFont;
			myStyle.normal.textColor = Color.cyan;
			myStyle.fontSize = Screen.height / 30;
			if(!JControlledCar.carhit && !JControlledCar.levelcompletes){
				float t = Time.time - startTime;
				// Remaining whole seconds, rounded: with initTime 90 and 30.6 s elapsed this gives
				// round(59.4) = 59.
				totalTime = (int)Mathf.Round(initTime - t);
				// At zero the Timeup object is shown and crashpage fails the level after 2 s. This
				// runs on every GUI pass while at zero, so crashpage is started only once.
				if(totalTime <= 0) {
					totalTime = 0;
					Timeup.SetActive (true);
					if(!timeupbool) StartCoroutine(crashpage(2));
					timeupbool = true;
				}
				restSeconds = countDownSeconds - t;
				roundedRestSeconds = Mathf.CeilToInt(restSeconds);
				
				text = timeconverting(roundedRestSeconds);
				timstring = timeconverting (totalTime);
			}
			if(!JControlledCar.carhit) {
			GUI.Label (new Rect(Screen.width / 2.22f, Screen.height / 15.0f, Screen.width / 3, Screen.height/3), timstring, myStyle);
			}
		}
		
		
	}
	
	/// <summary>
	/// Formats as mm:ss using absolute values: 125 gives "02:05", and -65 gives "01:05", because
	/// -65 % 60 = -5 and -65 / 60 = -1.
	/// </summary>
	string timeconverting(int totalSeconds) {
		int seconds = System.Math.Abs(totalSeconds%60);
		int minutes = System.Math.Abs(totalSeconds/60);
        return string.Format ("{0:00}:{1:00}", minutes,seconds);
	}
	
	public static void ResetTimer (){
        startTime = Time.time;
    }
	
	 /// <summary>
	 /// Places the camera at the player, then moves it back along a yaw of (player yaw − angle) by
	 /// distance. With angle 180 that direction is opposite the player's own forward, so the camera
	 /// ends up distance units along the player's forward axis. Height is damped separately, then
	 /// lowered by 0.4 and shifted +1 on world Z before the camera looks at the player.
	 /// </summary>
	 void Cam() {

       
        if (!Player1) {
            return; // return, if there is nothing to follow.
        }
		
		
       
        if (!Drag2.truckblast) {
        	 // Damp the setting of the y-angle and height for some smoothness on the camera.
        float wantedAngle = Player1.eulerAngles.y - angle; //180  je only the truck is visible for ground level, decreasing this value will allow sky visibility
		
	
        // With heightDamping 2 and a 0.02 s step, the height closes 4% of its gap per call.
        float wantedHeight = Player1.position.y + height;

        float currentAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Dampen the rotation around the y-axis
        currentAngle = Mathf.LerpAngle (currentAngle, wantedAngle, rotationDamping * Time.deltaTime);

        // Dampen the height
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler (0, currentAngle, 0);
        
		
		
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = Player1.position;
		
			transform.position -= currentRotation * Vector3.forward * distance;
     
        	transform.position = new Vector3(transform.position.x, currentHeight - 0.4f, transform.position.z + 1f);
			transform.LookAt (Player1);
        }        
    }
}
