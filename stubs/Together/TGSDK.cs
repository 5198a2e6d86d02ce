// Stand-in for the TGSDK ad SDK: no ad network, only the four calls the game makes. An ad is
// ready once preloaded and is used up by showing it.
using System;

namespace Together
{
	public static class TGSDK
	{
		static bool adReady;

		public static void Initialize(string appId) { }

		public static void PreloadAd() { adReady = true; }

		public static bool CouldShowAd(string sceneId) { return adReady; }

		public static void ShowAd(string sceneId)
		{
			Console.WriteLine("[ad] shown for " + sceneId);
			adReady = false;
		}
	}
}
