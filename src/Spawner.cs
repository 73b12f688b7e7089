using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour {

	public List<Spot> spots = new List<Spot>();
	public List<Figure> figures = new List<Figure>(); // figure prefabs
	public GameObject chip; // chip prefab
	public int figuresCount;
	int maxFigureLength = 7;

	public void SetMaxFigureLength(int length) {
		maxFigureLength = length;
	}

	/// <summary>
	/// Puts a random figure of at most maxFigureLength points into each spot and into container.
	/// </summary>
	public void SpawnNewFigures(Level level, Figure[] container) {
		List<Figure> allowed = figures.FindAll(figure => figure.points.Length <= maxFigureLength);
		for (int i = 0; i < spots.Count; i++) {
			Figure figure = Instantiate(allowed[Random.Range(0, allowed.Count)]);
			figure.Initialize(chip, spots[i].transform);
			container[i] = figure;
		}
		figuresCount = spots.Count;
	}
}
