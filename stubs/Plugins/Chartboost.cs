// Stand-in for the Chartboost ads SDK: ads are cached at once and never shown; the events of a show fire on a later frame.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string m_Name;

		private CBLocation(string name)
		{
			m_Name = name;
		}

		public override string ToString()
		{
			return m_Name;
		}
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		private static readonly HashSet<CBLocation> s_Interstitials = new HashSet<CBLocation>();
		private static readonly HashSet<CBLocation> s_Videos = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location)
		{
			// The ad counts as cached at once in this stub; Chartboost loads it first and reports
			// when ready.
			s_Interstitials.Add(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return s_Interstitials.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!s_Interstitials.Remove(location))
				return;
			NextFrame.Run(() =>
			{
				if (didDismissInterstitial != null) didDismissInterstitial(location);
				if (didCloseInterstitial != null) didCloseInterstitial(location);
			});
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			s_Videos.Add(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!s_Videos.Remove(location))
				return;
			NextFrame.Run(() =>
			{
				// The reward is always 0 in this stub, where Chartboost passes the reward amount
				// set for the location.
				if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
			});
		}
	}
}
