/*
 * Runs one game session. Start reads the level settings left in CrossLevelData, then StartGame
 * builds the field from the level file in a coroutine and, once it finishes, spawns figures into
 * the three-slot newFiguresContainer, prepares the HUD and marks the game in progress. Event
 * handlers registered in OnEnable drive the rest: each placed figure leaves its slot, full rows
 * are flagged and cleared, and after clearing the game either ends or spawns a new set once all
 * figures are used. EndGame removes leftover figures, clears the board for a goal outcome, saves
 * adventure results and passes them to GameEnd.
 */
using UnityEngine;
using System;

public class Level : MonoBehaviour
{
    int mapIndex;
    public GameMode mode;
    public GameGoal goal;
    public GameState state;
    public GameOutcome outcome;
    public Spawner spawner;
    public Field field;
    public Infopanel infopanel;
    public GameEnd gameEnd;
    public int score;
    /// <summary>
    /// Turns used so far; the HUD shows turnsToComplete - currentTurns, e.g. 20 - 5 = 15 remaining.
    /// </summary>
    int currentTurns;
    /// <summary>
    /// Obstacle count taken when the HUD is prepared; it is the fixed first number of the
    /// "max/current" display.
    /// </summary>
    int startingObstaclesCount;
    string levelId = "Unknown";
    /// <summary>
    /// These defaults stay in place for classic levels, since only the adventure branch of
    /// GetLevelInfo reads them from CrossLevelData.
    /// </summary>
    public int scoreToComplete = 9999;
    public int turnsToComplete = 999;
    /// <summary>
    /// The current set of figures; a slot becomes null when its figure is placed.
    /// </summary>
    Figure[] newFiguresContainer = new Figure[3];
    int maxFigureLength = 1;

    void OnEnable()
    {
        Events.OnFigurePlaced += FigurePlaced;
		Events.OnScoreIncrease += UpdateScore;
        Events.OnGameStart += StartGame;
        Events.OnGameLeave += DestroyField;
    }

    /// <summary>
    /// Removing each handler that OnEnable added means a disabled Level stops reacting to events.
    /// </summary>
    void OnDisable()
    {
        Events.OnFigurePlaced -= FigurePlaced;
		Events.OnScoreIncrease -= UpdateScore;
        Events.OnGameStart -= StartGame;
        Events.OnGameLeave -= DestroyField;
    }

    void Start()
    {
        GetLevelInfo();
        StartGame();
    }

    void GetLevelInfo()
    {
        // IsGameover checks the adventure goals only while the state is inProgress, which
        // StartGame sets after the field is built.
        ChangeGameState(GameState.preparing);

        levelId = CrossLevelData.levelToLoad;
        
        // Any level id containing "Classic" is a classic game; every other id is an adventure game
        // with its goal and limits taken from CrossLevelData.
        if(levelId.Contains("Classic")){
            mode = GameMode.classic;
            goal = GameGoal.reachHighestScore;
            maxFigureLength = CrossLevelData.maxFigureLength;
            mapIndex = CrossLevelData.mapIndex;
        }
        else
        {
            scoreToComplete = CrossLevelData.scoreToComplete;
            turnsToComplete = CrossLevelData.turnsToComplete;
            maxFigureLength = CrossLevelData.maxFigureLength;
            mode = GameMode.adventure;
            goal = CrossLevelData.goal;            mapIndex = CrossLevelData.mapIndex;

        }
    }

    void PrepareLevelUI()
    {
        if(mode == GameMode.classic){
            infopanel.EnableClassicMode();
            infopanel.UpdateClassicPanel(score, PrefsManager.TopScore);
        }
        else if(mode == GameMode.adventure){
            if(goal == GameGoal.reachTargetScore){
                infopanel.EnableAdventureMode(scoreToComplete, score, turnsToComplete-currentTurns, goal);
            }
            if(goal == GameGoal.removeAllObstacles){
                // Both numbers come from the same count here, so the display starts as "n/n", e.g.
                // "8/8".
                startingObstaclesCount = field.GetObstaclesCount();
                infopanel.EnableAdventureMode(scoreToComplete, score, startingObstaclesCount,field.GetObstaclesCount(), turnsToComplete-currentTurns, goal);
            }
        }
    }

