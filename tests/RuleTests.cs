/*
 * Checks game rules directly and through the GameTest helpers: star rating, a stones-only line not
 * clearing, the stored top score, and the defeat screen after running out of turns. Tests that
 * play a level set CrossLevelData before StartGame, then read results from the level, on-screen
 * texts and PrefsManager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void StarsGoByTheShareOfTurnsLeftAndOnlyForAWin()
    {
        // With 10 as the first argument, 5 gives 3 stars, 4 gives 2 and 2 gives 1, while losing
        // outcomes give 0 even with 9.
        Assert.Equal(3, Score.CalculateStarsResult(10, 5, GameOutcome.scoreReached));
        Assert.Equal(2, Score.CalculateStarsResult(10, 4, GameOutcome.obstacleDestroyed));
        Assert.Equal(1, Score.CalculateStarsResult(10, 2, GameOutcome.scoreReached));
        Assert.Equal(0, Score.CalculateStarsResult(10, 9, GameOutcome.outOfSpace));
        Assert.Equal(0, Score.CalculateStarsResult(10, 0, GameOutcome.outOfTurns));
    }

    [Fact]
    public void ALineOfStonesOnlyDoesNotClear()
    {
        StartGame("3", "Dot");
        Drag(1, 0, 0);

        // All 8 nodes in column 7 must still hold health 3.
        Assert.All(Enumerable.Range(0, 8), y => Assert.Equal(3, NodeAt(7, y).chip.GetComponent<Obstacle>().health));
    }

    [Fact]
    public void TopScoreKeepsTheHighest()
    {
        PrefsManager.TopScore = 10;
        // The lower write must leave the stored 10 in place.
        PrefsManager.TopScore = 4;
        Assert.Equal(10, PrefsManager.TopScore);
    }

    [Fact]
    public void OutOfTurnsIsADefeatThatSavesNothing()
    {
        // These values must be set before StartGame so the level uses them: one turn and a target
        // of 12.
        CrossLevelData.goal = GameGoal.reachTargetScore;
        CrossLevelData.scoreToComplete = 12;
        CrossLevelData.turnsToComplete = 1;
        var level = StartGame("1", "Dot");
        Drag(1, 0, 0, 2, 1, 0);

        Assert.Equal(GameOutcome.outOfTurns, level.outcome);
        Assert.Equal("Out of turns!", TextOf("Text - Description"));
        Assert.Equal("Defeat", TextOf("Text - Outcome"));
        Assert.Equal("home", Live("Home").GetComponent<Image>().sprite.name);
        // -1 here means no stars were stored for level "1".
        Assert.Equal(-1, PrefsManager.GetLevelStars("1"));
        Assert.DoesNotContain(Host.Live<Image>(), i => i.name.StartsWith("Star"));
    }
}
