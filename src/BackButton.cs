using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes Escape press the Button on this object, so its onClick listeners run.
/// </summary>
public class BackButton : MonoBehaviour {
	private void Update () {
		// KeyCode.Escape is clamped to the Android back button when you export
		if (Input.GetKeyDown(KeyCode.Escape))
			GetComponent<Button>().onClick.Invoke();
	}
}
