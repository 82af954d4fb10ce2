// Stand-in for the ad and billing SDK (AndroidSdk): each call prints one line. It answers unpaid: it
// never calls GetCoin or GetPackageResult back.
using UnityEngine;

public class AndroidSdk
{
	static void Call(string what) { Debug.Log("AndroidSdk." + what); }
	public static void ShowAll() { Call("ShowAll"); }
	public static void showBanner() { Call("showBanner"); }
	public static void closeBanner() { Call("closeBanner"); }
	public static void showTableScreen() { Call("showTableScreen"); }
	public static void showExitAD() { Call("showExitAD"); }
	public static void showDodingPackage(string obj) { Call("showDodingPackage " + obj); }
	public static void showDodingPay(string obj) { Call("showDodingPay " + obj); }
	public static void openReview(string obj) { Call("openReview " + obj); }
	public static void openBack(string obj) { Call("openBack " + obj); }
	public static void openShareGame(string obj) { Call("openShareGame " + obj); }
}
