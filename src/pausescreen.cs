/*
 * Runs the pause menu. Start sizes and positions four GUITexture buttons from the screen width,
 * and Update hit-tests each new click or touch against them. The buttons retry, resume, open more
 * games or return to the menu, and those that leave the pause restore timeScale and the audio
 * volume from the mute flag.
 */
using UnityEngine;

public class pausescreen : MonoBehaviour {
	
	private GUITexture menuBg;
	private GUITexture audioBtn;
	private GUITexture resetBtn;
	private GUITexture homeBtn;
	private GUITexture mGamesBtn;
	private GUITexture closeBtn;
		
	private float zval;
	private float xval;
	private float xdashval;
	private float ydashval;
	
	private float buttonwidth, buttonheight;
	private float pageres;
	private float minscreen;
	
	public string levelName;
	
	private bool mgamesclicked;
	
	
	public Color selectedOverColor;
	
	void xfun(float buttonwidth, float buttonheight){
		
		xval = buttonwidth / buttonheight;
		
	}
	void xdashfun(float buttonwidth, float pageres, float minscreen){
		
		xdashval = buttonwidth *minscreen / pageres;
	}
	void ydashfun(float minscreen, float xdashval){
		
		ydashval = minscreen / xdashval;
	}
	
	void zfun (){
		
		zval = xval * ydashval;
		
	}
				
	/// <summary>
	/// Collapses to ydashval = pageres / buttonwidth and zval = pageres / buttonheight, since
	/// minscreen cancels out. For a 200×100 texture at 1280: xval 2, xdashval 75, ydashval 6.4,
	/// zval 12.8, so on a 1920-wide screen the inset becomes 300×150. Both sides scale by
	/// Screen.width / 1280, which keeps the aspect ratio.
	/// </summary>
	void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen) {
		
		xfun(buttonwidth,buttonheight);
		xdashfun(buttonwidth, pageres, minscreen);
		ydashfun(minscreen, xdashval);
		zfun();
		
	}
		
	void Start () {
		
		
		
		levelName = Application.loadedLevelName;
		
		resetBtn = GameObject.Find ("retry").guiTexture;
		buttoncalculations(resetBtn.pixelInset.width, resetBtn.pixelInset.height, 1280, 480);
		// All buttons share x = Screen.width / 1.32, and the y offsets set their vertical order;
		// the home button's y uses Screen.height instead.
		resetBtn.pixelInset = new Rect(Screen.width / 1.32f, Screen.width / 2.7f, Screen.width / ydashval, Screen.width / zval);
		
		mGamesBtn = GameObject.Find ("mgames").guiTexture;
		buttoncalculations(mGamesBtn.pixelInset.width, mGamesBtn.pixelInset.height, 1280, 480);
		mGamesBtn.pixelInset = new Rect(Screen.width / 1.32f, Screen.width / 3.5f, Screen.width / ydashval, Screen.width / zval);
		
		homeBtn = GameObject.Find ("home").guiTexture;
		buttoncalculations(homeBtn.pixelInset.width, homeBtn.pixelInset.height, 1280, 480);
		homeBtn.pixelInset = new Rect(Screen.width / 1.32f, Screen.height / 3f, Screen.width / ydashval, Screen.width / zval);
		
		closeBtn = GameObject.Find ("close").guiTexture;
		buttoncalculations(closeBtn.pixelInset.width, closeBtn.pixelInset.height, 1280, 480);
		closeBtn.pixelInset = new Rect(Screen.width / 1.32f, Screen.width / 2.21f, Screen.width / ydashval, Screen.width / zval);
	}
	
	void Update () {
		
		// GetMouseButtonDown is true only on the frame the press begins, so a held touch triggers the
		// hit button once.
		if(Input.GetMouseButtonDown(0) && !WebViewTest.ismoreGamesShowing) {
			ButtonControl(Input.mousePosition);
			
		}
	}
	
	/// <summary>
	/// The four checks are separate ifs, so a point inside overlapping rects triggers every
	/// matching button.
	/// </summary>
	void ButtonControl(Vector2 position){
		
		if(resetBtn.GetScreenRect().Contains(position)){
			Application.LoadLevel (levelName);
			// timeScale is reset here because the pause leaves it at a different value, and the
			// loaded scene would otherwise start with the same time scale.
			Time.timeScale = 1;
			if (!mute.mute1) {
					AudioListener.volume = 1.0f;
				} else {
					AudioListener.volume = 0.0f;
				}
			JControlledCar.ispaused = false;
		}
		
		if(closeBtn.GetScreenRect().Contains(position)){
			JControlledCar.gamepause = false;
			Time.timeScale = 1;
			// Deactivating this object hides the menu and stops its Update until something
			// re-enables it.
			gameObject.SetActive (false);
			if (!mute.mute1) {
					AudioListener.volume = 1.0f;
				} else {
					AudioListener.volume = 0.0f;
				}
			JControlledCar.ispaused = false;
			multitouch.controls.SetActive(true);
		}
		
		if(mGamesBtn.GetScreenRect().Contains(position)){
			JControlledCar.gamepause = false;
			mgamesclicked = true;
				gameConfigs.moreGames();
		}
		
		if(homeBtn.GetScreenRect().Contains(position)) {
			Time.timeScale = 1;
			Application.LoadLevel ("Menu");
			if (!mute.mute1) {
					AudioListener.volume = 1.0f;
				} else {
					AudioListener.volume = 0.0f;
				}
			JControlledCar.ispaused = false;
			
		}
	
	
	}
}
