using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the player does, from a fresh install: the statics that a session keeps back
// to their first values, no saved data, and the log captured.
public static class Game
{
	public static StringWriter log;

	public static void Start(Action saved = null)
	{
		foreach (FieldInfo field in typeof(GameStats).GetFields())
			field.SetValue(null, 0);
		ButtonBackScreen.lastMenu.Clear();
		GameManager.isWaveLevel = true;
		GameManager.isLoadingLevel = false;
		GameManager.retryTimes = 0;
		GameManager.hasFinishedLevel = false;
		GameManager.isReplayingLevel = false;
		AdMobAdvert.hasLoadedAds = false;
		LevelConstant.chapterID = 0;
		LevelConstant.levelID = 0;
		ButtonWaveZoom.isInZoomMode = true;
		AVInAppUnity.Instance.PayForTests(false);
		AVGooglePlayInterface.unlocked.Clear();
		AVGooglePlayInterface.posted.Clear();
		typeof(AVGooglePlayInterface).GetField("signedIn", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Host.SetAcceleration(Vector3.zero);
		PlayerPrefs.DeleteAll();
		if (saved != null)
			saved();
		log = new StringWriter();
		Console.SetOut(log);
		Scenes.Register();
		Application.LoadLevel("Main");
		Player.Wait(0.5f);
	}

	// Runs the player's typed commands; a script that threw fails the test.
	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Player.Run(command);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static string Text(string name)
	{
		return Get<tk2dTextMesh>(name).text;
	}

	public static bool Playing(string clip)
	{
		foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
		{
			if (source.isPlaying && source.clip.name == clip)
				return true;
		}
		return false;
	}

	// Chapter select, the chapter's first mission, its gun menu, the briefing, then play.
	public static void PlayChapter(int chapter)
	{
		Run("tap PlayButton", "tap Chapter" + chapter, "wait 1.5", "tap GunMenuNext", "tap StartButton", "wait 0.5");
	}

	// A mission picked from the gun menu's mission list, then play.
	public static void PlayMission(int chapter, int mission)
	{
		Run("tap PlayButton", "tap Chapter" + chapter, "wait 1.5", "tap GunMenuMissions", "tap Mission" + mission, "wait 1", "tap StartButton", "wait 0.5");
	}

	// Shoots the civilian, waits for the lose screen, retries and starts again.
	public static void LoseAndRetry(string retryButton)
	{
		Shoot("Civilian");
		Run("wait 1.2", "tap " + retryButton, "wait 1.5", "tap StartButton", "wait 0.5");
	}

	// Tilts the device until the reticule sits where a shot lands on the named character's
	// collider (the shot drops with the level's distance) and the character moves slower than a
	// car, so that the collider does not jump when it gets out before the shot, then taps to fire.
	public static void Shoot(string name)
	{
		Shoot(GameObject.Find(name));
	}

	public static void Shoot(GameObject target)
	{
		BoxCollider box = target.GetComponent<BoxCollider>();
		float drop = GameManager.Instance.levelStats.levelDistance[LevelConstant.levelID] * 0.0011f;
		Transform reticule = GameObject.Find("GunReticule").transform;
		Vector3 last = Vector3.zero;
		for (int i = 0; i < 300; i++)
		{
			Vector3 aim = target.transform.position + Vector3.Scale(target.transform.lossyScale, box.center) + new Vector3(0f, drop, 0f);
			Vector3 miss = aim - reticule.position;
			if (Math.Abs(miss.x) < 0.05f && Math.Abs(miss.y) < 0.05f && Vector3.Distance(aim, last) < 0.03f)
				break;
			last = aim;
			Host.SetAcceleration(new Vector3(Math.Clamp(miss.x / 0.12f, -1f, 1f), Math.Clamp(miss.y / 0.08f, -1f, 1f), 0f));
			Player.Frames(1);
		}
		Host.SetAcceleration(Vector3.zero);
		Fire();
	}

	// Shoots the target and waits for the win screen and its stars.
	public static void Win()
	{
		Shoot("Target");
		Run("wait 4");
	}

	// A touch on the scene, away from the HUD: the release fires.
	public static void Fire()
	{
		Run("tap Ground");
	}
}
