using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One short test for each thing the game does, each started the way the player starts it.
public class JobTests
{
	[Fact]
	public void StartingTheGameRunsTheMenuManagersAndAds()
	{
		// Saves 1234 coins before Main loads, so the coin label must show the saved value with a
		// thousands separator, "1,234".
		Game.Start(delegate { PlayerPrefs.SetInt("Coins", 1234); });
		Assert.NotNull(GameManager.Instance);
		Assert.True(Game.Playing("MenuMusic"));
		Assert.Equal("1,234", Game.Text("CoinText"));
		// Main is loaded a second time before reading the log, so the three Single checks prove
		// that those startup requests are not repeated when the menu scene reloads.
		Application.LoadLevel("Main");
		Player.Wait(0.2f);
		string log = Game.log.ToString();
		// Splitting on newlines counts lines, not occurrences; Single fails on no match as well as
		// on two.
		Assert.Single(log.Split('\n'), line => line.Contains("prices asked"));
		Assert.Single(log.Split('\n'), line => line.Contains("interstitials preloaded"));
		Assert.Single(log.Split('\n'), line => line.Contains("House ads: list asked"));
		Assert.Contains("Ads: banner shown", log);
		Assert.Contains("Analytics page view: MainMenu", log);
		Game.Run("tap AchievementsListButton");
		Assert.Equal(23, GameObject.FindObjectsOfType<tk2dTextMesh>().Count(text => text.name == "AchivementName"));
	}

	[Fact]
	public void MenuNavigationPushesAndPopsScreens()
	{
		Game.Start();
		Assert.False(Game.Shown("ChapterSelect"));
		Assert.False(Game.Shown("DebugPanel"));
		Game.Run("tap PlayButton");
		Assert.True(Game.Shown("ChapterSelect"));
		Assert.False(Game.Shown("MainMenu"));
		// Escape works as back here: it leaves ChapterSelect and shows MainMenu again.
		Game.Run("key escape");
		Assert.True(Game.Shown("MainMenu"));
		Assert.False(Game.Shown("ChapterSelect"));
		// Escape is ignored while a level loads
		Game.Run("tap PlayButton", "tap Chapter1", "wait 0.1", "key escape");
		// 0.1 s into the chapter load the flag is still set and the menu stays hidden; 1.5 s later
		// the load is over.
		Assert.True(GameManager.isLoadingLevel);
		Assert.False(Game.Shown("MainMenu"));
		Game.Run("wait 1.5");
		Assert.False(GameManager.isLoadingLevel);
		// the pause screen's menu button saves and reloads the scene
		Game.Run("tap GunMenuNext", "tap StartButton", "wait 0.5", "tap PauseButton");
		// The menu button reloads Main, which builds a new GameManager, so the old reference must
		// differ. The missionFailed key is read with -1 as default, so a key that was never saved
		// fails the check instead of passing as 0.
		GameManager before = GameManager.Instance;
		Game.Run("tap MenuButton", "wait 0.2");
		Assert.NotSame(before, GameManager.Instance);
		Assert.True(Game.Shown("MainMenu"));
		Assert.Equal(0, PlayerPrefs.GetInt("missionFailed", -1));
	}

	[Fact]
	public void PickingAnOpenChapterLoadsItsFirstMission()
	{
		Game.Start();
		// Chapter 2 is locked on a fresh install: the tap only logs the unlock message and no
		// Level object appears.
		Game.Run("tap PlayButton", "tap Chapter2");
		Assert.Contains("Complete Previous Chapter to Unlock", Game.log.ToString());
		Assert.False(Game.Shown("Level"));
		Game.Run("tap Chapter1", "wait 1.5");
		Assert.True(Game.Shown("Level"));
		Assert.True(Game.Shown("GunMenu"));
		// Level IDs count from 0 while scene names count from 1: levelID 0 is the scene Level1.
		Assert.Equal(0, LevelConstant.levelID);
		Assert.Equal("Level1", Application.loadedLevelName);
		Game.Run("tap GunMenuNext");
		Assert.True(Game.Shown("Briefing"));
	}

