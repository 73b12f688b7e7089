using UnityEngine;

/// <summary>
/// Saved values, kept in PlayerPrefs.
/// </summary>
public static class PrefsManager {

	public static bool HelpViewed {
		get { return PlayerPrefs.GetInt("HelpViewed", 0) == 1; }
		set { PlayerPrefs.SetInt("HelpViewed", value ? 1 : 0); }
	}

	/// <summary>
	/// Keeps the highest score it is given.
	/// </summary>
	public static int TopScore {
		get { return PlayerPrefs.GetInt("TopScore", 0); }
		set {
			if (value > TopScore)
				PlayerPrefs.SetInt("TopScore", value);
		}
	}

	public static void SaveLevelScore(string levelId, int score) {
		PlayerPrefs.SetInt("LevelScore" + levelId, score);
	}

	public static void SaveLevelStars(string levelId, int stars) {
		PlayerPrefs.SetInt("LevelStars" + levelId, stars);
	}

	/// <summary>
	/// -1 for a level with no stars saved.
	/// </summary>
	public static int GetLevelStars(string levelId) {
		return PlayerPrefs.GetInt("LevelStars" + levelId, -1);
	}
}
