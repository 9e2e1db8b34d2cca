// Stand-in for the Heyzap ad SDK (namespace Heyzap): shows no ad, prints one line naming the ad it would show.
using System;

namespace Heyzap
{
	public class HZBannerShowOptions
	{
		public string Position;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions (HZBannerShowOptions options)
		{
			Console.WriteLine ("Heyzap: banner ad at the " + options.Position);
		}
	}

	public static class HZInterstitialAd
	{
		public static void Show ()
		{
			Console.WriteLine ("Heyzap: interstitial ad");
		}
	}

	public static class HZIncentivizedAd
	{
		public static void Show ()
		{
			Console.WriteLine ("Heyzap: rewarded video ad");
		}
	}
}
