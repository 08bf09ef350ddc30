// Stand-in for the ad network object (the menu's AdPfb prefab). It shows nothing and serves no
// ad: it records each call, and the banner's state, for the host to print.
using UnityEngine;

public class AdNetwork : MonoBehaviour {
	public bool BannerRequested;
	public bool BannerHidden;
	public bool BannerDestroyed;

	void Note(string call) {
		Engine.Record("Ad " + call + " (banner " + (BannerDestroyed ? "destroyed" : !BannerRequested ? "none" : BannerHidden ? "hidden" : "shown") + ")");
	}
	public void RequestSmartBanner() { BannerRequested = true; BannerHidden = false; BannerDestroyed = false; Note("RequestSmartBanner"); }
	public void HideBanner() { BannerHidden = true; Note("HideBanner"); }
	public void UnHideBanner() { BannerHidden = false; Note("UnHideBanner"); }
	public void DestroySmartBanner() { BannerDestroyed = true; BannerRequested = false; Note("DestroySmartBanner"); }
	public void RequestInterstitialLoad() { Note("RequestInterstitialLoad"); }
	public void RequestInterstitialShow() { Note("RequestInterstitialShow"); }
	public void DestroyInterstitial() { Note("DestroyInterstitial"); }
}
