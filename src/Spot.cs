using UnityEngine;

public class Spot : MonoBehaviour {

	public Figure currentlyHolding; // the figure waiting in this spot
}
