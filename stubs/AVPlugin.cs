// Stand-in for the AV plug-in (ads, in-app billing, Google Play, native dialogs; not on NuGet). No
// store, ad network or sign-in service is reached: each call logs what it would do. Billing answers
// unpaid: no prices come back, a purchase is refused and a restore restores nothing, unless a test's
// own call (PayForTests) lets it pay.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AVInAppID
{
	public string Name;
	public string AndroidID;
	public string iOSID;
	public string AmazonID;
	public string WindowsPhoneID;
	public string Display;
	public bool isConsumable;
	public string Price;
	public Action OnBought;
}

public class AVInAppUnity
{
	private static AVInAppUnity instance = new AVInAppUnity();
	private bool pays;

	public static AVInAppUnity Instance
	{
		get { return instance; }
	}

	// For tests only: the start never calls it.
	public void PayForTests(bool willPay)
	{
		pays = willPay;
	}

	public void RequestPurchasePrices()
	{
		Debug.Log("Billing: prices asked; no store answered");
	}

	public void RequestPurchase(AVInAppID item)
	{
		if (!pays)
		{
			Debug.Log("Billing: purchase of " + item.Name + " refused");
			return;
		}
		Debug.Log("Billing: " + item.Name + " bought");
		if (item.OnBought != null)
			item.OnBought();
	}

	public void RestorePurchases()
	{
		Debug.Log("Billing: restore asked; nothing restored");
	}
}

public enum AVAdPositionConfiguration
{
	eAdConfigBottomCenter
}

public class AVAdMobManager
{
	private static AVAdMobManager instance = new AVAdMobManager();

	public static AVAdMobManager Instance
	{
		get { return instance; }
	}

	public void CreateAdMobInterstitials()
	{
		Debug.Log("Ads: interstitials preloaded");
	}

	public void ShowAbMobIntersitial()
	{
		Debug.Log("Ads: interstitial shown");
	}

	public void ShowBannerWithConfiguration(AVAdPositionConfiguration configuration)
	{
		Debug.Log("Ads: banner shown at " + configuration);
	}
}

public class AVHouseAdManager
{
	private static AVHouseAdManager manager = new AVHouseAdManager();

	public static AVHouseAdManager Manager
	{
		get { return manager; }
	}

	public void GetXMLFromServer(bool show)
	{
		Debug.Log("House ads: list asked");
	}
}

// Sign-in stand-in: signing in always succeeds on this machine; unlocked achievements and posted
// scores are kept and logged.
public class AVGooglePlayInterface
{
	private static AVGooglePlayInterface instance = new AVGooglePlayInterface();
	private static bool signedIn;

	public static List<string> unlocked = new List<string>();
	public static List<KeyValuePair<string, float>> posted = new List<KeyValuePair<string, float>>();

	public static AVGooglePlayInterface Instance
	{
		get { return instance; }
	}

	public static void UnlockAchievement(string id)
	{
		unlocked.Add(id);
		Debug.Log("Google Play: achievement " + id + " unlocked");
	}

	public static void UpdateLeaderboard(string id, float score)
	{
		posted.Add(new KeyValuePair<string, float>(id, score));
		Debug.Log("Google Play: score " + score + " posted to " + id);
	}

	public static bool IsSignedIn()
	{
		return signedIn;
	}

	public static void ShowAchievements()
	{
		Debug.Log("Google Play: achievements shown");
	}

	public void SignIn(Action<bool> callback)
	{
		signedIn = true;
		Debug.Log("Google Play: signed in");
		if (callback != null)
			callback(true);
	}
}

public class AVRateMe
{
	public static void ShowRateMePopup(Action<bool> callback)
	{
		Debug.Log("Rate me: popup shown");
	}
}

public enum AVMsgBoxType
{
	OK,
	YES_NO
}

public enum AVMsgBoxResponse
{
	YES,
	NO
}

// A native dialog: the message is printed and a YES_NO box holds its callback until the player
// answers (Answer is the host's handle).
public class AVMsgBox
{
	private static Action<AVMsgBoxResponse> waiting;

	public static void Show(string title, string text)
	{
		waiting = null;
		Debug.Log("Message: " + title + ": " + text);
	}

	public static void Show(string title, string text, AVMsgBoxType type, Action<AVMsgBoxResponse> callback)
	{
		waiting = callback;
		Debug.Log("Message: " + title + ": " + text + (type == AVMsgBoxType.YES_NO ? " [yes/no]" : ""));
	}

	// Returns false when no box waits for an answer.
	public static bool Answer(AVMsgBoxResponse response)
	{
		Action<AVMsgBoxResponse> callback = waiting;
		waiting = null;
		if (callback == null)
			return false;
		callback(response);
		return true;
	}
}
