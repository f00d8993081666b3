/*
 * Lets the player drag a cargo piece by mouse or touch, and blows it up when it hits the ground.
 * OnMouseDown saves the rigidbody's gravity and rotation settings and switches gravity off. Update
 * then moves the body by each frame's pointer delta. OnMouseUp puts the saved settings back. A
 * collision with the truck counts the piece once in selectlevel.goodscount. A collision with
 * ground-type objects, or any collision after a blast, shows the blast and sets the shared
 * truckblast flag. JControlledCar reads that flag.
 */
using UnityEngine;
using System.Collections;

public class Drag2 : MonoBehaviour {
	
	public Transform blastEffect;
	public GameObject objToHide;
	/// <summary>
	/// Shared by every piece and by JControlledCar.checkForBlast, which clears it. While it is set,
	/// any collision of any piece also blows that piece up.
	/// </summary>
	public  static bool truckblast;
	public float moveLimit = 0.1f;
	public float collisionMoveFactor = 0.01f;
	public bool freezeRotationOnDrag = true; // set this to true if you don't want rotation on target object becasuse of the collisions
	public int normalCollisionCount = 1;
	private GameObject camera;
	public float addHeightWhenClicked = 0f;
	public Camera cam; // this value can set in the inspector
	
	private Rigidbody myRigidbody;
	private Transform myTransform;
	private bool canMove = false;
	public static bool dragStops = false;
	private float yPos;
	private bool gravitySetting;
	private bool freezeRotationSetting;
	private float sqrMoveLimit;
	private int collisionCount;
	private Transform camTransform;

	private float zoffset, yoffset;
	private Vector3 offset1,offset2;
	public static bool ishit1=true;
	public static bool onbase =false;
	/// <summary>
	/// Keeps goodscount from rising again when the same piece touches the truck a second time.
	/// </summary>
	private bool loaded;

	GameObject pause;

	void OnCollisionEnter (Collision col1)
	{
		print (" "+col1.gameObject.name);
		// A piece of cargo that lands on the truck counts once.
		if (col1.gameObject.name == "truck" && !loaded) {
			loaded = true;
			selectlevel.goodscount++;
		}
		if (col1.gameObject.name == "platform" || col1.gameObject.name == "ground" || col1.gameObject.name == "road" || col1.gameObject.name == "DummyfootPathCollider" ||col1.gameObject.name == "speedbraker" || truckblast ) {	
			blastEffect.gameObject.SetActive(true);
			blastEffect.position = this.transform.position;
			
			// The result includes this object's own Transform, so the root renderer is hidden
			// along with the children.
			Transform[] parts = gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform part in parts){
				part.renderer.enabled = false;
			}	
			truckblast = true;
			
			// The three-second wait in the coroutine leaves the blast visible before LevelFail
			// runs.
			StartCoroutine("delayToLevelFail");
			
		}
		
		print (col1.gameObject.name+"coll");
		
	}
	
	IEnumerator delayToLevelFail()
	{
		yield return new WaitForSeconds (3.0f);
		JControlledCar.LevelFail();
	}
	
	void Start () 
	{
		// Static fields survive scene loads, so each piece clears them at scene start.
		truckblast = false;
		selectlevel.goodscount = 0;
		blastEffect.gameObject.SetActive(false);
		onbase = false;
		myRigidbody = rigidbody;
		myTransform = transform;
		if (!cam) 
			cam = Camera.main;
		if (!cam)
		{
			Debug.LogError("Can't find camera tagged MainCamera");
			return;
		}
		camTransform=cam.transform;
		// For example, the default 0.1 gives 0.01.
		sqrMoveLimit = moveLimit * moveLimit;
		
		pause = GameObject.Find ("pausescreen");
		
	}
	
	void OnMouseDown () 
	{
		if (!JControlledCar.disableLoadDrag) {
			
			canMove = true;
			// Holds the pointer's screen x and y. Its z is the object's world z, which never
			// reaches the move vector.
			offset1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y,transform.position.z);
			
			// These are saved so OnMouseUp can restore exactly what the body had before the drag.
			gravitySetting = myRigidbody.useGravity; // setting some params
			freezeRotationSetting = myRigidbody.freezeRotation; //
			myRigidbody.useGravity = false; //
			myRigidbody.freezeRotation = freezeRotationOnDrag; //
			
			yPos = myTransform.position.y;
			
		}
	}
	
	void OnMouseUp () // on last update, moving stops
	{
		// A press refused after the start saved nothing to restore.
		if (JControlledCar.disableLoadDrag) return;
		
		dragStops = true;
		canMove = false;
		myRigidbody.useGravity = gravitySetting; // restoring
		myRigidbody.freezeRotation = freezeRotationSetting; //
		// The height is only restored when gravity stays off. With the default
		// addHeightWhenClicked of 0, the piece returns to its drag-start height.
		if (!myRigidbody.useGravity)
		{
			Vector3 newPos = myTransform.position;
			newPos.y = yPos - addHeightWhenClicked;
			myTransform.position = newPos;
		}
	}
	
	void OnCollisionEnter()
	{
		collisionCount++;
	}
	
	void OnCollisionExit()
	{
		collisionCount--;
	}
	
	void Update () 
	{
		
		
		// While paused, canMove is kept, so the drag resumes after the pause.
		if (!JControlledCar.ispaused){
			
			if (!canMove) 
				return;
			
			
			// Zeroing both velocities every frame stops physics from pushing the held piece
			// around.
			myRigidbody.velocity = Vector3.zero;
			myRigidbody.angularVelocity = Vector3.zero;
			
			Vector3 tempPos =new Vector3(Input.mousePosition.x, Input.mousePosition.y,transform.position.z);
			Vector3 dif =  tempPos- offset1;
			
			
			// Screen y maps to world y and screen x maps to world -z, and world x never changes.
			// For example, a pointer move of 20 px right and 10 px up moves the piece by (0, 0.5,
			// -1).
			rigidbody.position+= new Vector3(0, dif.y*.05f,dif.x*-.05f);
			
			
			
			// Storing the current position makes the next frame's delta incremental rather than
			// measured from the press.
			offset1=tempPos;
			
			foreach (Touch touch in Input.touches)
				
			{
				
				// Any ending touch stops the drag. The rigidbody settings are restored only in
				// OnMouseUp.
				if(touch.phase == TouchPhase.Ended)
					
				{
					dragStops = true;
					canMove = false;
				}
				
			}
			
			
			
		}
		
		
		
	}
}
