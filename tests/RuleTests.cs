/*
 * Each fact drives the game through the Game harness and checks one gameplay rule across several
 * screens. Game.Start takes an optional delegate that seeds PlayerPrefs or static values, Game.Run
 * replays scripted taps, keys, drags and waits, and the assertions read back the log, shown
 * screens, UI text and saved prefs. Steps within a test depend on the state that earlier steps
 * left behind, so their order matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules those tests rest on, related cases grouped.
public class RuleTests
{
	[Fact]
	public void ChaptersUnlockByPreviousChapterStarsWeaponAndSilencerInThatOrder()
	{
		Game.Start(delegate {
			// Each chapterplay key holds a chapter's stars, so one star in each of two chapters
			// gives the 2 stars reported below.
			PlayerPrefs.SetInt("chapterplay0", 1);
			PlayerPrefs.SetInt("chapterplay1", 1);
		});
		// chapter 6 lacks both the previous chapter and the stars: the previous chapter is named
		Game.Run("tap PlayButton", "tap Chapter6");
		Assert.EndsWith("Chapter Requirement: Complete Previous Chapter to Unlock", Game.log.ToString().Trim());
		// Chapter 2 has been played, so only the star check is left: it needs 4 and 1 + 1 = 2 are
		// held.
		Game.Run("tap Chapter3");
		Assert.EndsWith("You Need 4 Stars. You Only Have: 2 Stars. Replay and Master Chapters to Earn More Stars", Game.log.ToString().Trim());
		// Three stars in each of chapters 1 to 4 give 12 stars, so chapters 4 and 5 get past the
		// chapter and star checks to their gun and silencer questions.
		Game.Start(delegate {
			for (int i = 0; i < 4; i++)
				PlayerPrefs.SetInt("chapterplay" + i, 3);
		});
		Game.Run("tap PlayButton");
		Game.Run("tap Chapter5");
		Assert.EndsWith("You Need a Silenced Weapon [yes/no]", Game.log.ToString().Trim());
		// Declining the silencer prompt keeps the player on chapter select.
		Game.Run("no");
		Assert.True(Game.Shown("ChapterSelect"));
		Game.Run("tap Chapter4");
		Assert.EndsWith("Dont Own Marksman. Go to Gun Store? [yes/no]", Game.log.ToString().Trim());
		// Accepting opens the store without loading a level.
		Game.Run("yes");
		Assert.True(Game.Shown("GunStore"));
		Assert.False(Game.Shown("Level"));
		// with the gun owned the chapter plays, and the gun is equipped
		PlayerPrefs.SetInt("gunown2", 1);
		// Escape goes back from the store, and the wait lets the level load. Chapter N mission M
		// is level (N - 1) × 6 + (M - 1), so chapter 4's first mission is 3 × 6 = 18.
		Game.Run("key escape", "tap Chapter4", "wait 1.5");
		Assert.Equal(18, LevelConstant.levelID);
		Assert.Equal(2, GameManager.Instance.gunStats.GetEquippedGun());
	}

	[Fact]
	public void FailsDecideTheStarsAndAReplayPaysAShare()
	{
		Game.Start();
		Game.PlayChapter(1);
		// One fail here sets the result: two stars, "Good Job" and the full $100.
		Game.LoseAndRetry("RetryButton");
		Game.Win();
		Assert.Equal("Good Job", Game.Text("TimeText"));
		Assert.True(Game.Shown("WinStar2"));
		Assert.False(Game.Shown("WinStar3"));
		Assert.Equal("Reward $100", Game.Text("MoneyEarnt"));
		// missionplay0 keeps mission 1's stars.
		Assert.Equal(2, PlayerPrefs.GetInt("missionplay0"));
		Assert.DoesNotContain("Rate me", Game.log.ToString());
		// a replay with the same fail pays 10% and asks for a rating, once
		Game.Run("tap WinMissions", "tap Mission1", "wait 1", "tap StartButton", "wait 0.5");
		Game.Win();
		Assert.Equal("Reward $10", Game.Text("MoneyEarnt"));
		// 100 from the first win plus 10% of 100.
		Assert.Equal(110, PlayerPrefs.GetInt("Coins"));
		Assert.Contains("Rate me: popup shown", Game.log.ToString());
		// three fails leave one star: 5%; the third win shows an interstitial
		Game.Run("tap WinMissions", "tap Mission1", "wait 1", "tap StartButton", "wait 0.5");
		Game.LoseAndRetry("RetryButton");
		// The first play's fail plus these two make three, so the second loss brings up the weapon
		// offer and its own retry button.
		Game.LoseAndRetry("LoseWeaponRetry");
		Game.Win();
		Assert.Equal("Poor Effort :(", Game.Text("TimeText"));
		Assert.Equal("Reward $5", Game.Text("MoneyEarnt"));
		// The earlier two stars are kept over this one-star result.
		Assert.Equal(2, PlayerPrefs.GetInt("missionplay0"));
		Assert.Single(Game.log.ToString().Split('\n'), line => line.Contains("Rate me"));
		Assert.Single(Game.log.ToString().Split('\n'), line => line.Contains("interstitial shown"));
		// a flawless replay pays 20%
		Game.Run("tap WinMissions", "tap Mission1", "wait 1", "tap StartButton", "wait 0.5", "tap PauseButton", "tap MenuButton");
		Game.PlayChapter(1);
		Game.Win();
		Assert.Equal("Reward $20", Game.Text("MoneyEarnt"));
		// The flawless run raises the saved stars from 2 to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("missionplay0"));
	}

	[Fact]
	public void EveryThirdLossOffersTheLevelsSpecialGunUnlessOwned()
	{
		Game.Start();
		Game.PlayChapter(1);
		Game.LoseAndRetry("RetryButton");
		Game.LoseAndRetry("RetryButton");
		// Shooting the civilian is the third loss, and the wait lets the lose screen appear.
		Game.Shoot("Civilian");
		Game.Run("wait 1.2");
		Assert.Equal(3, GameManager.Instance.chapterComplete.GetFails(0));
		Assert.True(Game.Shown("LoseWeapon"));
		Assert.False(Game.Shown("LoseRetry"));
		Assert.Equal("... Party Pooper", Game.Text("LoseGunName"));
		// The offer for level 0 is gun index 7, whose sprite is named gun8; owning it is what
		// gunown7 sets below.
		Assert.Equal("gun8", Game.Get<tk2dSprite>("LoseGunSprite").spriteName);
		PlayerPrefs.SetInt("gunown7", 1);
		// Three more losses bring the count to six, again a multiple of three, but the gun is
		// owned now, so the plain retry screen is shown.
		Game.Run("tap LoseWeaponRetry", "wait 1.5", "tap StartButton", "wait 0.5");
		Game.LoseAndRetry("RetryButton");
		Game.LoseAndRetry("RetryButton");
		Game.Shoot("Civilian");
		Game.Run("wait 1.2");
		Assert.True(Game.Shown("LoseRetry"));
		Assert.False(Game.Shown("LoseWeapon"));
		// a new chapter play starts its fails again
		Game.Run("tap RetryButton", "wait 1.5", "tap StartButton", "wait 0.5", "tap PauseButton", "tap MenuButton");
		Game.PlayChapter(1);
		Assert.Equal(0, GameManager.Instance.chapterComplete.GetFails(0));
	}

	[Fact]
	public void CompletingEveryOtherAchievementCompletesAll()
	{
		Game.Start(delegate {
			for (int i = 0; i < 21; i++)
				PlayerPrefs.SetInt("0x3x" + i, 1);
		});
		// With flags 0 to 20 set, one flag is still missing, so the final achievement is not
		// reported at start.
		Assert.DoesNotContain("ACHIEVEMENT_ID_23", AVGooglePlayInterface.unlocked);
		Game.PlayChapter(1);
		Game.Shoot("Civilian");
		// Skip(21) passes over the 21 saved achievements reported at start. The civilian shot
		// earns ID_22, which completes the set, so ID_23 follows and its flag 22 is saved.
		Assert.Equal(new[] { "ACHIEVEMENT_ID_22", "ACHIEVEMENT_ID_23" }, AVGooglePlayInterface.unlocked.Skip(21));
		Assert.Equal(1, PlayerPrefs.GetInt("0x3x22"));
		// saved flags that already hold every other one complete it on start
		Game.Start(delegate {
			for (int i = 0; i < 22; i++)
				PlayerPrefs.SetInt("0x3x" + i, 1);
		});
		Assert.Contains("ACHIEVEMENT_ID_23", AVGooglePlayInterface.unlocked);
	}

	[Fact]
	public void BackPopsTheLastScreenOrFallsBackToTheMainMenu()
	{
		Game.Start();
		Game.Run("tap PlayButton", "tap Chapter1", "wait 1.5");
		// The chapter leads on to the briefing, so the gun menu shows a Next button.
		Assert.Equal("buttonNext", Game.Get<tk2dSprite>("GunMenuNext").spriteName);
		Game.Run("tap GunMenuStore", "key escape");
		Assert.True(Game.Shown("GunMenu"));
		Assert.False(Game.Shown("GunStore"));
		// the chapter put the briefing under the gun menu
		Game.Run("tap GunMenuNext");
		Assert.True(Game.Shown("Briefing"));
		Assert.Equal(new[] { "MainMenu" }, ButtonBackScreen.lastMenu.Select(menu => menu.name));
		// With the stack emptied, the later escape has nothing to pop.
		ButtonBackScreen.lastMenu.Clear();
		Game.Run("tap StartButton", "tap PauseButton", "tap MenuButton", "tap CoinsButton");
		ButtonBackScreen.lastMenu.Clear();
		// The stack is empty here, so escape falls back to the main menu and does not stay on
		// CoinPacks.
		Game.Run("key escape");
		Assert.True(Game.Shown("MainMenu"));
		Assert.False(Game.Shown("CoinPacks"));
	}

	[Fact]
	public void AWaveContinueIsRefusedUnlessBillingPaysThenResumesTheWave()
	{
		Game.Start(delegate {
			PlayerPrefs.SetInt("chapterplay0", 3);
			PlayerPrefs.SetInt("chapterplay1", 3);
		});
		// Chapter 3 mission 6 is level 2 × 6 + 5 = 17, a wave level.
		Game.PlayMission(3, 6);
		Game.Run("tap ZoomButton", "wait 4.5");
		Game.Shoot(GameObject.FindObjectsOfType<EnemyBehaviorController>()[0].gameObject);
		// The loop polls for the wave loss for up to 60 seconds.
		for (int i = 0; i < 120 && !Game.Shown("LoseWaveScreen"); i++)
			Game.Run("wait 0.5");
		Assert.True(Game.Shown("LoseWaveScreen"));
		int dead = WaveSpawner.enemiesDead;
		int spawned = WaveSpawner.enemiesSpawned;
		Assert.Equal(1, dead);
		Assert.Equal(1, GameManager.Instance.chapterComplete.GetFails(17));
		// Billing has not been set to pay, so the continue is refused and the lose screen stays.
		Game.Run("tap ContinueButton", "wait 3.5");
		Assert.Contains("Billing: purchase of Continue refused", Game.log.ToString());
		Assert.True(Game.Shown("LoseWaveScreen"));
		AVInAppUnity.Instance.PayForTests(true);
		Game.Run("tap ContinueButton", "wait 3.5");
		Assert.False(Game.Shown("LoseWaveScreen"));
		Assert.True(Game.Shown("GameScreen"));
		// The continue resumes the wave: the dead and spawned counts stay the same, and only the
		// enemies still alive remain in the scene.
		Assert.Equal(dead, WaveSpawner.enemiesDead);
		Assert.Equal(spawned, WaveSpawner.enemiesSpawned);
		Assert.Equal(spawned - dead, GameObject.FindObjectsOfType<EnemyBehaviorController>().Length);
		Assert.Equal(0, GameManager.Instance.chapterComplete.GetFails(17));
	}

	[Fact]
	public void LevelStatsHoldsOneRowALevel()
	{
		Game.Start();
		LevelStats stats = GameManager.Instance.levelStats;
		// Six chapters of six levels give 36 rows.
		Assert.Equal(36, stats.levelSceneName.Distinct().Count());
		Assert.Equal(36, stats.levelRetryHelper.Count);
		// Each wave level is the sixth mission of chapters 3 to 6.
		Assert.Equal(new[] { 17, 23, 29, 35 }, Enumerable.Range(0, 36).Where(i => stats.isWaveLevel[i]));
		Assert.Equal(0, stats.waveEnemies[16]);
		Assert.True(stats.waveEnemies[17] > 0);
		// Levels 0 to 23, chapters 1 to 4, have no wind, and level 24 is the first with wind.
		Assert.All(stats.levelWind.Take(24), wind => Assert.Equal(0, wind));
		Assert.NotEqual(0, stats.levelWind[24]);
		Assert.Equal(0, stats.levelThreeFailsMax[0]);
		Assert.Equal(1, stats.levelThreeStarMisses[0]);
		Assert.All(stats.specialToShow, gun => Assert.False(GameManager.Instance.gunStats.canBuyWithCoins[gun]));
	}

	[Fact]
	public void DraggingAimsAndSilencedShotsReloadAfterTheirClipWithoutAlerting()
	{
		Game.Start(delegate {
			// With the accelerometer off, aiming is done by touch.
			PlayerPrefs.SetInt("AccelermoterEnabled", 0);
			PlayerPrefs.SetInt("gunown3", 1);
			PlayerPrefs.SetInt("gunequipped", 3);
		});
		Game.PlayChapter(1);
		Assert.True(Game.Shown("ShootTouch"));
		Transform reticule = Game.Find("GunReticule").transform;
		float startX = reticule.position.x;
		Game.Run("drag 200 0");
		// A 200-pixel drag moves the reticule 2 to 4 world units, and releasing the drag fires a
		// silenced shot.
		Assert.InRange(reticule.position.x - startX, 2f, 4f);
		Assert.True(Game.Playing("silenced1"));
		for (int shot = 2; shot <= 8; shot++)
			Game.Run("wait 1.1", "drag 0 0");
		Assert.Equal(8, GameStats.shotsMissed);
		// The silenced shots leave the target not attacking.
		Assert.NotEqual(EnemyBehaviorController.Behaviors.AttackPlayer, Game.Get<EnemyBehaviorController>("Target").GetBehavior());
		Assert.False(Game.Playing("reload2"));
		Game.Run("wait 1");
		// The first clip holds 8 shots: its reload starts about a second after the eighth shot.
		Assert.True(Game.Playing("reload2"));
		// the next clip reloads after shot 16, not 15
		for (int shot = 9; shot <= 15; shot++)
			Game.Run("wait 1.1", "drag 0 0");
		Game.Run("wait 1");
		Assert.False(Game.Playing("reload2"));
		// The sixteenth shot ends the second clip.
		Game.Run("wait 0.1", "drag 0 0", "wait 1");
		Assert.True(Game.Playing("reload2"));
	}

	[Fact]
	public void AHeldTiltStaysAPingPongPatrolTurnsBackAndTheFiftiethTargetIsFiftyDown()
	{
		Game.Start(delegate {
			// The win below makes this the fiftieth target, which sets achievement flag 16.
			GameStats.targetsEliminated = 49;
			Host.SetAcceleration(new Vector3(0f, -0.32f, 0f));
		});
		Game.PlayChapter(1);
		// started at -0.32, the neutral tilt is the -0.5 band's: only the scope sways
		Host.SetAcceleration(new Vector3(0f, -0.5f, 0f));
		Transform reticule = Game.Find("GunReticule").transform;
		float startY = reticule.position.y;
		Game.Run("wait 1");
		Assert.InRange(reticule.position.y - startY, -0.5f, 0.5f);
		// the patrol walks to its far end and back
		EnemyBehaviorController civilian = Game.Get<EnemyBehaviorController>("Civilian");
		civilian.patrolSettings.usePingPongPatrol = true;
		// The loop waits up to 3 more seconds for the patrol to reach its far end near x = -5.1.
		Game.Run("wait 7");
		for (int i = 0; i < 30 && civilian.transform.position.x > -5.1f; i++)
			Game.Run("wait 0.1");
		Game.Run("wait 0.5");
		Assert.Equal(EnemyBehaviorController.Behaviors.Patrol, civilian.GetBehavior());
		// After the extra half second the civilian is walking back and is still on patrol.
		Assert.InRange(civilian.transform.position.x, -5.1f, -4f);
		Game.Win();
		Assert.Equal(1, PlayerPrefs.GetInt("0x3x16"));
	}

	[Fact]
	public void TheShotDriftsWithTheWindAndDropsWithDistance()
	{
		Game.Start(delegate {
			for (int i = 0; i < 4; i++)
				PlayerPrefs.SetInt("chapterplay" + i, 3);
			PlayerPrefs.SetInt("gunown3", 1);
			PlayerPrefs.SetInt("gunequipped", 3);
		});
		Game.PlayMission(5, 6);
		// Chapter 5 mission 6 is level 4 × 6 + 5 = 29.
		Assert.Equal(29, LevelConstant.levelID);
		Assert.StartsWith("W: +", Game.Text("WindHUD"));
		Assert.Equal("D: 510", Game.Text("DistanceHUD"));
		Game.Run("tap ZoomButton", "wait 0.3");
		Vector3 aim = Game.Find("GunReticule").transform.position;
		Game.Fire();
		// The grass puff marks where the shot landed.
		Vector3 dust = Game.Find("GrassWave(Clone)").transform.position;
		// wind 3 blowing by 1: (3 ± 1) × 0.11 across; distance 510: 5.1 × 0.11 down; ± 0.1 spread
		Assert.InRange(dust.x - aim.x, 0.12f, 0.55f);
		// Down: 5.1 × 0.11 = 0.561, and the 0.1 spread gives about 0.46 to 0.66.
		Assert.InRange(aim.y - dust.y, 0.46f, 0.67f);
	}
}
