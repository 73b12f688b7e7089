public static class Score {

	/// <summary>
	/// Only a win earns stars: 3 with at least half the turns left, 2 with at least a quarter, else 1.
	/// </summary>
	public static int CalculateStarsResult(int turnsToComplete, int turnsLeft, GameOutcome outcome) {
		if (outcome != GameOutcome.scoreReached && outcome != GameOutcome.obstacleDestroyed)
			return 0;
		if (turnsLeft * 2 >= turnsToComplete)
			return 3;
		if (turnsLeft * 4 >= turnsToComplete)
			return 2;
		return 1;
	}
}
