/// <summary>
/// Goals a level can set; the map levels use reachTargetScore or removeAllObstacles.
/// </summary>
public enum GameGoal {
	undefined,
	reachHighestScore,
	reachTargetScore,
	removeAllObstacles
}
