/*
 * Shows a Unity Ads ad only when ads aren't removed and one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class AdsManager : MonoBehaviour 
{
	public static void TryToShowAd()
	{
		if (!PurchaseManager.Ads_removed)
		{
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}
		}
	}
}
