// Stand-in for the AdMob ads plug-in: no ad service, it prints the banner shown or removed.
using UnityEngine;

public class AdmobAd {
	public enum BannerAdType { Standard }
	public enum AdLayout { BoRight }
	static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() => instance;
	public void LoadBannerAd(BannerAdType type, AdLayout layout) { Engine.Print("AdMob " + type + " banner shown at " + layout); }
	public void DestroyBannerAd() { Engine.Print("AdMob banner removed"); }
}
