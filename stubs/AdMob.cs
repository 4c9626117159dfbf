// Stand-in for the AdMob plugin (can't be had here): there is no ad service; banners and interstitial requests are printed as "ads" lines and no ad is ever received.
using System;
using UnityEngine;

public enum AdMobBanner
{
	SmartBannerPortrait
}

public enum AdMobLocation
{
	BottonCenter
}

public static class AdMob
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	private static string[] testDevices = new string[0];
	private static bool bannerShown;

	static AdMob ()
	{
		Engine.Resetting += () => {
			testDevices = new string[0];
			bannerShown = false;
			interstitialReceivedAdEvent = null;
			interstitialFailedToReceiveAdEvent = null;
		};
	}

	public static void setTestDevices (string[] devices)
	{
		testDevices = devices;
	}

	public static void createBanner (string iosId, string androidId, AdMobBanner banner, AdMobLocation location)
	{
		bannerShown = true;
		Engine.Print("ads", "banner shown: " + banner + " at " + location + ", unit " + androidId + ", test devices " + string.Join(" ", testDevices));
	}

	public static void destroyBanner ()
	{
		Engine.Print("ads", bannerShown ? "banner removed" : "banner removed (none shown)");
		bannerShown = false;
	}

	/// <summary>
	/// Always false, so no interstitial is ever ready to show; the real plugin returns true once a
	/// requested interstitial has loaded.
	/// </summary>
	public static bool isInterstitalReady ()
	{
		return false;
	}

	public static void requestInterstital (string androidId, string iosId)
	{
		Engine.Print("ads", "interstitial requested: unit " + androidId + ", no ad received");
		if (interstitialFailedToReceiveAdEvent != null) {
			interstitialFailedToReceiveAdEvent("no ad");
		}
	}

	public static void displayInterstital ()
	{
		Engine.Print("ads", "no interstitial to display");
	}
}

public class AdMobAndroidManager
{
	public static event Action interstitialPresentingScreenEvent;

	static AdMobAndroidManager ()
	{
		Engine.Resetting += () => interstitialPresentingScreenEvent = null;
	}
}
