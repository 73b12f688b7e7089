/*
 * Static values that outlive scene loads and describe the next level: file identifier, limits, map
 * index and goal. ResetData restores the defaults.
 */
using UnityEngine;

public class CrossLevelData : MonoBehaviour {

	public static string levelToLoad = "Classic11x11"; // filename identifier
	public static int scoreToComplete = 9999;
	public static int turnsToComplete = 999;
	public static int maxFigureLength = 7;

	public static int mapIndex;
	public static GameGoal goal;

	public static void ResetData() {
		// Still contains "Classic", so ActiveMenu shows the mode-select panel after a reset.
		levelToLoad = "Classic Level";
		scoreToComplete = 9999;
		turnsToComplete = 999;
		maxFigureLength = 7;
		mapIndex = 0;
		goal = GameGoal.undefined;
	}
}
