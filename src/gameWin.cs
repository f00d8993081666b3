/*
 * Runs the level-complete screen: it grades the finish time, stores score and unlock progress,
 * sizes and animates the buttons, and handles taps on them. Start does the one-time work in order:
 * showRating sets the star flags and points, which are saved to PlayerPrefs, and then each
 * GUITexture is found by object name, sized by buttoncalculations and tweened into place. Update
 * turns taps into ButtonControl, which loads scenes or opens sign-in, leaderboard and achievement
 * views. OnGUI draws the target time and finish time once a two-second coroutine sets dispscore.
 * The authentication handler added in Start is removed in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class gameWin : MonoBehaviour
{
	/// <summary>
	/// Each GUITexture is looked up by GameObject name in Start, so renaming a scene object breaks
	/// that lookup.
	/// </summary>
	GUITexture background;
	GUITexture lboard;
	GUITexture achiev;
	GUITexture home;
	GUITexture retry;
	GUITexture next;
	GUITexture title;
	GUITexture mgames;
	GUITexture fb;
	GUITexture lvltext;
	GUITexture star1;
	GUITexture star2;
	GUITexture star3;
	GUITexture notSignedIn;
	public Texture2D GsignedIn;
	
	/// <summary>
	/// Tween targets in viewport fractions, where 0 to 1 spans the screen from the bottom-left
	/// corner; pixelInset starts at (0,0), so each texture's bottom-left corner lands at these
	/// points.
	/// </summary>
	Vector3 _backgroundpos = new Vector3(-0.03f,0,0);
	Vector3 _titlePos = new Vector3(0.12f,0.79f,1);
	Vector3 _lvlconboxpos = new Vector3(0.01f,0.079f,1);
	Vector3 _nextpos = new Vector3(0.76f,0.68f,1);
	Vector3 _homepos = new Vector3(0.76f,0.32f,1);
	Vector3 _mgamespos = new Vector3(0.75f,0.15f,1);
	Vector3 _retrypos = new Vector3(0.76f,0.5f,1);
	Vector3 _fbpos = new Vector3(0.31f,0.09f,1);
	Vector3 _lvltxtpos = new Vector3(0.21f,0.8f,1);
	Vector3 _lboardpos = new Vector3(0.019f,0.025f,1);
	Vector3 _achpos  = new Vector3(0.14f,0.026f,1);
	
	Vector3 _ratepos = new Vector3(0.2f,0.5f,1);
	
	Vector3 _1starpos = new Vector3(0.31f,0.33f,1);
	Vector3 _2starpos = new Vector3(0.392f,0.35f,1);
	Vector3 _3starpos = new Vector3(0.47f,0.33f,1);
	
	
	/// <summary>
	/// Starts as the current level; the Next button increments it before building the scene name.
	/// </summary>
	int nextlevel;
	float zval;
	float xval;
	float xdashval;
	float ydashval;
	float buttonwidth;
	float buttonheight;
	float pageres;
	float minscreen;
	/// <summary>
	/// showRating sets at most one of these; draw1Stars is the gold case and animates all three
	/// stars, while draw3Stars is bronze and moves only one.
	/// </summary>
	bool draw2Stars;
	bool draw3Stars;
	bool draw1Stars;
	
	float _totalSecs;
	
	int Score;
	/// <summary>
	/// Static, so other scripts can read the points granted for this finish.
	/// </summary>
	public static int levelscore;
	int timebonus;
	
	GUIStyle textStyle = new GUIStyle();
	string targetTime = "40";
	public string medalname;
	
	public static bool levelcomplete;
	
	public static int unlocklevel;
	public static int maxunlocked;
	
	void xfun(float buttonwidth,float buttonheight)
	{
		xval=(buttonwidth/buttonheight);
	}
	void xdashfun(float buttonwidth,float pageres,float minscreen)
	{
		xdashval=(buttonwidth*minscreen/pageres);
	}
	void ydashfun(float minscreen,float xdashval)
	{
		ydashval=(minscreen/xdashval);
	}
	void zfun()
	{
		zval=xval*ydashval;
	}
	/// <summary>
	/// buttoncalculations leaves ydashval = pageres/w and zval = pageres/h because minscreen
	/// cancels out, so Screen.width/ydashval and Screen.width/zval scale the art by
	/// Screen.width/1280 and keep its aspect. Example: w=200, h=100 on a 1920-wide screen gives
	/// xval 2, xdashval 75, ydashval 6.4, zval 12.8, so the inset is 300 by 150. A zero width or
	/// height makes these values non-finite.
	/// </summary>
	void buttoncalculations(float buttonwidth,float buttonheight,float pageres,float minscreen)
	{
		
		
		xfun(buttonwidth,buttonheight);
		xdashfun(buttonwidth,pageres,minscreen);
		ydashfun(minscreen,xdashval);
		zfun();
	}

	
	
	void Start ()
	{
		levelcomplete = true;
		// OnDisable removes this subscription again, so the handler does not outlive the screen.
		PlayGameServices.authenticationSucceededEvent += authenticationSucceededEvent;
		print(JControlledCar.currentlevel+"====curr");
		nextlevel = JControlledCar.currentlevel;
		// unlocklevel is one past the level just finished; the rate prompts and achievements below
		// key off it.
		unlocklevel = nextlevel;
		unlocklevel++;
		print("=unlockk==="+unlocklevel);
		
	
		
		// This must run before the score update, because it sets levelscore, timebonus and the
		// star flag used further down.
		showRating();
		// Adds levelscore plus timebonus to the saved total: 1000 for gold, 400 for silver and 200
		// for bronze.
		PlayerPrefs.SetInt(gameEnum.Score,PlayerPrefs.GetInt(gameEnum.Score)+levelscore+timebonus);
		// The saved count only rises, so replaying an early level keeps later levels unlocked;
		// finishing level 2 with 5 stored leaves 5.
		if( unlocklevel > PlayerPrefs.GetInt(gameEnum.LevelsUnlocked))
		{
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,unlocklevel);
		}
		background = GameObject.Find("BG").guiTexture;
		buttoncalculations(background.pixelInset.width,background.pixelInset.height, 1280, 480);
		// The size computed just before is replaced here, and the background covers the whole
		// screen.
		background.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		
		next = GameObject.Find("nextlevel").guiTexture;
		buttoncalculations(next.pixelInset.width,next.pixelInset.height, 1280, 480);
		next.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);	
		
		home = GameObject.Find("home").guiTexture;
		buttoncalculations(home.pixelInset.width,home.pixelInset.height, 1280, 480);
		home.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);	
		
		mgames = GameObject.Find("mgames").guiTexture;
		buttoncalculations(mgames.pixelInset.width,mgames.pixelInset.height, 1280, 480);
		mgames.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		retry = GameObject.Find("retry").guiTexture;

		buttoncalculations(retry.pixelInset.width,retry.pixelInset.height, 1280, 480);
		retry.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);	
		
		
		fb = GameObject.Find("fb").guiTexture;
		buttoncalculations(fb.pixelInset.width,fb.pixelInset.height, 1280, 480);
		fb.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		lvltext = GameObject.Find("lvltext").guiTexture;
		buttoncalculations(lvltext.pixelInset.width,lvltext.pixelInset.height, 1280, 480);
		lvltext.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		
		lboard = GameObject.Find("lBorad").guiTexture;
		buttoncalculations(lboard.pixelInset.width,lboard.pixelInset.height, 1280, 480);
		lboard.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		achiev = GameObject.Find("Achievements").guiTexture;
		buttoncalculations(achiev.pixelInset.width,achiev.pixelInset.height, 1280, 480);
		achiev.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		star1 = GameObject.Find("1star").guiTexture;
		buttoncalculations(star1.pixelInset.width,star1.pixelInset.height, 1280, 480);
		star1.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		star2 = GameObject.Find("2star").guiTexture;
		buttoncalculations(star2.pixelInset.width,star2.pixelInset.height, 1280, 480);
		star2.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		star3 = GameObject.Find("3star").guiTexture;
		buttoncalculations(star3.pixelInset.width,star3.pixelInset.height, 1280, 480);
		star3.pixelInset = new Rect(0,0,Screen.width/ydashval,Screen.width/zval);
		
		// All buttons wait one second; the leaderboard and achievements buttons wait 2 and 2.2
		// seconds.
		iTween.MoveTo(home.gameObject, iTween.Hash( "z",_homepos.z, "x",_homepos.x, "y",_homepos.y, "time", 0.5,"delay",1,
									"easetype",  "easeOutQuint"));
		iTween.MoveTo(retry.gameObject, iTween.Hash( "z",_retrypos.z, "x",_retrypos.x, "y",_retrypos.y, "time", 0.75,"delay",1,
									"easetype",  "easeOutQuint"));
		iTween.MoveTo(mgames.gameObject, iTween.Hash( "z",_mgamespos.z, "x",_mgamespos.x, "y",_mgamespos.y, "time", 1,"delay",1,
									"easetype",  "easeOutQuint"));
		iTween.MoveTo(next.gameObject,iTween.Hash( "z",_nextpos.z, "x",_nextpos.x, "y",_nextpos.y, "time",1,"delay",1,"easetype",  "easeOutQuint"));
		iTween.MoveTo(fb.gameObject,iTween.Hash("x",_fbpos.x, "y",_fbpos.y,"time", 0.5,"delay",1,"easetype",  "easeOutQuint"));
		iTween.MoveTo(lvltext.gameObject,iTween.Hash("x",_lvltxtpos.x, "y",_lvltxtpos.y,"z",_lvltxtpos.z,"time",0.5,"delay",1,"easetype",  "easeOutQuint"));
		iTween.MoveTo(lboard.gameObject,iTween.Hash( "z",_lboardpos.z, "x",_lboardpos.x, "y",_lboardpos.y, "time",0.5,"delay",2,"easetype",  "easeOutQuint"));
		// When this last tween ends, after about 2.7 seconds, iTween calls loadadd on this object.
		iTween.MoveTo(achiev.gameObject,iTween.Hash( "z",_achpos.z, "x",_achpos.x,"y",_achpos.y,"time",0.5,"delay",2.2,"easetype",  "easeOutQuint","onComplete", "loadadd", "onCompleteTarget", gameObject));
		
		// Gold: each star fades, scales and moves to its slot, with start times staggered by about
		// 0.3 seconds.
		if(draw1Stars)
		{
			iTween.FadeTo(star1.gameObject,iTween.Hash("alpha", 1,"time",0.3,"delay",0,"easetype","easeincubic"));
			iTween.ScaleTo(star1.gameObject,iTween.Hash("x", 0,"y", 0,"time",0.5,"delay",0,"easetype","easeIn"));
			iTween.MoveTo(star1.gameObject, iTween.Hash( "x",_1starpos.x, "y",_1starpos.y,"z",_1starpos.z,"time",1,"delay",0));
			iTween.FadeTo(star2.gameObject,iTween.Hash("alpha", 1,"time",0.3,"delay",0,"easetype","easeincubic"));
			iTween.ScaleTo(star2.gameObject,iTween.Hash("x", 0,"y", 0,"time",0.5,"delay",0.3,"easetype","easeIn"));
			iTween.MoveTo(star2.gameObject, iTween.Hash( "x",_2starpos.x, "y",_2starpos.y,"z",_2starpos.z,"time",1,"delay",0.3));
			iTween.FadeTo(star3.gameObject,iTween.Hash("alpha", 1,"time",0.3,"delay",0,"easetype","easeincubic"));
			iTween.ScaleTo(star3.gameObject,iTween.Hash("x", 0,"y", 0,"time",0.5,"delay",0.6,"easetype","easeIn"));
			iTween.MoveTo(star3.gameObject, iTween.Hash( "x",_3starpos.x, "y",_3starpos.y,"z",_3starpos.z,"time",1,"delay",0.5));
		}
		else if(draw2Stars)
		{
			// Silver moves the first two stars, 0.2 seconds apart.
			iTween.MoveTo(star1.gameObject, iTween.Hash( "x",_1starpos.x, "y",_1starpos.y, "z",_1starpos.z,"time", 0.5,"delay",0.5,"easetype",  "easeOutQuint"));
			iTween.MoveTo(star2.gameObject, iTween.Hash( "x",_2starpos.x, "y",_2starpos.y, "z",_2starpos.z,"time", 0.5,"delay",0.7,"easetype",  "easeOutQuint"));
		}
		else if(draw3Stars)
		{
			iTween.MoveTo(star1.gameObject, iTween.Hash( "x",_1starpos.x, "y",_1starpos.y, "z",_1starpos.z,"time", 0.5,"delay",0.5,"easetype",  "easeOutQuint"));
		}
		
		
		
		// Rating prompts appear only after finishing level 3 (unlocklevel 4) or level 5
		// (unlocklevel 6).
		if (unlocklevel ==4)
		{
			RateMe.askToRate(gameConfigs.APP_ID, "Congratulations..! You gave cleared 3rd level!", "Love Speed Car Parking 3D ? Rate it Five star to support free updates.", "Rate it", "No Thanks", null);
		}
		if(unlocklevel == 6)
		{
			RateMe.askToRate(gameConfigs.APP_ID, "", "Would you like to rate Speed Car Parking 3D  and possibly give some feedback ? By Giving us constructive feedback you help us create the best possible experience for our users.", "Rate it", "No Thanks", null);
		}
	     // Reports the saved running total, which already includes this level's points.
	     PlayGameServices.submitScore(GSConfig.LB_1, PlayerPrefs.GetInt(gameEnum.Score));
		// Exactly one achievement, ACH_n, is unlocked for unlocklevel n from 1 to 10; higher
		// values unlock none here.
		if (unlocklevel == 1) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_1, true);
		}
		else if (unlocklevel == 2) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_2, true);
		}
		else if (unlocklevel == 3) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_3, true);
		}
		else if (unlocklevel == 4) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_4, true);
		}
		else if (unlocklevel == 5) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_5, true);
		}
		else if (unlocklevel == 6) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_6, true);
		}
		else if (unlocklevel == 7) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_7, true);
		}
		else if (unlocklevel == 8) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_8, true);
		}
		else if (unlocklevel == 9) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_9, true);
		}
		else if (unlocklevel == 10) {
			PlayGameServices.unlockAchievement(GSConfig.ACH_10, true);
		}
		
		
		StartCoroutine("levelcompleteadd");
		
		
		
	
		PlayGameServices.submitScore(GSConfig.LB_1, 500);
		GSConfig.checkAchievments();
	}
	
	/// <summary>
	/// Runs the level-complete page actions for the current level, triggered by the achievements
	/// tween's onComplete.
	/// </summary>
	void loadadd()
	{
		
		gameConfigs.mee.runActions(LoadXML.LEVELCOMPLETE_page,JControlledCar.currentlevel);
	}
	
	IEnumerator levelcompleteadd()
	{
		yield return new WaitForSeconds(2);
	}
	
	void checklogin()
	{
		if(!GSConfig.isSignG)
		{
		
		}
		if(GSConfig.isSignG)
		{
		
		}
	}
	
	void OnDisable()
	{
		PlayGameServices.authenticationSucceededEvent -= authenticationSucceededEvent;
	}
	bool scoreDelay;
	bool dispscore;
	public Font scoreFont;
	bool rateUsclicked;
	bool mgamesclicked;
	/// <summary>
	/// Runs each frame: it polls checklogin, routes taps and updates the timer flag.
	/// </summary>
	void Update()
	{
		checklogin();
		
		
		// Taps are ignored while the more-games web view is open. Input.mousePosition uses pixel
		// coordinates from the bottom-left, matching GetScreenRect.
		if (Input.GetMouseButtonDown(0) && !WebViewTest.ismoreGamesShowing)
        {
             ButtonControl(Input.mousePosition);  
        }
        
		// timer is local, so each frame it holds 2 minus seconds since startup; scoreDelay turns
		// true once Time.time reaches 2.
		float timer = 2;
        timer -= Time.time;
		
        if (timer <= 0)
        {
			scoreDelay = true;
            timer = 2;
        }
	 }
	/// <summary>
	/// Sorts the absolute finish time into bands: under 30s is gold, 30s to 120s is silver and over
	/// 120s is bronze.
	/// </summary>
	void showRating()
	{
		print("On ShowRating Fun");
		// The absolute value is taken, so a negative time grades by its size.
		_totalSecs = System.Math.Abs(JControlledCar.timeseconds);

		print("time"+_totalSecs);
		
		// Both edges belong to silver: 30 and 120 give silver, 29.9 gives gold and 120.1 gives
		// bronze.
		if (_totalSecs >=30 && _totalSecs <= 120)
		{
			draw2Stars = true;
			levelscore = 200;
			timebonus = 200;
			medalname = "Silver";
		}
		else if(_totalSecs >120)
		{
			draw3Stars = true;
			medalname = "Bronze";
			
			levelscore = 100;
			timebonus = 100;
		}
		else if(_totalSecs <30)
		{
			print("GREAT.....SHOW 5 STARS");
			draw1Stars = true;
			medalname = "Gold";
			levelscore = 500;
			timebonus = 500;
		}
	}
	
	/// <summary>
	/// Sets dispscore two seconds after it starts; OnGUI starts it.
	/// </summary>
	IEnumerator delayforscoredisplay()
	{
		yield return new WaitForSeconds(2);
		dispscore = true;
	}
	void OnGUI()
	{
			// Font size follows screen height: 720 pixels gives size 28.
			textStyle.fontSize = Screen.height/25;
			textStyle.normal.textColor = Color.white;
			textStyle.font = scoreFont;
			StartCoroutine("delayforscoredisplay");
			if(dispscore)
			{
				// GUI coordinates start at the top-left. At height 720, targetTime is drawn at y
				// 306 and the finish time higher up, at y 252, both starting mid-width.
				GUI.Label(new Rect(Screen.width/2, Screen.height/2.35f, 200, 100), targetTime, textStyle);
				GUI.Label(new Rect(Screen.width/2, Screen.height/2.85f, 200, 100), _totalSecs.ToString(), textStyle);
			}
	}
	/// <summary>
	/// Records sign-in in GSConfig.isSignG; checklogin reads this flag.
	/// </summary>
	void authenticationSucceededEvent( string param )
	{
		Debug.Log("authenticationSucceededEvent: " + param);
		GSConfig.isSignG = true;
	}
    /// <summary>
    /// Each rectangle is tested on its own, not as else-if, so overlapping buttons would all act on
    /// one tap.
    /// </summary>
    void ButtonControl(Vector2 position){
		if(home.GetScreenRect().Contains(position))
		{
		   Application.LoadLevel("menu");
		}
		if(retry.GetScreenRect().Contains(position))
		{
			             // Retry loads the Loading scene and hands it the current level's scene
			             // name, "Level" plus the number.
			             Loading.levelName = "Level"+JControlledCar.currentlevel;
            Application.LoadLevel("Loading");
		}
		if (next.GetScreenRect().Contains(position))
		{
			 // Next sets the scene name for the following level in both Loading and selectlevel,
			 // then opens TruckSelection.
			 nextlevel++;
            Loading.levelName = "Level" + nextlevel;
            selectlevel.kklevelname = Loading.levelName;
            Application.LoadLevel("TruckSelection");
		}
		if (mgames.GetScreenRect().Contains(position))
		{
			gameConfigs.moreGames();
		}
		if (lboard.GetScreenRect().Contains(position))
		{
			// When signed out, the first tap only starts sign-in, and a later tap opens the
			// leaderboard; achievements work the same way.
			if(!PlayGameServices.isSignedIn())
			{
				
				PlayGameServices.authenticate();
				
			}
			else
			{
				PlayGameServices.showLeaderboard(GSConfig.LB_1);
			}
			
		}
		if (achiev.GetScreenRect().Contains(position))
		{
			if(!PlayGameServices.isSignedIn())
			{
				
				PlayGameServices.authenticate();
				
			}
			else
			{
				PlayGameServices.showAchievements ();
			}
		}
		if (fb.GetScreenRect().Contains(position))
		{
			gameConfigs.postOnFacebook();
		}
		
    }
}
