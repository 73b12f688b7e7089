/*
 * Static event hub: each raiser method invokes its matching static event only when it has
 * subscribers, so publishers need no reference to listeners. Because the events are static, each
 * subscribed handler's target stays referenced until it is removed with -=.
 */
using UnityEngine;

public static class Events {
    public delegate void FigurePlaced(Figure figure, Vector2[] placePosition);
    public delegate void ScoreIncrease(int value);
    public delegate void GameStart();
    public delegate void GameEnd();
    public delegate void GameLeave();
    public delegate void SettingsSFX(bool enabled);

    public static event FigurePlaced OnFigurePlaced;
    public static event ScoreIncrease OnScoreIncrease;
    public static event GameStart OnGameStart;
    public static event GameEnd OnGameEnd;
    public static event GameLeave OnGameLeave;
    public static event SettingsSFX OnSFXSettings;

    /// <summary>
    /// Figure.PlaceChipsOnField passes the world positions of chips that landed on nodes; entries
    /// for chips that missed stay as zero vectors.
    /// </summary>
    public static void PlaceFigure(Figure figure, Vector2[] placePosition)
    {
        // Invoking an event with no subscribers would throw NullReferenceException; the same guard
        // appears in every raiser below.
        if (OnFigurePlaced != null)
            OnFigurePlaced(figure, placePosition);
    }

    public static void AddToScore(int value)
    {
        if (OnScoreIncrease != null)
            OnScoreIncrease(value);
    }

    public static void StartGame() 
    {
        if (OnGameStart != null)
            OnGameStart();
    }

    public static void EndGame()
    {
        if (OnGameEnd != null)
            OnGameEnd();
    }

    public static void LeaveGame()
    {
        if (OnGameLeave != null)
            OnGameLeave();
    }

    public static void ChangeSFXSettings(bool enabled)
    {
        if (OnSFXSettings != null)
            OnSFXSettings(enabled);
    }

}