	[Fact]
	public void StartingPausingAndResumingAMission()
	{
		Game.Start();
		Game.PlayChapter(1);
		Assert.True(Game.Shown("GameScreen"));
		Assert.True(Game.Shown("Tutorial"));
		Assert.False(Game.Shown("WindHUD"));
		// The first mission of chapter 1 shows the distance 100 with a "D: " prefix.
		Assert.Equal("D: 100", Game.Text("DistanceHUD"));
		Assert.Equal("sights1", Game.Get<tk2dSprite>("Reticule").spriteName);
		EnemyBehaviorController target = Game.Get<EnemyBehaviorController>("Target");
		// Pausing must reach each enemy's controller, not only the GameManager flag, and resuming
		// must clear both.
		Assert.False(target.IsPaused);
		Game.Run("tap PauseButton");
		Assert.True(Game.Shown("PauseScreen"));
		Assert.True(GameManager.Instance.isPaused);
		Assert.True(target.IsPaused);
		Game.Run("tap ResumeButton");
		Assert.True(Game.Shown("GameScreen"));
		Assert.False(target.IsPaused);
	}

	[Fact]
	public void AimingAndFiring()
	{
		Game.Start();
		Game.PlayChapter(1);
		Transform reticule = Game.Find("GunReticule").transform;
		float startX = reticule.position.x;
		// A full right tilt for 0.5 s must move the reticule more than 2 units. Five more seconds
		// of it must leave x between 6 and 7.6, so the reticule's travel has a limit.
		Game.Run("tilt 1 0", "wait 0.5", "tilt 0 0");
		Assert.True(reticule.position.x > startX + 2f);
		Game.Run("tilt 1 0", "wait 5", "tilt 0 0");
		Assert.InRange(reticule.position.x, 6f, 7.6f);
		// a tap on the HUD never fires
		Game.Run("tap PauseButton", "tap ResumeButton", "wait 2");
		Assert.Equal(0, GameStats.shotsFired);
		// a miss lifts the reticule, counts and alerts the target
		float before = reticule.position.y;
		// Game.Fire taps Ground with nothing under the reticule, so this shot is the miss that the
		// next checks count.
		Game.Fire();
		Assert.Equal(1, GameStats.shotsFired);
		Assert.Equal(1, GameManager.Instance.gunController.GetMissedShots());
		Assert.True(reticule.position.y > before + 1f);
		Assert.Equal(EnemyBehaviorController.Behaviors.AttackPlayer, Game.Get<EnemyBehaviorController>("Target").GetBehavior());
		// the gun reloads for 2 s: a second shot at once does not fire
		Game.Fire();
		Assert.Equal(1, GameStats.shotsFired);
	}

	[Fact]
	public void EnemiesFollowTheirSequencesAndReactToAlerts()
	{
		Game.Start();
		Game.PlayChapter(1);
		EnemyBehaviorController civilian = Game.Get<EnemyBehaviorController>("Civilian");
		Transform car = Game.Find("Car").transform;
		// The civilian's sequence is checked at 3, 5 and 7.2 s after play: DriveVehicle, then
		// Walk, Idle and Patrol. Changing the sequence timings means moving these waits.
		Assert.Equal(EnemyBehaviorController.Behaviors.DriveVehicle, civilian.GetBehavior());
		Assert.False(Game.Get<WheelSpin>("WheelFront").isWheelStopped);
		Game.Run("wait 3");
		// By 3 s the car must have passed x = -7 and its front wheel must have stopped.
		Assert.True(car.position.x > -7f);
		Assert.True(Game.Get<WheelSpin>("WheelFront").isWheelStopped);
		Assert.Equal(EnemyBehaviorController.Behaviors.Walk, civilian.GetBehavior());
		Game.Run("wait 2");
		Assert.Equal(EnemyBehaviorController.Behaviors.Idle, civilian.GetBehavior());
		Game.Run("wait 2.2");
		Assert.Equal(EnemyBehaviorController.Behaviors.Patrol, civilian.GetBehavior());
		// a loud miss: the civilian cowers, is shocked or flees; the terrorist attacks the player
		Game.Fire();
		Assert.Contains(civilian.GetBehavior(), new[] { EnemyBehaviorController.Behaviors.PlayAnimationNoSequence, EnemyBehaviorController.Behaviors.Shock, EnemyBehaviorController.Behaviors.Flee });
		Assert.Equal(EnemyBehaviorController.Behaviors.AttackPlayer, Game.Get<EnemyBehaviorController>("Target").GetBehavior());
		// Either machine-gun clip is accepted; the test does not fix which one the attack plays.
		Assert.True(Game.Playing("MachineGun") || Game.Playing("MachineGun2"));
		Game.Run("wait 1");
		GunController gun = GameManager.Instance.gunController;
		// One second of attack must have hurt the player without killing him: health between 1 and
		// 90.
		Assert.InRange(gun.health, 1f, 90f);
		// the hit that takes the last of the health loses the mission
		gun.health = 10f;
		// Single frames, up to 60, until health runs out, so the next check sees the state right
		// after the killing hit; the lose screen then needs another 1.2 s.
		for (int i = 0; i < 60 && gun.health > 0f; i++)
			Player.Frames(1);
		Assert.True(GameManager.hasFinishedLevel);
		Game.Run("wait 1.2");
		Assert.True(Game.Shown("LoseScreen"));
	}