    void UpdateScore(int value)
    {
		score += value;
		UpdateUI ();
    }

	void UpdateUI()
	{
        switch(mode){
            case GameMode.classic:
                infopanel.UpdateClassicPanel(score);
                // The stored top score is assigned the current score on every score increase.
                PrefsManager.TopScore = score;
            break;
            case GameMode.adventure:
                    if(goal == GameGoal.reachTargetScore){
                             infopanel.UpdateAdventurePanel(score, turnsToComplete-currentTurns);
                    }
                    if(goal == GameGoal.removeAllObstacles){
                        infopanel.UpdateAdventurePanel(score, startingObstaclesCount, field.GetObstaclesCount(), turnsToComplete-currentTurns);
                    }
            break;
        }
	}

    void FigurePlaced(Figure figure, Vector2[] placePosition)
    {
		for (int i = 0; i < newFiguresContainer.Length; i ++)
        {
            if (newFiguresContainer[i] == figure)
            {
                newFiguresContainer[i] = null;
            }
        }

        // When this count reaches 0, the clearing callback below spawns a new set.
        spawner.figuresCount--;

        // Rows are flagged here so that the clearing coroutine has nodes to clear.
        CheckField();

        // The callback sees the board after full rows are removed, so game-over and space checks
        // use the cleared field.
        StartCoroutine(field.FastClearFlaggedNodes((bool cleared) =>
        {
            if (cleared)
            { 
                if (IsGameover())
                {
                    EndGame();
                }
                else if (spawner.figuresCount == 0)
                {
                    spawner.SpawnNewFigures(this, newFiguresContainer);
                    // The new set is checked as well, since none of its figures may fit.
                    if (IsGameover())
                    {
                        EndGame();
                    }
                }
            }
        }));
        
        // Only adventure mode counts turns, and the HUD then shows one fewer remaining turn.
        if(mode == GameMode.adventure){
            currentTurns++;
            UpdateUI();
        }
    }

    void CheckField(){
        field.CheckForVerticalRows();
                field.CheckForHorizontalRows();
    }

    /// <summary>
    /// Checks run in a fixed order: adventure goals (only while in progress), then space, then
    /// turns, so a goal reached on the last turn ends as a win rather than outOfTurns. Only the
    /// goal branches set the state to ended here; EndGame sets it for the others.
    /// </summary>
    bool IsGameover()
    {
        switch(mode){
            case GameMode.adventure:
                if(state == GameState.inProgress){
                    if(goal == GameGoal.reachTargetScore && ScoreGoalReached()){
                        Debug.Log("Target score reached");
                        ChangeGameState(GameState.ended);
                        SetGameOutcome(GameOutcome.scoreReached);
                        return true;
                    }
                    if(goal == GameGoal.removeAllObstacles && field.GetObstaclesCount() == 0){
                        Debug.Log("Removed all obstacles");
                        ChangeGameState(GameState.ended);
                        SetGameOutcome(GameOutcome.obstacleDestroyed);
                        return true;
                    }
                }
            break;
        }     
        if (!EnoughSpaceToPlaceFigures())
        {
            Debug.Log("Out of space");
            SetGameOutcome(GameOutcome.outOfSpace);
            return true;
        }
        if(mode == GameMode.adventure && !EnoughTurnsRemaining()){
            SetGameOutcome(GameOutcome.outOfTurns);
            return true;
        }
        return false;
    }

    bool ScoreGoalReached()
    {
        return score>= scoreToComplete;
    }

