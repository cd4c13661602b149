// Stand-in for the Chartboost ads SDK: no ad service, it prints what would be shown.
using UnityEngine;

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		public static void showInterstitial(CBLocation location) { Engine.Print("Chartboost interstitial shown at " + location); }
	}
}
