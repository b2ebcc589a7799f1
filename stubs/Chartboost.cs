// Stand-in for the Chartboost ad plug-in, which can't be had here: it shows no ad, and writes each
// request, with its location, to the console.
namespace Prime31
{
	public static class Chartboost
	{
		public static void init(string androidId, string androidSignature, string iosId, string iosSignature, bool option)
		{
			System.Console.WriteLine("Chartboost: init");
		}

		public static void cacheInterstitial(string location)
		{
			System.Console.WriteLine("Chartboost: cacheInterstitial " + location);
		}

		public static void showInterstitial(string location)
		{
			System.Console.WriteLine("Chartboost: showInterstitial " + location);
		}

		public static void showMoreApps(string location)
		{
			System.Console.WriteLine("Chartboost: showMoreApps " + location);
		}
	}
}
