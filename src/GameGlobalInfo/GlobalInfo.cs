/*
 * Keeps game-wide flags, timers and per-type kill arrays in static fields that any code can read
 * or change, with no reset logic here; getMaxLevel reads a saved integer from PlayerPrefs.
 */
using UnityEngine;

namespace GameGlobalInfo {
	public static class GlobalInfo{
		public static bool hideBanner = false;
		public static bool isHeyzapFetch = false;
		public static bool isLeadbolt = true;
		public static bool soundFlag = true;
		public enum enumGameState{Ingame, LevelEnd}
		public static enumGameState gameState = enumGameState.Ingame;
		
		public static int selLevelNo = 0;
		/// <summary>
		/// Each kill array has five entries, so any index outside 0 to 4 throws.
		/// </summary>
		public static int[] swimmanKills = new int[]{0, 0, 0, 0, 0};
		public static int[] boatmanKills = new int[] {5, 4, 8, 8, 12};
		public static int[] yachtmanKills = new int[]{0, 0, 0, 0, 0};

		public static int[] beachmanKills = new int[] {0, 0, 0, 0, 0};
		public static int[] housemanKills = new int[] {0, 0, 0, 0, 0};
		public static float timeLimit = 15;
		
		public static int initTimeLimit = 40;
		public static float currTimes = 0;

		public static bool groundFlag = false;
		public static float shake = 0;
		
		public static int getMaxLevel() {
			// Returns 0 when the MaxLevel key was never saved.
			return PlayerPrefs.GetInt("MaxLevel");	
		}
	}
}
