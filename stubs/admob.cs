// Stand-in for the AdMob plugin, a host that is not rebuilt here: no network and no real ads.
// It prints what it would show; loadInterstitial makes one interstitial ready at once.
using System;

namespace admob
{
	public enum AdSize { Banner }
	public enum AdPosition { TOP_CENTER }

	public class Admob
	{
		static Admob instance;
		bool ready;

		public static Admob Instance() => instance ??= new Admob();
		public void initAdmob(string bannerId, string interstitialId) => Console.WriteLine("ads: started");
		public void loadInterstitial() => ready = true;
		public bool isInterstitialReady() => ready;
		public void showInterstitial()
		{
			Console.WriteLine("ads: interstitial shown");
			ready = false;
		}
		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name) =>
			Console.WriteLine($"ads: banner {name} at {position}");
	}
}
