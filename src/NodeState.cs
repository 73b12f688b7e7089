/// <summary>
/// What a node holds; Screen draws it as '.', '#' or a stone's health.
/// </summary>
public enum NodeState {
	empty,
	chip,
	obstacle
}
