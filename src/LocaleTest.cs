using UnityEngine;

public class LocaleTest : MonoBehaviour {
    public LocaleTest()
    {

    }

    void Start()
    {
    }

	// Update is called once per frame
	void Update () {
        // Shows the device language each frame.
        GetComponent<UnityEngine.UI.Text>().text = Application.systemLanguage.ToString();
	}
}