    bool EnoughTurnsRemaining()
    {
        // Example with turnsToComplete 10: currentTurns 9 gives 10 <= 10, which is still true, and
        // currentTurns 10 gives false.
        return currentTurns+1 <= turnsToComplete;
    }


    /// <summary>
    /// Returns true if any remaining figure fits, or if every slot is empty. It returns false only
    /// when at least one figure remains and none of them fits.
    /// </summary>
    bool EnoughSpaceToPlaceFigures()
    {
        bool allFiguresPlaced = true;
        for (int i = 0; i < newFiguresContainer.Length; i++)
        {
            if (newFiguresContainer[i] != null)
            {
                allFiguresPlaced = false;
                if (field.CheckForSpace(newFiguresContainer[i].points))
                {
                    return true;
                }
            }
        }
        if (allFiguresPlaced)
        {
            return true;
        }
        return false;
    }

    void StartGame()
    {
        score = 0;
        currentTurns = 0;

        // Spawning, the HUD and the inProgress state wait until the level file has been built into
        // the field.
        StartCoroutine(field.CreateLevelFromFile(CrossLevelData.levelToLoad, (bool finished) =>
            {
                if(finished)
                {
					spawner.SetMaxFigureLength(maxFigureLength);
                    spawner.SpawnNewFigures(this, newFiguresContainer);
                    PrepareLevelUI();
                    ChangeGameState(GameState.inProgress);
                }
            }));
    }

    void EndGame()
    {
        ChangeGameState(GameState.ended);
        Events.EndGame();

        foreach (Figure figure in newFiguresContainer)
        {
            if(figure != null)
                Destroy(figure.gameObject);
        }
        
		// Logs the outcome and the star result, which Score.CalculateStarsResult derives from the
		// turn limit, the remaining turns and the outcome.
		Debug.Log("Level " + mapIndex +" outcome is " + outcome.ToString() + " and result stars " + Score.CalculateStarsResult(turnsToComplete, turnsToComplete - currentTurns, outcome));

        // Every outcome except outOfSpace and outOfTurns flags all nodes and clears the board
        // before the result is shown in the callback.
        if(outcome != GameOutcome.outOfSpace && outcome != GameOutcome.outOfTurns)
        {
            field.FlagAllNodes(true);
            StartCoroutine(field.ClearFlaggedNodes(cleared =>
                {
                    if (cleared)
                    {
                        if(mode == GameMode.adventure && outcome != GameOutcome.outOfSpace && outcome != GameOutcome.outOfTurns){

                            // mapIndex as a string is the key for the saved score and stars, the
                            // same key LevelInfo and LevelPreview read.
                            PrefsManager.SaveLevelScore(mapIndex.ToString(), score);
                            PrefsManager.SaveLevelStars(mapIndex.ToString(), Score.CalculateStarsResult(turnsToComplete, turnsToComplete- currentTurns, outcome));
                        }

		                gameEnd.ShowFinalResult(mode, outcome, score, Score.CalculateStarsResult(turnsToComplete, turnsToComplete- currentTurns, outcome));
                    }
                }));
        }
        else{
            // Losing outcomes pass -1 stars; GameEnd shows 0 stars for any adventure outcome that
            // is not a goal.
            gameEnd.ShowFinalResult(mode, outcome, score, -1);
        }
    }

    /// <summary>
    /// Handler for the leave event: it removes the field and any figures that are still unplaced.
    /// </summary>
    void DestroyField()
    {
        field.DestroyField();
        foreach (Figure figure in newFiguresContainer)
        {
            if(figure != null)
                Destroy(figure.gameObject);
        }
    }

    void ChangeGameState(GameState newState)
    {
        state = newState;
    }

    void SetGameOutcome(GameOutcome newOutcome)
    {
        outcome = newOutcome;
    }

    public void ReloadLevel()
    {
        // Reloads the current scene; CrossLevelData is read through static members, so the same
        // level settings load again.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void LoadMainMenu()
    {
        Application.LoadLevel("Scene - Main");
    }
}
