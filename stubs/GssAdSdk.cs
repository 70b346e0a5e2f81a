// Stand-in for the GssAdSdk ad service SDK: no ad network here. It keeps what the game asks, in order, in
// MelrovikAds.calls, and shows nothing. The remote config can't be reached, so the network handler always fails.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GssAdSdk
{
	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour
	{
		public abstract void NetworkCallFailure(string errorMsg);
		public abstract void NetworkCallSuccess(string data);
	}

	public class NetworkHandler
	{
		readonly GSSNetworkHandlerDelegate handlerDelegate;
		public NetworkHandler(GSSNetworkHandlerDelegate handlerDelegate) { this.handlerDelegate = handlerDelegate; }
		internal void RequestConfig() { handlerDelegate.NetworkCallFailure("no ad server can be reached here"); }
	}

	public static class MelrovikAds
	{
		public const int BannerTopLeftPosition = 0;
		public static bool melrovikAdsSdk_initialized;
		/// <summary>What was asked, in order.</summary>
		public static readonly List<string> calls = new List<string>();
		/// <summary>False unless a test's own call sets it.</summary>
		public static bool videoAdAvailable;

		public static void setConfig(bool debug, string packageName, string appName, string version, NetworkHandler handler)
		{
			calls.Add("setConfig " + packageName);
			handler.RequestConfig();
		}
		public static void init(string data) { calls.Add("init"); melrovikAdsSdk_initialized = true; }
		public static void getBanner(string screen, int position, bool flag) { calls.Add("getBanner " + screen); }
		public static void destroyBanners() { calls.Add("destroyBanners"); }
		public static void logScreen(string screen) { calls.Add("logScreen " + screen); }
		public static void getInterestitial(string screen) { calls.Add("getInterestitial " + screen); }
		public static void getExitAd(string screen) { calls.Add("getExitAd " + screen); }
		public static bool isVideoAdAvailable() { return videoAdAvailable; }
		public static void showVideoAd(Action<bool> callback) { calls.Add("showVideoAd"); }
		public static void removeAllAds() { PlayerPrefs.SetInt("AllAdsRemoved", 1); }
		public static bool areAllAdsRemoved() { return PlayerPrefs.GetInt("AllAdsRemoved") == 1; }
		public static void onApplicationQuit() { calls.Add("onApplicationQuit"); }
		public static void onApplicationPause(bool paused) { calls.Add("onApplicationPause"); }
		public static void onApplicationResume() { calls.Add("onApplicationResume"); }
	}
}
