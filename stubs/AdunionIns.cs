// Stand-in for the ad SDK: it shows no ad. Each call is kept in `calls` as "Method arg" and logged.
using System.Collections.Generic;
using UnityEngine;

public class AdunionIns
{
	public static AdunionIns Instance = new AdunionIns();
	public List<string> calls = new List<string>();

	void Record(string call)
	{
		calls.Add(call);
		Debug.Log(call);
	}

	public void InitAdunionInsCs() { Record("InitAdunionInsCs"); }
	public void ShowFullScreenAdCs(string place) { Record("ShowFullScreenAdCs " + place); }
	public void ShowBannerAdCs(int pos) { Record("ShowBannerAdCs " + pos); }
	public void CloseBannerAdCs() { Record("CloseBannerAdCs"); }
	public void DestroyAdsCs() { Record("DestroyAdsCs"); }
}
