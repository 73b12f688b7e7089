using UnityEngine;

public class Obstacle : MonoBehaviour {

	public int minHp = 1; // health range this prefab stands for
	public int maxHp = 1;
	public int maxHealth = 1;
	public int health;
	public SpriteRenderer obstacleSprite;
	// One sprite per set of stone neighbours: top 1, right 2, bottom 4, left 8.
	public Sprite[] connectionSprites = new Sprite[16];

	void Start () {
		// Field sets maxHealth after Instantiate, so health is taken from it here.
		health = maxHealth;
	}

	public void TakeDamage(int damage) {
		health -= damage;
	}

	public void AssignProperSprite(ObstacleConnections connections) {
		int index = (connections.top ? 1 : 0) + (connections.right ? 2 : 0) + (connections.bottom ? 4 : 0) + (connections.left ? 8 : 0);
		obstacleSprite.sprite = connectionSprites[index];
	}
}
