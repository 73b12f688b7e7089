/*
 * A map button for one level. On Start, non-classic levels show their name and set their look from
 * the saved star count, or from the override amount when override is on and the saved count is
 * zero or below. ButtonState maps that count to a look: -1 is locked unless the prerequisite has
 * stars, 0 is active with a pointer, and 1 to 3 is completed with that many star objects.
 * LoadLevel passes this object to the scene's LevelPreview.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour
{
    [Space]
    public int mapIndex;                // Position on the map

    [Header("What you see on map")]
    public string levelName = "Classic";

    [Header("What is gonna load")]
    public string levelFIle = "Classic";

    /// <summary>
    /// Used as the PrefsManager key when the saved stars of the prerequisite level are looked up.
    /// </summary>
    public string prerequisiteIdToUnlock;           // Level required to unlock
    public bool requiresPrerequisites = true;
    public GameGoal goal = GameGoal.reachHighestScore;
    public int scoreToComplete;
    public int turnsToComplete;
    public int maxFigureLength = 7;
    /// <summary>
    /// Map turns this on with amount 0 for the first level it creates, so that level shows as
    /// active instead of going through the -1 lock check.
    /// </summary>
    public bool overrideStars = false;
    public int overrideStarsAmmount = 0;
    public Text textfieldForLevelName;
    public GameObject singleStar;
    public GameObject doubleStar;
    public GameObject tripleStar;
    public Sprite completed;
    public Sprite active;
    public Sprite locked;
    public Color32 unlockedColor;
    public Color32 lockedColor;


    public GameObject pointer;


    void Start()
    {
        // Classic buttons skip this setup and keep the look set in the editor.
        if(!levelFIle.Contains("Classic")){
            textfieldForLevelName.text = levelName;
            if(overrideStars && PrefsManager.GetLevelStars(mapIndex.ToString())<=0)
            {
                ButtonState(overrideStarsAmmount);                
            }
            else
            {
                ButtonState(PrefsManager.GetLevelStars(mapIndex.ToString()));
            }
        }
    }

    public void LoadLevel()
    {
        FindObjectOfType<LevelPreview>().DisplayLevelPreview(this);        
    }

    void ButtonState(int stars)
    {
        // A count outside -1 to 3 matches no case and leaves the button unchanged.
        switch (stars)
        {
            case -1:
                // A level with requiresPrerequisites off stays locked here, because the lock check
                // is the only way out of the locked branch.
                if (requiresPrerequisites && PrefsManager.GetLevelStars(prerequisiteIdToUnlock) > 0)
                {
                    //button sprite active
                    pointer.SetActive(true);
                    GetComponent<Image>().sprite = active;
                }
                else
                {
                    GetComponent<Image>().sprite = locked;
                    GetComponent<Button>().interactable = false;
                    textfieldForLevelName.color = lockedColor;
                }
                break;
            case 0:
            GetComponent<Image>().sprite = active;
            textfieldForLevelName.color = unlockedColor;
                pointer.SetActive(true);
            break;
            case 1:
            GetComponent<Image>().sprite = completed;
            textfieldForLevelName.color = unlockedColor;
            singleStar.SetActive(true);
            break;
            case 2:
            GetComponent<Image>().sprite = completed;
            textfieldForLevelName.color = unlockedColor;
            singleStar.SetActive(true);
            doubleStar.SetActive(true);
            break;
            case 3:
            GetComponent<Image>().sprite = completed;
            textfieldForLevelName.color = unlockedColor;
            singleStar.SetActive(true);
            doubleStar.SetActive(true);
            tripleStar.SetActive(true);
            break;
        }
    }
    public void SaveDataToJson(){
    }
 }
