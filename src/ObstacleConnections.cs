/// <summary>
/// Which of an obstacle's four neighbours are obstacles too, and how many.
/// </summary>
public class ObstacleConnections {
	public bool top;
	public bool right;
	public bool bottom;
	public bool left;
	public int count;
}
