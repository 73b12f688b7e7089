/*
 * The popup shown before a level starts. DisplayLevelPreview shows and animates the panel, lights
 * as many star objects as the level has saved stars, writes the goal text, name and turn count,
 * and remembers the LevelInfo. LoadLevel copies that level's settings into static CrossLevelData
 * and loads the game scene, where Level reads them back on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPreview : MonoBehaviour {
    
	public Animator anim;
    public Text levelName;
    public Text levelTarget;
    public Text levelTurns;

    public GameObject[] stars;

    private LevelInfo lvlInfo;

    public void DisplayLevelPreview(LevelInfo lvlInfo)
    {
        anim.gameObject.SetActive(true);
        this.lvlInfo = lvlInfo;
        anim.SetTrigger("Show");
        // All stars are switched off first so stars from an earlier preview do not remain.
        foreach (GameObject star in stars)
        {
            star.SetActive(false);
        }
        // A saved count of zero or below lights no stars; for example, 2 lights stars[0] and
        // stars[1].
        for (int i = 0; i < PrefsManager.GetLevelStars(lvlInfo.mapIndex.ToString()); i++)
        {
            stars[i].SetActive(true);
        }
        switch (lvlInfo.goal)
        {
            case GameGoal.reachTargetScore:
                // Builds the localised "Reach" text, a line break, then the score, e.g. 1500 on
                // the second line.
                levelTarget.text =  Localisation.GetString("Reach") + "\n " + lvlInfo.scoreToComplete.ToString();
                break;
            case GameGoal.removeAllObstacles:
                levelTarget.text = Localisation.GetString("CrushTheStones");
                break;
            default:
                levelTarget.text = "";
                break;
        }
        levelName.text = lvlInfo.levelName;
        levelTurns.text = lvlInfo.turnsToComplete.ToString();
    }

    public void HidePanel()
    {
        // Clears the stored level, so the parameterless LoadLevel works only after a preview has
        // been shown again.
        lvlInfo = null;
        anim.SetTrigger("Hide");
    }

    public void LoadLevel()
    {
        CrossLevelData.mapIndex = lvlInfo.mapIndex;
        CrossLevelData.levelToLoad = lvlInfo.levelFIle;
        CrossLevelData.scoreToComplete = lvlInfo.scoreToComplete;
        CrossLevelData.turnsToComplete = lvlInfo.turnsToComplete;
		CrossLevelData.goal = lvlInfo.goal;
		CrossLevelData.maxFigureLength = lvlInfo.maxFigureLength;


        Application.LoadLevel("Scene - Game");
    }

	/// <summary>
	/// Does the same copy and scene load from a given LevelInfo without needing a preview first.
	/// </summary>
	public void LoadLevel(LevelInfo lvlInfo)
	{
		CrossLevelData.mapIndex = lvlInfo.mapIndex;
		CrossLevelData.levelToLoad = lvlInfo.levelFIle;
		CrossLevelData.scoreToComplete = lvlInfo.scoreToComplete;
		CrossLevelData.turnsToComplete = lvlInfo.turnsToComplete;
		CrossLevelData.goal = lvlInfo.goal;
		CrossLevelData.maxFigureLength = lvlInfo.maxFigureLength;
	
		Application.LoadLevel("Scene - Game");
	}
}
