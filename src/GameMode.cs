/// <summary>
/// The two play modes, classic and adventure.
/// </summary>
public enum GameMode {
	classic,
	adventure
}
