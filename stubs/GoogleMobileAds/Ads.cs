// Stand-in for the mobile ads SDK (GoogleMobileAds.Api), an ad service that is not rebuilt here. No
// network: a loaded ad is one that LoadAd was called for, and showing an interstitial raises its
// opened, closing and closed events at once, as if the player dismissed it.
using System;

namespace GoogleMobileAds
{
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public enum Gender { Male }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public abstract class Ad
	{
		protected bool loaded;

		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }

		protected void ShowAndDismiss()
		{
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		bool visible = true;

		/// <summary>A loaded banner shows until it is hidden.</summary>
		public bool IsShown { get { return loaded && visible; } }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void Show() { visible = true; }
		public void Hide() { visible = false; }
	}

	public class InterstitialAd : Ad
	{
		/// <summary>How many interstitials were shown, for whoever plays the player.</summary>
		public static int Shown;

		public InterstitialAd(string adUnitId)
		{
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			Shown++;
			ShowAndDismiss();
		}
	}
}

namespace Tutela
{
	/// <summary>Stand-in for the analytics SDK: it only remembers that it was initialised.</summary>
	public static class TutelaSDK
	{
		public static int Initialised;

		public static void InitializeWithAPIKey(string key) { Initialised++; }
	}
}
