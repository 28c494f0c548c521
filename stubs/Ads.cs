// Stand-ins for the Chartboost and Heyzap ad SDKs: they log what they would show.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init(string appId, string appSignature)
		{
		}

		public static void showInterstitial(string location)
		{
			Debug.Log("ad: Chartboost interstitial " + location);
		}
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int options)
	{
	}
}

public static class HZInterstitialAd
{
	public static void show()
	{
		show("default");
	}

	public static void show(string tag)
	{
		Debug.Log("ad: Heyzap interstitial " + tag);
	}
}
