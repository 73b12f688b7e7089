/*
 * Shows the mode-select panel when the pending level identifier contains "Classic", otherwise the
 * map panel.
 */
using UnityEngine;

public class ActiveMenu : MonoBehaviour {

	public GameObject panelModeSelect;
	public GameObject panelMap;
	// Use this for initialization
	void Start () {
		if (CrossLevelData.levelToLoad.Contains("Classic"))
		{
			panelModeSelect.SetActive(true);
			panelMap.SetActive(false);
		}
		else
		{
			panelModeSelect.SetActive(false);
			panelMap.SetActive(true);
		}
	}
}
