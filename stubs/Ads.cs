// Stand-in for the ad services: AdMob's banner holds adCheck and shows nothing; Unity Ads reports
// a rewarded video as watched to its callback, and no ad is shown.
using System;
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
	public string adCheck;
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("ad " + placementId + " watched");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
