/*
 * Exposes a public method that fires a UnityEvent set up in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class CustomEvent : MonoBehaviour {

	public UnityEvent customEvent;

	public void InvokeCustomEvent()
	{
		customEvent.Invoke ();
	}
}
