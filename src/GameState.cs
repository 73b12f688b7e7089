/// <summary>
/// The three phases a game can be in: preparing, inProgress, ended.
/// </summary>
public enum GameState {
	preparing,
	inProgress,
	ended
}
