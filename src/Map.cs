/*
 * Holds the level buttons of the map and scrolls the view to the right one. On enable it centres
 * on the last listed level whose prerequisite has stars. CreateNextLevel adds a button numbered
 * one past the last, needing the previous level, and RemoveLevel removes the last one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map : MonoBehaviour
{
    public Animator settingsPanel;
    public RectTransform map;
    public LevelInfo missionPrefab;
    public List<LevelInfo> levels = new List<LevelInfo>();
    

    void OnEnable()
    {
        CenterOnLastCompleted();
    }

    public void CreateNextLevel()
    {
        // The first level gets index 1 with the prerequisite flag left as the prefab has it and
        // prerequisite id "1".
        if (levels.Count == 0)
        {
            CreateLevel(1,false, 1);
        }
        else
        {
            LevelInfo lastLevel = levels[levels.Count - 1];
            CreateLevel(lastLevel.mapIndex + 1, true, lastLevel.mapIndex);
        }
    }

    void CenterOnLastCompleted()
    {
        // levels[0] is the fallback target, so the list needs at least one level.
        LevelInfo levelToCenterOn = levels[0];

        // A later match replaces an earlier one, so the last qualifying level in list order is the
        // one chosen.
        foreach (LevelInfo level in levels )
        {
            if (level.requiresPrerequisites )
            {
                if( PrefsManager.GetLevelStars(level.prerequisiteIdToUnlock) > 0 )
                {
                    levelToCenterOn = level;
                }
            }
        }

        CenterOn(levelToCenterOn.GetComponent<RectTransform>()); 
    }

    void CenterOn(RectTransform target)
    {
        // Only y changes, and a higher target gives a lower map position; e.g. target y 1000 gives
        // 5413 - (2681 + 1000 - 500) = 2232.
        map.anchoredPosition = new Vector2(map.anchoredPosition.x, 5413 - (2681 + target.anchoredPosition.y - 500));
        // Gives the parent ScrollRect a small upward velocity after the jump.
        map.GetComponentInParent<UnityEngine.UI.ScrollRect>().velocity = Vector2.up * 10;
    }

    public void RemoveLevel()
    {
        // Undoes CreateNextLevel: the last level leaves the list and its button is destroyed.
        LevelInfo lastLevel = levels[levels.Count - 1];
        levels.RemoveAt(levels.Count - 1);
        Destroy(lastLevel.gameObject);
    }

    void CreateLevel(int mapIndex, bool requiresPrerequisite, int prerequisiteIndex)
    {
        LevelInfo newLevel = Instantiate(missionPrefab);
        newLevel.transform.SetParent(map,false);
        newLevel.transform.SetAsLastSibling();

        if (levels.Count > 0)
        {
            // The new button starts at the same position as the previous button.
            newLevel.GetComponent<RectTransform>().anchoredPosition = levels[levels.Count - 1].GetComponent<RectTransform>().anchoredPosition;
        }
        else
        {
            newLevel.overrideStars = true;
            newLevel.overrideStarsAmmount = 0;
        }

        if (requiresPrerequisite)
        {
            // Only a true value is written; otherwise the prefab's own requiresPrerequisites value
            // stays.
            newLevel.requiresPrerequisites = requiresPrerequisite;
        }
        MapIndexData(newLevel, mapIndex, prerequisiteIndex);

        levels.Add(newLevel);
    }

    /// <summary>
    /// The index string is used as the display name, the object name, the level file and the key
    /// that the save and star lookups use.
    /// </summary>
    void MapIndexData(LevelInfo lvl, int mapIndex, int prerequisiteIndex)
    {
        lvl.levelName = mapIndex.ToString();
        lvl.name = "Button - Level - " + mapIndex.ToString();
        lvl.textfieldForLevelName.text = mapIndex.ToString();
        lvl.prerequisiteIdToUnlock = prerequisiteIndex.ToString();
        lvl.mapIndex = mapIndex;
        lvl.levelFIle= mapIndex.ToString();
    }


}
