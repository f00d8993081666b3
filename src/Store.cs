/*
 * Runs an in-app store screen. Start lays out and animates a home button and three lock buttons,
 * hooks the Google Play billing events and asks for the products the player already owns. Update
 * passes each tap to ButtonControl, which either loads the menu scene or starts one purchase and
 * blocks further purchases until a result arrives. The purchase and inventory callbacks write
 * unlocks into PlayerPrefs, and checkLocks reads those same keys back to hide every lock whose
 * content is already owned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Store : MonoBehaviour {
	
	GUITexture background;
	GUITexture home;
	GUITexture lvlcomtext;
	GUITexture next;
	GUITexture noads;
	GUITexture trucks;
	GUITexture levels;
	GUITexture lockTex1;
	GUITexture lockTex2;
	GUITexture lockTex3;
	int nextlevel;
	/// <summary>
	/// True from the moment a purchase is started until the success or failure callback clears it,
	/// so only one purchase can be pending at a time.
	/// </summary>
	bool onTimeclick = false;
	bool mgamesclicked = false; 
	
	/// <summary>
	/// Viewport positions, 0 to 1 across the screen, that Start tweens the elements toward; z is
	/// kept at 1 throughout.
	/// </summary>
	Vector3 _lvlconboxpos = new Vector3(0.01f,0.079f,1f);
	Vector3 _homepos = new Vector3(-0.01f,0.02f,1f);	
	Vector3 _nextpos = new Vector3(.44f,.075f,1f);
	Vector3 _lvlcomtxtpos = new Vector3(.15f,.8f,1f);	
	Vector3 _lvltxtpos = new Vector3(.06f,.75f,1f);
	Vector3 _lboardpos = new Vector3(.01f,0f,1f);
	Vector3 _googlepos = new Vector3(.632f,.09f,1f);
	Vector3 _achpos = new Vector3(.1f,0,1f);
	Vector3 _lock1pos = new Vector3(.2f,.17f,1f);
	Vector3 _lock2pos = new Vector3(.42f,.17f,1f);
	Vector3 _lock3pos = new Vector3(.65f,.17f,1f);
	
	void Start () {
	
		// The lock textures are not looked up yet at this point, so the guards inside checkLocks
		// skip hiding here; the inventory callback runs checkLocks again once they exist.
		checkLocks();
		
		string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( base64EncodedPublicKey );
		
		// Handlers are attached before queryInventory so that its reply is received by
		// queryInventorySucceededEvent.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		onTimeclick = false;
		
		string[] skus = new string[] { "com.calvivia.speedcarparking3d.noads", "com.calvivia.speedcarparking3d.unlockallcars", "com.calvivia.speedcarparking3d.unlockallcarsandlevels" };
		GoogleIAB.queryInventory(skus);	

		background = GameObject.Find("BG").guiTexture;
		background.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		
		home = GameObject.Find("home").guiTexture;
		// buttoncalculations is called with the texture's own inset size and 1280 by 480 before
		// ydashval and zval are read, and the new inset is divided from Screen.width by those
		// values, so the call must come first for each button.
		guiControl.buttoncalculations(home.pixelInset.width,home.pixelInset.height,1280,480);
		home.pixelInset = new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
			
		lvlcomtext = GameObject.Find("lvltext").guiTexture;
		// Integer division: on a 1280 pixel wide screen this gives an inset of 213 by 85.
		lvlcomtext.pixelInset = new Rect(0,0,Screen.width/6,Screen.width/15);	

		lockTex1 = GameObject.Find("lock1").guiTexture;
		guiControl.buttoncalculations(lockTex1.pixelInset.width,lockTex1.pixelInset.height,1280,480);
		lockTex1.pixelInset = new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);

		lockTex2 = GameObject.Find("lock2").guiTexture;
		guiControl.buttoncalculations(lockTex2.pixelInset.width,lockTex2.pixelInset.height,1280,480);
		lockTex2.pixelInset = new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);

		lockTex3 = GameObject.Find("lock3").guiTexture;
		guiControl.buttoncalculations(lockTex3.pixelInset.width,lockTex3.pixelInset.height,1280,480);
		lockTex3.pixelInset = new Rect(0,0,Screen.width/guiControl.ydashval,Screen.width/guiControl.zval);
		
		// The background fades in over half a second, and every button tween waits one second, so
		// the buttons slide in only after the fade has finished.
		iTween.FadeTo(background.gameObject,iTween.Hash("alpha",1,"time",.5,"delay",0,"easetype","easeincubic"));
		
		iTween.MoveTo(home.gameObject,iTween.Hash("x",_homepos.x,"y",_homepos.y,"time",.5,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo(lvlcomtext.gameObject,iTween.Hash("y",_lvlcomtxtpos.y,"time",.5,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo(lockTex1.gameObject,iTween.Hash("x",_lock1pos.x,"y",_lock1pos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo(lockTex2.gameObject,iTween.Hash("x",_lock2pos.x,"y",_lock2pos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo(lockTex3.gameObject,iTween.Hash("x",_lock3pos.x,"y",_lock3pos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		
		
	}
	
	void Update () {
	

		if(Input.GetMouseButtonDown(0))
		{
			// Taps are ignored while the more-games web view is showing, so they cannot reach the
			// buttons underneath it.
			if(!WebViewTest.ismoreGamesShowing)
			{
				ButtonControl(Input.mousePosition);
			}
		}									
	
	}
	
	/// <summary>
	/// Detaches the same four handlers that Start attached, so billing events no longer reach this
	/// disabled component.
	/// </summary>
	void OnDisable() {
		// Remove all event handlers
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	void ButtonControl(Vector2 position)
	{
		// Home has no purchase guard, so it still loads the menu while a purchase is pending.
		if(home.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("menu");	
		}	
			

	// Hidden locks fail the activeInHierarchy test, so an owned product cannot be bought again
	// from here.
	if(lockTex1.GetScreenRect().Contains(position)&&!onTimeclick && lockTex1.gameObject.activeInHierarchy)
	{
		GoogleIAB.purchaseProduct("com.calvivia.speedcarparking3d.noads", "payload that gets stored and returned");
		// Setting the flag also stops the later lock checks in this same call from starting a
		// second purchase.
		onTimeclick = true;
	}
	
	
	if(lockTex2.GetScreenRect().Contains(position)&&!onTimeclick && lockTex2.gameObject.activeInHierarchy)
	{
		GoogleIAB.purchaseProduct("com.calvivia.speedcarparking3d.unlockallcars", "payload that gets stored and returned");
		onTimeclick = true;
	}	
	
	
	if(lockTex3.GetScreenRect().Contains(position)&&!onTimeclick && lockTex3.gameObject.activeInHierarchy)
	{
		GoogleIAB.purchaseProduct("com.calvivia.speedcarparking3d.unlockallcarsandlevels", "payload that gets stored and returned");
		onTimeclick = true;
	}	
}
	
	void checkLocks()
	{
		// Only the exact string "true" counts as owned.
		if(PlayerPrefs.GetString(gameEnum.NoAds)=="true")
		{
			if(lockTex1)
			lockTex1.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetString(gameEnum.Truck2UnLocked)=="true" 
		&& PlayerPrefs.GetString(gameEnum.Truck3UnLocked)=="true" 
		&& PlayerPrefs.GetString(gameEnum.Truck4UnLocked)=="true" 
		&& PlayerPrefs.GetString(gameEnum.Truck5UnLocked)=="true")
		{
			if(lockTex2)
			lockTex2.gameObject.SetActive(false);
		}
		
		// Lock 3 needs at least 15 unlocked levels and all four trucks; for example, owning only
		// the cars product with 5 levels unlocked hides lock 2 but leaves lock 3 shown.
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)>=15
		&& lockTex3 && lockTex3.gameObject.activeInHierarchy
		&& PlayerPrefs.GetString(gameEnum.Truck2UnLocked)=="true" 
		&& PlayerPrefs.GetString(gameEnum.Truck3UnLocked)=="true" 
		&& PlayerPrefs.GetString(gameEnum.Truck4UnLocked)=="true" 
		&& PlayerPrefs.GetString(gameEnum.Truck5UnLocked)=="true")
		{
			if(lockTex3)
			lockTex3.gameObject.SetActive(false);
		}			
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Clears the guard so another lock can be tapped.
		onTimeclick = false;
		
		if(purchase.productId=="com.calvivia.speedcarparking3d.noads")
		{
			PlayerPrefs.SetString(gameEnum.NoAds,"true");	
			lockTex1.gameObject.SetActive(false);
		}
		
		if(purchase.productId=="com.calvivia.speedcarparking3d.unlockallcars")
		{
			PlayerPrefs.SetString(gameEnum.Truck2UnLocked,"true");
			PlayerPrefs.SetString(gameEnum.Truck3UnLocked,"true");
			PlayerPrefs.SetString(gameEnum.Truck4UnLocked,"true");
			PlayerPrefs.SetString(gameEnum.Truck5UnLocked,"true");	
			lockTex2.gameObject.SetActive(false);
		}
		
		if(purchase.productId=="com.calvivia.speedcarparking3d.unlockallcarsandlevels")
		{
			// Writing 15 meets the >= 15 test in checkLocks, and the four truck keys written next
			// also satisfy the lock 2 test.
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,15);
			PlayerPrefs.SetString(gameEnum.Truck2UnLocked,"true");
			PlayerPrefs.SetString(gameEnum.Truck3UnLocked,"true");
			PlayerPrefs.SetString(gameEnum.Truck4UnLocked,"true");
			PlayerPrefs.SetString(gameEnum.Truck5UnLocked,"true");
			lockTex3.gameObject.SetActive(false);
		}		
		// Running checkLocks here also hides lock 2 after the combined product, because that
		// purchase set all four truck keys.
		checkLocks();
	}
	
	void purchaseFailedEvent( string error )
	{
		// Clears the guard and asks for the inventory again, so a product already owned is still
		// recorded through queryInventorySucceededEvent.
		onTimeclick = false;
		string[] skus = new string[] { "com.calvivia.speedcarparking3d.noads", "com.calvivia.speedcarparking3d.unlockallcars", "com.calvivia.speedcarparking3d.unlockallcarsandlevels" };
		GoogleIAB.queryInventory(skus);
	}
	
	void queryInventoryFailedEvent( string error )
	{

	}	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Each owned product rewrites the same keys the purchase callback writes; an empty list
		// writes nothing, and the locks then follow whatever was stored earlier.
		foreach (GooglePurchase purchase in purchases)
		{
			if(purchase.productId=="com.calvivia.speedcarparking3d.noads")
			{
				PlayerPrefs.SetString(gameEnum.NoAds,"true");	
			}
			
			if(purchase.productId=="com.calvivia.speedcarparking3d.unlockallcars")
			{
				PlayerPrefs.SetString(gameEnum.Truck2UnLocked,"true");
				PlayerPrefs.SetString(gameEnum.Truck3UnLocked,"true");
				PlayerPrefs.SetString(gameEnum.Truck4UnLocked,"true");
				PlayerPrefs.SetString(gameEnum.Truck5UnLocked,"true");	
			}
			
			if(purchase.productId=="com.calvivia.speedcarparking3d.unlockallcarsandlevels")
			{
				PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,15);
				PlayerPrefs.SetString(gameEnum.Truck2UnLocked,"true");
				PlayerPrefs.SetString(gameEnum.Truck3UnLocked,"true");
				PlayerPrefs.SetString(gameEnum.Truck4UnLocked,"true");
				PlayerPrefs.SetString(gameEnum.Truck5UnLocked,"true");
			}
		}
		checkLocks();		
	}		
	
}
