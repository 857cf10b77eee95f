/*
 * Keeps game-wide state in static fields that the menu, player and kill scripts read and write:
 * the selected level, per-level kill targets, time settings, game state, ground contact and the
 * saved highest level.
 */
using UnityEngine;

namespace GameGlobalInfo
{
	public static class GlobalInfo{
		
		public static bool hideBanner = false;
		public static bool isHeyzapFetch = false;
		public static bool isLeadbolt = true;
		
		public enum enumGameState{
			Ingame,
			LevelEnd,
		} 
		
		public static bool soundFlag = true;
		
		public static enumGameState gameState = enumGameState.Ingame;

		public static int selLevelNo = 0;
		
		/// <summary>
		/// Each kill array holds one target per level, indexed by selLevelNo; 0 means that kind
		/// needs no kills in that level.
		/// </summary>
		public static int[] swimmanKills = new int[5]{3, 5, 10, 0, 0};
		
		public static int[] boatmanKills = new int[5]{2, 0, 0, 0, 0};
		
		public static int[] yachtmanKills = new int[5]{0, 0, 3, 8, 0};
		
		public static int[] beachmanKills = new int[5]{0, 3, 0, 0, 0};
		
		public static int[] housemanKills = new int[5]{0, 0, 0, 0, 10};
		
		public static float timeLimit = 15;
		
		public static int initTimeLimit = 40;

		public static float currTimes = 0;
		
		public static bool groundFlag = false;
		
		public static float shake = 0.0f;

		public static int getMaxLevel(){
			return PlayerPrefs.GetInt("MaxLevel");
		}
	}
}
