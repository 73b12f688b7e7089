/*
 * Quits the application on Now; Application.Quit is ignored in the Editor.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

	public void Now()
	{
		Application.Quit ();
	}
}
