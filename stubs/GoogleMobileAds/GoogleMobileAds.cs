// Stand-in for the Google Mobile Ads plugin's Api types that AdMob.cs uses (AdPosition and the
// Common interfaces are in src/). There is no ad network: a load succeeds at once and a shown
// interstitial is closed at once, each through the same events a real ad raises.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request) { EngineHost.Output("ad banner shown"); }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			EngineHost.Output("ad interstitial shown");
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}
}
