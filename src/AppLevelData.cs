using System.Collections;
using UnityEngine;

/// <summary>
/// Application-level data shared by the menus and the missions: the PlayerPrefs keys, the chosen
/// craft (whose key is also the GameObject name of that craft), each craft's rank and the soldiers'
/// serial counter.
/// </summary>
public class AppLevelData {

	public static string FIRST_START_KEY = "FirstStart";
	public static string F16_LOCKED_KEY = "F16Locked";
	public static string MI24_LOCKED_KEY = "Mi24Locked";
	public static string PLAYER_HELI_KEY = "PlayerHelicopter";

	public static string GUNSHIP_HELI_KEY = "Gunship";
	public static string MI24_HELI_KEY = "Mi24";
	public static string F16_HELI_KEY = "F16";

	public static string PlayerHelicopter = GUNSHIP_HELI_KEY;

	public static Hashtable HelicoptersRank = new Hashtable {
		{ GUNSHIP_HELI_KEY, 1 },
		{ MI24_HELI_KEY, 2 },
		{ F16_HELI_KEY, 3 },
	};

	public static int EnemyCount = 0;

	private static AppLevelData instance;

	public static AppLevelData GetInstance() {
		if (instance == null) instance = new AppLevelData();
		return instance;
	}

	// A font size for text that takes 1/n of the screen height.
	public static int GetFontSize(int n) {
		return Screen.height / n;
	}
}
