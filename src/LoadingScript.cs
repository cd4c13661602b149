/*
 * Removes the banner ad and loads the gameplay scene as soon as this scene starts.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {		
		AdmobAd.Instance().DestroyBannerAd();
		Application.LoadLevel("GamePlay 1");
		yield return 0;
	}
}
