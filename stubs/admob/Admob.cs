// Stand-in for the AdMob ad plug-in (admob): no ad service is reached; each call prints what it would show
// or remove, and one interstitial becomes ready when it is loaded.
using UnityEngine;

namespace admob
{
	public enum AdSize { Banner }
	public enum AdPosition { TOP_CENTER }

	public class Admob
	{
		static readonly Admob instance = new Admob ();
		bool interstitialReady;

		public static Admob Instance () => instance;

		public void initAdmob (string bannerID, string fullID) => Debug.Log ("ads started: banner " + bannerID + ", interstitial " + fullID);

		public void loadInterstitial () => interstitialReady = true;

		public bool isInterstitialReady () => interstitialReady;

		public void showInterstitial ()
		{
			interstitialReady = false;
			Debug.Log ("interstitial shown");
		}

		public void showBannerRelative (AdSize size, AdPosition position, int marginY) => Debug.Log ("banner shown: " + size + " at " + position);

		public void removeBanner () => Debug.Log ("banner removed");
	}
}
