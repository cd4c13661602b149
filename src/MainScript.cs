/*
 * Drives the main menu: it shows ads on start, switches between the menu and exit-confirm windows,
 * opens store pages and toggles sound. The shared soundFlag sets both the global listener volume
 * and the sound button sprite, and Start and PressSound apply it the same way.
 */
using UnityEngine;
using ChartboostSDK;

public class MainScript : MonoBehaviour {
	public GameObject MainWin;
	public GameObject ExitWin;
	public UIButton soundSprite;
	
	public string AppFireWorks;
	public string AppAD;
	public string AppAudio;
	
	// Use this for initialization
	void Start () {
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Standard, AdmobAd.AdLayout.BoRight);
 
		Chartboost.showInterstitial(CBLocation.Default);
		if(GameGlobalInfo.GlobalInfo.soundFlag) {
			AudioListener.volume = 1;
			soundSprite.normalSprite = "sound_1";	
		} else {
			AudioListener.volume = 0;
			soundSprite.normalSprite = "sound_2";
		}
	}
	
	public void LoadSelectLevel() {
		// Sets the shared hideBanner flag before moving on to the level selection scene.
		GameGlobalInfo.GlobalInfo.hideBanner = true;
		Chartboost.showInterstitial(CBLocation.Default);
		Application.LoadLevel("SelectLevel");
	}
	
	public void ShowExitWin() {
		// Hides the menu window while the exit confirmation is shown; PressNo swaps them back.
		Chartboost.showInterstitial(CBLocation.Default);
		MainWin.SetActive(false);
		ExitWin.SetActive(true);
	}
	
	public void PressYes() {
		Application.Quit();
	}
	
	public void PressNo() {
		MainWin.SetActive(true);
		ExitWin.SetActive(false);
	}
	
	public void PressMore() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void PressRate() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.shark.water.killer.simulator");
	}
	
	public void PressSound() {
		// PlayerController also reads this flag before starting music in gameplay.
		GameGlobalInfo.GlobalInfo.soundFlag = !GameGlobalInfo.GlobalInfo.soundFlag;
		if(GameGlobalInfo.GlobalInfo.soundFlag) {
			AudioListener.volume = 1;
			soundSprite.normalSprite = "sound_1";	
		} else {
			AudioListener.volume = 0;
			soundSprite.normalSprite = "sound_2";
		}
	}
}
