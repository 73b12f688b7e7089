/// <summary>
/// How a game ended; Score grants stars only for scoreReached or obstacleDestroyed.
/// </summary>
public enum GameOutcome {
	obstacleDestroyed,
	outOfSpace,
	outOfTurns,
	scoreReached,
	error
}
