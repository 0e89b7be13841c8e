// Stand-ins for the ad and analytics services (Google Mobile Ads, Chartboost, Facebook events):
// they print what they would show or send.
using System;
using System.Collections.Generic;

public static class GoogleMobileAdsScript
{
	public class InterstitialAd
	{
		internal bool loaded;

		public bool IsLoaded () { return loaded; }
	}

	public class BannerView
	{
		public void Show () { Console.WriteLine ("Ad: banner shown"); }
	}

	public static InterstitialAd interstitial = new InterstitialAd ();
	public static BannerView bannerView = new BannerView ();

	public static void RequestInterstitial () { interstitial.loaded = true; }

	public static void RequestBanner () { }

	// Showing uses the loaded interstitial up.
	public static void ShowInterstitial ()
	{
		if (!interstitial.loaded)
			return;
		interstitial.loaded = false;
		Console.WriteLine ("Ad: Google interstitial shown");
	}
}

namespace ChartboostSDK
{
	public static class CBLocation
	{
		public const string Default = "Default";
	}

	// Showing uses the cached ad up; with auto-cache on, another is cached at once.
	public static class Chartboost
	{
		static bool autoCache;
		static readonly HashSet<string> cache = new HashSet<string> ();

		public static void setAutoCacheAds (bool autoCacheAds) { autoCache = autoCacheAds; }

		public static void cacheInterstitial (string location) { cache.Add ("interstitial " + location); }

		public static void cacheMoreApps (string location) { cache.Add ("more apps " + location); }

		public static bool hasInterstitial (string location) { return cache.Contains ("interstitial " + location); }

		public static bool hasMoreApps (string location) { return cache.Contains ("more apps " + location); }

		public static void showInterstitial (string location) { Show ("interstitial " + location); }

		public static void showMoreApps (string location) { Show ("more apps " + location); }

		static void Show (string ad)
		{
			if (!cache.Remove (ad))
				return;
			Console.WriteLine ("Ad: Chartboost " + ad + " shown");
			if (autoCache)
				cache.Add (ad);
		}
	}
}

public static class FB
{
	public static void Event4Js (string eventName, string value)
	{
		Console.WriteLine ("Analytics: " + eventName + " " + value);
	}
}
