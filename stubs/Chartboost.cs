// Stand-in for the Chartboost ad service and Upsight analytics (services, not rebuilt): an
// interstitial that can be clicked (the host's adclick), paused for confirmation when asked to, and
// an age gate answer. No network.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		static bool _pauseClick, _showing, _paused;
		public static event Action<CBLocation> didPauseClickForConfirmation;

		public static void setShouldPauseClickForConfirmation(bool shouldPause) { _pauseClick = shouldPause; }
		public static void setAutoCacheAds(bool autoCacheAds) { }

		public static void showInterstitial(CBLocation location)
		{
			_showing = true;
			Debug.Log("ad: interstitial shown");
		}

		/// <summary>The player taps the interstitial.</summary>
		public static void click()
		{
			if (!_showing) return;
			if (!_pauseClick) { close("ad: continues to the advertiser"); return; }
			_paused = true;
			Debug.Log("ad: click paused for confirmation");
			if (didPauseClickForConfirmation != null) didPauseClickForConfirmation(CBLocation.Default);
		}

		public static void didPassAgeGate(bool pass)
		{
			if (!_paused) return;
			_paused = false;
			close(pass ? "ad: age gate passed, continues to the advertiser" : "ad: age gate not passed, closed");
		}

		static void close(string message)
		{
			_showing = false;
			Debug.Log(message);
		}

		public static void reset() { _pauseClick = _showing = _paused = false; didPauseClickForConfirmation = null; }
	}
}

public static class Upsight
{
	public static void init() { }
}
