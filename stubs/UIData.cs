// Stand-in for the ad service: shows no ad, says what it was asked, and a rewarded video counts as watched to the end.
using System;

public class UIData {
	public static UIData _Instance = new UIData();

	public void ShowAd(string mode) {
		Console.WriteLine("ad: " + mode);
	}
	public void ShowAdXX(Action reward) {
		Console.WriteLine("ad: rewarded video watched");
		reward();
	}
	public void hideAdBN() {
		Console.WriteLine("ad: banner hidden");
	}
}
