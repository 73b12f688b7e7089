/*
 * Shows the end-of-game panel with a localised description, a score that counts up, optional stars
 * and a win or defeat ribbon. ShowFinalResult stores the outcome, activates the panel and starts a
 * coroutine that raises the displayed score from near zero to the final value over
 * timeToCountScore seconds. The adventure path also reveals objects from the stars list during
 * that count. Both ShowScore overloads call ShowRibbon, which starts a second coroutine that reads
 * the stored outcome field, so outcome must be assigned before those coroutines run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameEnd : MonoBehaviour {
   
    public GameObject panelEnd;
    public Text scoreTextfield;
    public Text descriptionTextfield;
    public Text outcomeTextField;
    GameOutcome outcome;
    public Image outcomeImage;
    public Sprite winSprite;
    public Sprite defeatSprite;
    public Image outcomePanel;
    public Sprite panelWinSprite;
    public Sprite panelDefeatSprite;
    /// <summary>
    /// A separate Text from outcomeTextField: FillRibbonAndRays gives this one the win or loss
    /// colour and gives outcomeTextField the text.
    /// </summary>
    public Text outcomeTextfield;
    public Color outcomeTextfieldWon;
    public Color outcomeTextfieldLost;
    public Image backToMenuImage;
    public Sprite playSprite;
    public Sprite homeSprite;

    /// <summary>
    /// Length of the score count-up in seconds; half of it is the moment a second star can appear.
    /// </summary>
    private float timeToCountScore = 2;


    public List<GameObject> stars = new List<GameObject>();

    /// <summary>
    /// In adventure mode starsToShow is passed on only for scoreReached or obstacleDestroyed, and
    /// every other adventure outcome gets 0 stars; classic mode does not use it.
    /// </summary>
    public void ShowFinalResult(GameMode mode, GameOutcome outcome, int score, int starsToShow){
        this.outcome = outcome;
        panelEnd.SetActive(true);

        switch (mode)
        {
            case GameMode.classic:
                ShowClassic(score);
                descriptionTextfield.text = Localisation.GetString("OutOfSpace");
                break;
            case GameMode.adventure:
                // Each outcome picks its own description key; an outcome that matches none of
                // these leaves the description text as it was.
                if(outcome == GameOutcome.obstacleDestroyed)
                {
                    descriptionTextfield.text = Localisation.GetString("StonesCrushed");
                }
                if(outcome == GameOutcome.outOfSpace ){
                  descriptionTextfield.text =  Localisation.GetString("OutOfSpace");
                }
                if(outcome == GameOutcome.outOfTurns){
                    descriptionTextfield.text =  Localisation.GetString("OutOfTurns");
                }
                if(outcome == GameOutcome.scoreReached){
                    descriptionTextfield.text = Localisation.GetString("ScoreReached");
                }
                if(outcome == GameOutcome.error){
                    descriptionTextfield.text = Localisation.GetString("ErrorMessage");
                }
                if(outcome == GameOutcome.scoreReached || outcome == GameOutcome.obstacleDestroyed)
                {
                    ShowAdventure(score, starsToShow);
                }
                else
                {
                    ShowAdventure(score, 0);                    
                }
                break;
        }
    }

    private void ShowClassic(int score){
        StartCoroutine(ShowScore(score));
    }


    private void ShowAdventure(int score, int stars){
    // Show stars
        StartCoroutine(ShowScore(score, stars));
    }

    IEnumerator ShowScore(int score){
        scoreTextfield.gameObject.SetActive(true);

        ShowRibbon(false);

        backToMenuImage.sprite = homeSprite;
        // Elapsed time starts at one frame's delta, so the first frame already shows a small
        // non-zero value.
        float timeMultiplier = Time.deltaTime;

        while(timeMultiplier <= timeToCountScore){
            // Example: score 300 with timeToCountScore 2 and 0.5 seconds elapsed gives
            // CeilToInt(150 * 0.5) = 75.
            scoreTextfield.text = Mathf.CeilToInt((score/timeToCountScore)*timeMultiplier).ToString();
            timeMultiplier += Time.deltaTime;
            yield return null;
        }

        // The loop stops once elapsed time passes the limit, so the exact final score is written
        // here.
        scoreTextfield.text = score.ToString();
        yield return null;
    }

    /// <summary>
    /// Stars are indexed from 0 in the stars list. Trace for 3 stars: star 0 at once, star 1 at the
    /// halfway point, star 2 after the count. For 2 stars: star 0 at once and star 1 at halfway.
    /// For 1 star: star 0 at once. For 0 stars: none.
    /// </summary>
    IEnumerator ShowScore(int score, int starsToDisplay){

        int showedStars = 0;
        if(showedStars < starsToDisplay){
            ShowStar(showedStars);
        }

        scoreTextfield.gameObject.SetActive(true);

        if(showedStars+1 < starsToDisplay){
            showedStars++;
        }

            ShowRibbon(starsToDisplay>0);
        // The back-to-menu button shows the play sprite when any star was earned and the home
        // sprite otherwise.
        if(starsToDisplay > 0)
        {
            backToMenuImage.sprite = playSprite;        
        }
        else
        {
            backToMenuImage.sprite = homeSprite;        
        }


        float timePassed = Time.deltaTime;

        while(timePassed <= timeToCountScore){

            // showedStars stays 1 after this when exactly two stars are shown, so the same star is
            // set active again on each later frame.
            if(showedStars == 1 && timePassed >= timeToCountScore/2){
                ShowStar(showedStars);

                if(showedStars+1 < starsToDisplay){
                    showedStars++;
                }
            }


            scoreTextfield.text = Mathf.CeilToInt(score * (timePassed/timeToCountScore)).ToString();
            timePassed += Time.deltaTime;

            yield return null;
        }
        // Shows the last star when the halfway step did not reach it, e.g. the third of three
        // stars.
        if(showedStars < starsToDisplay){
            ShowStar(showedStars);
        }

        scoreTextfield.text = score.ToString();
        yield return null;
    }


    private void ShowStar(int starToShow){
        stars[starToShow].SetActive(true);
    }

    private void ShowRibbon(bool levelSuccess){
        StartCoroutine(FillRibbonAndRays());
    }

    /// <summary>
    /// The win sprites and text are used only for scoreReached and obstacleDestroyed; any other
    /// outcome gets the defeat set.
    /// </summary>
    IEnumerator FillRibbonAndRays(){
        yield return null;

        outcomeTextField.gameObject.SetActive(true);

        if(outcome == GameOutcome.scoreReached || outcome == GameOutcome.obstacleDestroyed)
        {
            outcomeImage.sprite = winSprite;            
            outcomePanel.sprite = panelWinSprite;            
            outcomeTextfield.color = outcomeTextfieldWon;
            outcomeTextField.text = Localisation.GetString("Victory");
        }
        else
        {
            outcomeImage.sprite = defeatSprite;
            outcomePanel.sprite = panelDefeatSprite;            
            outcomeTextfield.color = outcomeTextfieldLost;                   
            outcomeTextField.text = Localisation.GetString("Defeat");
        }
    }
}