	[Fact]
	public void WinningAMissionPaysAndSavesItsStars()
	{
		Game.Start();
		Game.PlayChapter(1);
		Game.Win();
		Assert.True(Game.Shown("WinScreen"));
		// A single shot that kills the target, with no miss, must give three stars and the
		// Flawless Victory text.
		Assert.True(Game.Shown("WinStar3"));
		Assert.Equal("Flawless Victory!", Game.Text("TimeText"));
		Assert.Equal("Reward $100", Game.Text("MoneyEarnt"));
		Assert.Equal("100", Game.Text("MoneyText"));
		// On a fresh install the $100 reward becomes both the shown and the saved coin total, and
		// missionplay0 stores the 3 stars of mission 0.
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("missionplay0"));
		Assert.Equal(1, PlayerPrefs.GetInt("0x3x15"));
		Assert.Equal(1, GameStats.targetsEliminated);
		Assert.Contains("ACHIEVEMENT_ID_13", AVGooglePlayInterface.unlocked);
		Assert.Contains("ACHIEVEMENT_ID_16", AVGooglePlayInterface.unlocked);
	}

	[Fact]
	public void KillingAnInnocentLosesTheMission()
	{
		Game.Start();
		Game.PlayChapter(1);
		Game.Shoot("Civilian");
		Game.Run("wait 1.2");
		Assert.True(Game.Shown("LoseScreen"));
		Assert.True(Game.Shown("LoseRetry"));
		Assert.False(Game.Shown("GameScreen"));
		// Fails are counted per mission: GetFails(0) is mission 0's count, next to the
		// session-wide missionFailed stat.
		Assert.Equal(1, GameManager.Instance.chapterComplete.GetFails(0));
		Assert.Equal(1, GameStats.missionFailed);
		Assert.Contains("ACHIEVEMENT_ID_22", AVGooglePlayInterface.unlocked);
	}

	[Fact]
	public void RetryReloadsTheLevel()
	{
		Game.Start();
		Game.PlayChapter(1);
		GameObject level = Game.Find("Level");
		Game.Shoot("Civilian");
		// A non-zero count is set by hand so that the retry can be seen to reset this static back
		// to 0.
		WaveSpawner.enemiesDead = 4;
		Game.Run("wait 1.2", "tap RetryButton", "wait 1.5");
		Assert.True(Game.Shown("Briefing"));
		Assert.False(Game.Shown("LoseScreen"));
		Assert.NotSame(level, Game.Find("Level"));
		Assert.True(level == null);
		Assert.Equal(0, WaveSpawner.enemiesDead);
		Game.Run("tap StartButton", "wait 0.5");
		// After the retry the civilian's sequence starts again from its first step, DriveVehicle.
		Assert.Equal(EnemyBehaviorController.Behaviors.DriveVehicle, Game.Get<EnemyBehaviorController>("Civilian").GetBehavior());
	}

	[Fact]
	public void TheMissionMenuPlaysAMissionOfTheChapter()
	{
		// With stars saved only for mission 0, picking Mission2 (levelID 1) is not a replay, while
		// picking Mission1 (levelID 0) again is.
		Game.Start(delegate { PlayerPrefs.SetInt("missionplay0", 2); });
		Game.Run("tap PlayButton", "tap Chapter1", "wait 1.5", "tap GunMenuMissions", "tap Mission2", "wait 1");
		Assert.Equal(1, LevelConstant.levelID);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.False(GameManager.isReplayingLevel);
		Assert.True(Game.Shown("Briefing"));
		Game.Run("tap StartButton", "wait 0.5");
		// The second mission's distance is 110, against 100 for the first.
		Assert.Equal("D: 110", Game.Text("DistanceHUD"));
		Game.Run("tap PauseButton", "tap MenuButton", "tap PlayButton", "tap Chapter1", "wait 1.5", "tap GunMenuMissions", "tap Mission1", "wait 1");
		Assert.Equal(0, LevelConstant.levelID);
		Assert.True(GameManager.isReplayingLevel);
	}

	[Fact]
	public void AWaveLevelSpawnsItsEnemiesAndIsWonWhenAllAreDead()
	{
		// Three stars are saved for chapters 0 and 1 so that chapter 3 can be played. Its sixth
		// mission being levelID 17 is consistent with (3 - 1) * 6 + (6 - 1), six missions a
		// chapter counted from 0.
		Game.Start(delegate {
			PlayerPrefs.SetInt("chapterplay0", 3);
			PlayerPrefs.SetInt("chapterplay1", 3);
		});
		Game.PlayMission(3, 6);
		Assert.Equal(17, LevelConstant.levelID);
		Assert.True(Game.Shown("AlertHUD"));
		Assert.True(Game.Playing("Alert"));
		Assert.True(Game.Shown("TutorialWave"));
		// The counter starts at the 6 enemies of this wave and must read 0 once all are dead.
		Assert.Equal("6", Game.Text("WaveCounterText"));
		Game.Run("wait 2.1");
		// 2.1 s into the level exactly one enemy has spawned.
		Assert.Equal(1, WaveSpawner.enemiesSpawned);
		// zoomed out, the gun does not fire; the zoom button toggles it
		Game.Fire();
		Assert.Equal(0, GameStats.shotsFired);
		Game.Run("tap ZoomButton");
		Assert.False(ButtonWaveZoom.isInZoomMode);
		Assert.False(Game.Shown("TutorialWave"));
		// Each round shoots the first enemy still alive, then waits 0.3 s, for up to 200 rounds or
		// until the wave win screen shows. A round where none is alive yet fires no shot.
		for (int i = 0; i < 200 && !Game.Shown("WinWaveScreen"); i++)
		{
			EnemyBehaviorController alive = GameObject.FindObjectsOfType<EnemyBehaviorController>().FirstOrDefault(enemy => !enemy.GetIsDead());
			if (alive != null)
				Game.Shoot(alive.gameObject);
			Game.Run("wait 0.3");
		}
		Assert.True(Game.Shown("WinWaveScreen"));
		Assert.Equal(6, WaveSpawner.enemiesDead);
		Assert.Equal("0", GameManager.Instance.menuWaveCounter.text);
		Assert.Equal("Reward $625", Game.Text("MoneyEarnt2"));
		// the end screen hides the alert sign, so the next wave sounds the siren again
		Assert.False(GameManager.Instance.gunController.alertHUD.activeSelf);
	}

	[Fact]
	public void TheChapterCompleteScreenShowsEachMission()
	{
		// Saves stars for missions 0 to 4: three each, except two for mission 2, which is Mission3
		// on screen. Mission3 therefore shows a Restart button instead of its stars, while
		// Mission6, won here with three, shows its stars and no Restart.
		Game.Start(delegate {
			for (int i = 0; i < 5; i++)
				PlayerPrefs.SetInt("missionplay" + i, i == 2 ? 2 : 3);
		});
		Game.PlayMission(1, 6);
		Game.Win();
		Game.Run("tap WinChapter");
		Assert.True(Game.Shown("ChapterComplete"));
		Assert.Equal("0", Game.Text("Fails6"));
		Assert.True(Game.Shown("Restart3"));
		Assert.False(Game.Shown("MissionStars3"));
		Assert.False(Game.Shown("Restart6"));
		Assert.True(Game.Shown("Mission6Star3"));
		// the chapter takes its lowest mission's stars
		Assert.Equal(2, PlayerPrefs.GetInt("chapterplay0"));
		Assert.True(Game.Shown("ChapterStar2"));
		Assert.False(Game.Shown("ChapterStar3"));
		Assert.Contains("ACHIEVEMENT_ID_01", AVGooglePlayInterface.unlocked);
		Assert.DoesNotContain("ACHIEVEMENT_ID_07", AVGooglePlayInterface.unlocked);
		Assert.DoesNotContain("ACHIEVEMENT_ID_14", AVGooglePlayInterface.unlocked);
	}

	[Fact]
	public void CoinsAreEarnedAndCoinPacksNeedBilling()
	{
		Game.Start(delegate { PlayerPrefs.SetInt("Coins", 50); });
		GameStats.moneyEarned = 9950;
		Game.Run("tap CoinsButton");
		// While billing is unpaid for tests, prices read No Connection and a purchase is refused
		// with the coins unchanged; PayForTests(true) lets the next purchase through.
		Assert.Equal("No Connection", Game.Text("CoinPrice1"));
		Game.Run("tap CoinPack1");
		Assert.Contains("Billing: purchase of Coin Pack 1 refused", Game.log.ToString());
		Assert.Equal(50, GameManager.Instance.currencyManager.GetCoins());
		AVInAppUnity.Instance.PayForTests(true);
		Game.Run("tap CoinPack2");
		Assert.Equal(3050, GameManager.Instance.currencyManager.GetCoins());
		Assert.Equal("3,050", Game.Text("CoinPacksCoins"));
		Assert.Equal(3050, PlayerPrefs.GetInt("Coins"));
		Assert.Contains("ACHIEVEMENT_ID_19", AVGooglePlayInterface.unlocked);
		// 3050 minus 1050 leaves 2000, and the saved value follows at once, with no separate save
		// in the test.
		GameManager.Instance.currencyManager.RemoveCoins(1050);
		Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void RestoringPurchasesAsksBillingAtMostEveryTwoSeconds()
	{
		Game.Start();
		// Two quick taps and one after 2.1 s give two restore requests: the second tap comes
		// within two seconds of the first and asks nothing.
		Game.Run("tap RestoreButton", "tap RestoreButton", "wait 2.1", "tap RestoreButton");
		Assert.Equal(2, Game.log.ToString().Split('\n').Count(line => line.Contains("restore asked")));
	}

	[Fact]
	public void AchievementsAreColouredReportedAndShownWhenSignedIn()
	{
		// A saved 1 under this key must unlock ACHIEVEMENT_ID_13 at startup, and no other
		// achievement.
		Game.Start(delegate { PlayerPrefs.SetInt("0x3x12", 1); });
		Assert.Equal(new[] { "ACHIEVEMENT_ID_13" }, AVGooglePlayInterface.unlocked);
		Game.Run("tap AchievementsListButton");
		tk2dTextMesh[] names = GameObject.FindObjectsOfType<tk2dTextMesh>().Where(text => text.name == "AchivementName").ToArray();
		// Row index 12 is the thirteenth row, the same number as the unlocked ACHIEVEMENT_ID_13.
		// Its background has full alpha, while row 0, still locked, has 0.6.
		Assert.Equal("First Blood", names[12].text);
		Assert.Equal(1f, names[12].transform.parent.GetComponent<tk2dSprite>().color.a);
		Assert.Equal(0.6f, names[0].transform.parent.GetComponent<tk2dSprite>().color.a);
		// The first tap only signs in; the achievements are shown by a tap made while signed in.
		Game.Run("tap AchievementsGooglePlay");
		Assert.True(AVGooglePlayInterface.IsSignedIn());
		Assert.DoesNotContain("achievements shown", Game.log.ToString());
		Game.Run("tap AchievementsGooglePlay");
		Assert.Contains("achievements shown", Game.log.ToString());
	}

	[Fact]
	public void LeaderboardScoresArePostedUnderTheirKeys()
	{
		Game.Start();
		LeaderboardHandler leaderboards = new GameObject("Leaderboards").AddComponent<LeaderboardHandler>();
		// One levels11_20 score must be posted twice, first under LEADERBOARD_ID_2 and then under
		// LEADERBOARD_ID_5.
		leaderboards.UpdateLeaderboardScore(eLeaderboards.levels11_20, 5f);
		Assert.Equal("LEADERBOARD_ID_2", AVGooglePlayInterface.posted[0].Key);
		Assert.Equal(5f, AVGooglePlayInterface.posted[0].Value);
		Assert.Equal("LEADERBOARD_ID_5", AVGooglePlayInterface.posted[1].Key);
		// A value with no matching leaderboard logs the error and posts nothing, so the count
		// stays at 2.
		leaderboards.UpdateLeaderboardScore((eLeaderboards)7, 5f);
		Assert.Equal(2, AVGooglePlayInterface.posted.Count);
		Assert.Contains("Incorrect leaderboard type: 7", Game.log.ToString());
		// Submitting all times must add five posts, taking the list from 2 to 7.
		LeaderboardHandler.SubmitAllLeaderboardTimes();
		Assert.Equal(7, AVGooglePlayInterface.posted.Count);
	}

	[Fact]
	public void BannersRatingAndAnalyticsAreLogged()
	{
		Game.Start();
		// Rating, then Play and escape back to the menu: the banner and the MainMenu page view are
		// each logged twice, at start and again on returning.
		Game.Run("tap RateButton", "tap PlayButton", "key escape");
		string log = Game.log.ToString();
		Assert.Contains("Rate me: popup shown", log);
		Assert.Equal(2, log.Split('\n').Count(line => line.Contains("banner shown")));
		Assert.Equal(2, log.Split('\n').Count(line => line.Contains("page view: MainMenu")));
		// One win of chapter 1's first mission must log both the kill event and the completion
		// event under Level1.
		Game.PlayChapter(1);
		Game.Win();
		Assert.Contains("Analytics event: GameStat / TargetKilled / Level1", Game.log.ToString());
		Assert.Contains("Analytics event: GamePlay / CompletedLevel / Level1", Game.log.ToString());
	}

	[Fact]
	public void ADeadTerroristDropsHisGunAndBleeds()
	{
		Game.Start();
		Game.PlayChapter(1);
		Transform target = Game.Find("Target").transform;
		// Expected z is -3 * 0.3 + 8 = 7.1, compared to 3 decimal places.
		Assert.Equal(-3f * 0.3f + 8f, target.position.z, 3);
		EnemyBehaviorController terrorist = Game.Get<EnemyBehaviorController>("Target");
		// Fading is switched on so that the sprite's alpha shows whether the target died.
		terrorist.shouldFadeOut = true;
		// while a linked character lives, the shot one neither dies nor fades
		terrorist.enemiesKill.enemiesToKill = new[] { Game.Get<EnemyBehaviorController>("Civilian") };
		Game.Shoot("Target");
		Game.Run("wait 2");
		Assert.Equal(1f, Game.Get<tk2dSprite>("TargetSprite").color.a);
		Assert.DoesNotContain("ACHIEVEMENT_ID_15", AVGooglePlayInterface.unlocked);
		// With the linked list emptied, the next shot kills the terrorist.
		terrorist.enemiesKill.enemiesToKill = new EnemyBehaviorController[0];
		Game.Shoot("Target");
		// The dropped gun is a clone of the GunFly prefab carrying the AK sprite.
		GameObject gun = Game.Find("GunFly(Clone)");
		Assert.Equal("gunAk", gun.GetComponent<tk2dSprite>().spriteName);
		Game.Run("wait 0.3");
		// 0.3 s after the kill the gun has moved up or down from its start. By 1.3 s it is partly
		// faded and the blood is playing; by 3.3 s both are gone.
		Assert.NotEqual(0f, gun.transform.localPosition.y);
		Game.Run("wait 1");
		Assert.InRange(gun.GetComponent<tk2dSprite>().color.a, 0.1f, 0.9f);
		Assert.True(Game.Get<ParticleSystem>("BloodSplat(Clone)").isPlaying);
		Assert.True(Game.Get<tk2dSprite>("TargetSprite").color.a < 0.01f);
		Game.Run("wait 2");
		Assert.True(gun == null);
		Assert.False(Game.Shown("BloodSplat(Clone)"));
		// 125.7 seconds is 2 minutes and 5.7 seconds; the fraction is dropped and the seconds
		// padded to two digits, giving 2:05.
		Assert.Equal("2:05", MathLibary.ConvertTextToFormat(125.7));
	}

	[Fact]
	public void TheDebugLevelButtonLoadsItsLevel()
	{
		Game.Start();
		// A non-zero levelID is set so the button can be seen to reset it to 0 and load Level1.
		LevelConstant.levelID = 5;
		Assert.False(Game.Shown("DebugPanel"));
		// a debug build shows the panel and its button, which hide themselves on start
		GameObject button = GameManager.Instance.playMenu.gameObject;
		// The parent panel is activated first: the button is active in the hierarchy, and so found
		// by GameObject.Find, only while its parent is too.
		button.transform.parent.gameObject.SetActive(true);
		button.SetActive(true);
		Game.Run("tap DebugLevelButton", "wait 1.5");
		Assert.Equal(0, LevelConstant.levelID);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(Game.Shown("Briefing"));
		Assert.False(Game.Shown("MainMenu"));
	}
}
