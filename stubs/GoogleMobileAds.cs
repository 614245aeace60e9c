// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ads are fetched. A load reports loaded at
// once; show, hide and destroy are printed and kept in AdState.Showing. An interstitial or reward
// video stays open until the host closes it here, which fires the ad's events.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	/// <summary>What is on screen, and the host's way to close an open full-screen ad.</summary>
	public static class AdState
	{
		public static SortedSet<string> Showing = new SortedSet<string>();
		internal static InterstitialAd s_openInterstitial;

		internal static void Set(string ad, bool showing)
		{
			Console.WriteLine("[ads] " + ad + (showing ? " shown" : " hidden"));
			if (showing)
			{
				Showing.Add(ad);
			}
			else
			{
				Showing.Remove(ad);
			}
		}

		/// <summary>Closes the open interstitial, firing its closed event; false when none is open.</summary>
		public static bool CloseInterstitial()
		{
			InterstitialAd ad = s_openInterstitial;
			if (ad == null)
			{
				return false;
			}
			s_openInterstitial = null;
			Set("interstitial", false);
			ad.Closed();
			return true;
		}

		public static void Reset()
		{
			Showing.Clear();
			s_openInterstitial = null;
			RewardBasedVideoAd.s_instance = null;
		}
	}

	public static class MobileAds
	{
		public static void Initialize(string appId) { Console.WriteLine("[ads] initialized " + appId); }
	}

	public class AdRequest
	{
		public class Builder
		{
			/// <summary>
			/// The device id is ignored and Build returns an empty request, while the SDK's request
			/// would mark that device for test ads.
			/// </summary>
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(), MediumRectangle = new AdSize();
	}

	public enum AdPosition { Bottom, Center }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class BannerView
	{
		string m_name;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_name = (position == AdPosition.Bottom ? "bottom" : "middle") + " banner";
		}

		/// <summary>
		/// Unlike the SDK, which shows a banner as soon as it loads, loading here adds nothing to
		/// AdState.Showing; only Show does.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("[ads] " + m_name + " loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public void Show() { AdState.Set(m_name, true); }
		public void Hide() { AdState.Set(m_name, false); }
		/// <summary>
		/// This only prints, unlike the SDK, whose Destroy removes the banner, so a banner shown
		/// here stays in AdState.Showing.
		/// </summary>
		public void Destroy() { Console.WriteLine("[ads] " + m_name + " destroyed"); }
	}

	public class InterstitialAd
	{
		bool m_loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			m_loaded = true;
			Console.WriteLine("[ads] interstitial loaded");
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (m_loaded)
			{
				m_loaded = false;
				AdState.s_openInterstitial = this;
				AdState.Set("interstitial", true);
			}
		}

		public void Destroy() { Console.WriteLine("[ads] interstitial destroyed"); }

		internal void Closed() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
	}

	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd s_instance;
		bool m_loaded;

		public static RewardBasedVideoAd Instance
		{
			get { return s_instance ?? (s_instance = new RewardBasedVideoAd()); }
		}

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdLoaded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			m_loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return m_loaded; }
		public string MediationAdapterClassName() { return "stand-in"; }

		public void Show()
		{
			if (!m_loaded)
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "not loaded" });
				return;
			}
			m_loaded = false;
			AdState.Set("reward video", true);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Host: closes the video; a watched one also rewards, before or after the close.</summary>
		public void Close(bool watched, bool rewardFirst)
		{
			AdState.Set("reward video", false);
			if (watched && rewardFirst)
			{
				OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			}
			OnAdClosed?.Invoke(this, EventArgs.Empty);
			if (watched && !rewardFirst)
			{
				OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			}
		}
	}
}
