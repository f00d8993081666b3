/*
 * Works the pause screen, the level-complete screen and the store through taps at fixed screen
 * points. It then checks time scale, volume, saved prefs and the lines Engine logs for loads,
 * links, ads, store calls and play games calls. Paused leaves a started level showing its pause
 * screen. Completed loads levelcomplete directly after setting the level and time that screen
 * reads, so scoring can be tested without driving.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests : Play {
	/// <summary>
	/// The pause button sits at (1200,650); two frames let the pause screen come up.
	/// </summary>
	void Paused () {
		Started();
		Tap(1200, 650);
		Run("frames 2");
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndCloseResumes () {
		Paused();
		Assert.True(JControlledCar.ispaused);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Obj("pausescreen").activeSelf);
		Assert.False(multitouch.controls.activeSelf);
		float time = Time.time;
		// While paused, the camera button changes nothing and Time.time stands still. (1030,610)
		// closes the pause screen without reloading Level3.
		Tap(90, 670);
		Assert.Equal(time, Time.time);
		Assert.Equal(1, JControlledCar.camview);
		Tap(1030, 610);
		Assert.False(JControlledCar.ispaused);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Obj("pausescreen").activeSelf);
		Assert.True(multitouch.controls.activeSelf);
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Single(Engine.Log.FindAll(l => l == "[load] Level3"));
	}

	[Theory]
	[InlineData(1030, 505, "Level3")]
	[InlineData(1030, 270, "Menu")]
	public void RetryAndHomeLeaveWithTimeAndSoundBack (float x, float y, string scene) {
		// mute1 is cleared first so the restored volume of 1 can be checked.
		mute.mute1 = false;
		Paused();
		Tap(x, y);
		Assert.Equal(scene, Application.loadedLevelName);
		// Retry reloads Level3 and logs a second load line; Home goes to Menu with only the first.
		Assert.Equal(scene == "Menu" ? 1 : 2, Engine.Log.FindAll(l => l == "[load] Level3").Count);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.False(JControlledCar.ispaused);
	}

	[Fact]
	public void MoreGamesOpensItsPageAndACrashRefusesPause () {
		Paused();
		// More games reacts to a press held for three frames and then released, logging one link.
		// After resuming, a crash makes the pause button do nothing.
		Run("touch 0 1030 400", "frames 3", "lift 0", "frames 1");
		Assert.Single(Engine.Log.FindAll(l => l == "[url] YOUR_MORE_GAMES_URL"));
		Tap(1030, 610);
		Run("collide truck obstacle 5");
		Tap(1200, 650);
		Assert.False(JControlledCar.ispaused);
		Assert.Equal(1, Time.timeScale);
	}

	static void Completed (int level, float seconds) {
		// timeseconds is set to the negated time, and the screen shows only its size, so 45
		// seconds appears as 45. The 200 frames let the screen save, post scores and show the ad.
		Run("set JControlledCar.currentlevel " + level, "set JControlledCar.timeseconds " + -seconds, "load levelcomplete", "frames 200");
	}

	[Fact]
	public void TheLevelCompleteScreenSavesScoresPostsThemAndShowsTheAd () {
		// Level 3 finished in 45 seconds scores 400 and unlocks up to level 4, one past the
		// finished level.
		Completed(3, 45);
		Assert.Equal(400, PlayerPrefs.GetInt(gameEnum.Score));
		Assert.Equal(4, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Assert.True(Printed("[play games] score 400 to YOUR_LEADERBOARD_ID"));
		Assert.True(Printed("[play games] achievement YOUR_ACHIEVEMENT_ID_4 unlocked"));
		Assert.True(Printed("[play games] achievement YOUR_ACHIEVEMENT_ID_2 unlocked"));
		Assert.True(Printed("[rate]"));
		Assert.True(Printed("[ad] interstitial on levelcomplete (level 3)"));
		Assert.Contains(Engine.Gui, g => g.EndsWith(" 45"));
		// The first press on (70,58) only signs in; once signed in, the same button opens the
		// leaderboard.
		Run("touch 0 70 58", "frames 3", "lift 0", "frames 1");
		Assert.True(Printed("[play games] signed in"));
		Assert.True(GSConfig.isSignG);
		Assert.False(Printed("show leaderboard"));
		Tap(70, 58);
		Assert.True(Printed("[play games] show leaderboard YOUR_LEADERBOARD_ID"));
		Tap(230, 58);
		Assert.True(Printed("[play games] show achievements"));
		Tap(450, 100);
		Assert.True(Printed("[url] YOUR_FACEBOOK_PAGE_URL"));
		Tap(1060, 148);
		Assert.True(Printed("[url] YOUR_MORE_GAMES_URL"));
		Tap(1070, 270);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(29, 1000, 0.47f)]
	[InlineData(30, 400, 1.2f)]
	[InlineData(120, 400, 1.2f)]
	[InlineData(121, 200, 1.2f)]
	public void TheFinishTimeGivesTheMedal (float seconds, int points, float thirdStarX) {
		Completed(3, seconds);
		Assert.Equal(points, PlayerPrefs.GetInt(gameEnum.Score));
		Assert.Equal(thirdStarX, Obj("3star").transform.position.x, 2);
		Assert.Equal(points > 200 ? 0.392f : 1.2f, Obj("2star").transform.position.x, 2);
	}

	[Fact]
	public void TheUnlockedCountNeverFallsAndNoAdsKeepsTheAdAway () {
		// A stored count of 9 stays above the 4 that level 3 would unlock, and NoAds set to true
		// keeps every ad line out of the log.
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 9);
		PlayerPrefs.SetString(gameEnum.NoAds, "true");
		Completed(3, 45);
		Assert.Equal(9, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Assert.False(Printed("[ad]"));
	}

	[Fact]
	public void RetryGoesThroughLoadingAndNextToTruckSelection () {
		Completed(5, 45);
		// Retry at (1070,400) passes through the Loading scene to Level5; next at (1070,530) opens
		// TruckSelection with Level6 chosen.
		Tap(1070, 400);
		Run("frames 1");
		Assert.Equal("Level5", Application.loadedLevelName);
		Assert.True(Printed("[load] Loading"));
		Completed(5, 45);
		Tap(1070, 530);
		Assert.Equal("TruckSelection", Application.loadedLevelName);
		Assert.Equal("Level6", selectlevel.kklevelname);
	}

	/// <summary>
	/// These are the truck unlock keys that both full unlock products set.
	/// </summary>
	static readonly string[] trucks = { gameEnum.Truck2UnLocked, gameEnum.Truck3UnLocked, gameEnum.Truck4UnLocked, gameEnum.Truck5UnLocked };

	[Fact]
	public void AnUnpaidTapInTheStoreUnlocksNothing () {
		Run("load Store", "frames 100");
		Tap(330, 200);
		Tap(610, 200);
		Tap(900, 200);
		Run("frames 2");
		// With no purchase marked, all three buy taps fail as unpaid, the locks stay and no pref
		// is written. The tap at (60,50) returns to menu.
		Assert.Equal(3, Engine.Log.FindAll(l => l.EndsWith("failed (unpaid)")).Count);
		Assert.True(Obj("lock1").activeSelf && Obj("lock2").activeSelf && Obj("lock3").activeSelf);
		Assert.Empty(Engine.Prefs);
		Tap(60, 50);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(".noads", 330, "lock1")]
	[InlineData(".unlockallcars", 610, "lock2")]
	[InlineData(".unlockallcarsandlevels", 900, "lock3")]
	public void ABoughtProductUnlocksWhatItSells (string product, float x, string lockName) {
		Run("load Store", "frames 100");
		// Marking the product bought lets the tap succeed. noads sets only NoAds, either unlock
		// sets all four trucks, and only the cars-and-levels product sets LevelsUnlocked to 15.
		GoogleIAB.markBoughtForTest(product);
		Tap(x, 200);
		Run("frames 2");
		Assert.False(Obj(lockName).activeSelf);
		Assert.Equal(lockName == "lock1", PlayerPrefs.GetString(gameEnum.NoAds) == "true");
		Assert.Equal(lockName != "lock1", trucks.All(t => PlayerPrefs.GetString(t) == "true"));
		Assert.Equal(lockName == "lock3" ? 15 : 0, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
	}

	[Fact]
	public void TheInventoryRestoresWhatWasBought () {
		// Purchases marked before the store loads are restored within two frames without any tap.
		GoogleIAB.markBoughtForTest(".noads");
		GoogleIAB.markBoughtForTest(".unlockallcarsandlevels");
		Run("load Store", "frames 2");
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.NoAds));
		Assert.Equal(15, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Assert.False(Obj("lock1").activeSelf || Obj("lock2").activeSelf || Obj("lock3").activeSelf);
	}
}
