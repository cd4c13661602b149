// Stand-in for the Google Analytics v3 plug-in: no analytics service, it prints the screen logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) { Engine.Print("analytics screen " + title); }
}
