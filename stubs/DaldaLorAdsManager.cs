// Stand-in for the ad, sign-in and share service: shows nothing, and prints one line a call.
using System;

public enum GameState { LEVEL_FAIL }

public class DaldaLorAdsManager {
	public static readonly DaldaLorAdsManager Instance = new DaldaLorAdsManager();

	public void ShowGplus() { Say("ShowGplus"); }
	public void HideGplus() { Say("HideGplus"); }
	public void ShowAppodeal() { Say("ShowAppodeal"); }
	public void ShowAd(GameState state) { Say("ShowAd " + state); }
	public void Share() { Say("Share"); }

	static void Say(string call) { Console.WriteLine("Ads: " + call); }
}
