// Stand-in for Plugin.MtAdmob, the advert service, which is not served here. A rewarded advert
// loads at once; showing it plays nothing and ends it. The banner view draws nothing.
using System;
using Xamarin.Forms;

namespace MarcTron.Plugin
{
	public interface IMTAdmob
	{
		event EventHandler OnRewardedVideoAdLoaded;
		event EventHandler OnRewardedVideoAdFailedToLoad;
		event EventHandler OnRewardedVideoAdClosed;
		event EventHandler OnRewardedVideoAdCompleted;

		void LoadRewardedVideo(string adUnit);
		bool IsRewardedVideoLoaded();
		void ShowRewardedVideo();
	}

	public static class CrossMTAdmob
	{
		public static IMTAdmob Current { get; } = new MTAdmob();
	}

	class MTAdmob : IMTAdmob
	{
		bool _loaded;

		public event EventHandler OnRewardedVideoAdLoaded;
		public event EventHandler OnRewardedVideoAdFailedToLoad;
		public event EventHandler OnRewardedVideoAdClosed;
		public event EventHandler OnRewardedVideoAdCompleted;

		public void LoadRewardedVideo(string adUnit)
		{
			_loaded = true;
			OnRewardedVideoAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsRewardedVideoLoaded()
		{
			return _loaded;
		}

		public void ShowRewardedVideo()
		{
			_loaded = false;
			OnRewardedVideoAdCompleted?.Invoke(this, EventArgs.Empty);
			OnRewardedVideoAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace MarcTron.Plugin.Controls
{
	public class MTAdView : View
	{
		public bool PersonalizedAds { get; set; }
	}
}
