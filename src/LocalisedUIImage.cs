/*
 * At Start, picks the ru sprite when the current language's name is Russian, Ukrainian or Belarus,
 * and the en sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalisedUIImage : MonoBehaviour {

	public Sprite ru;
	public Sprite en;

	void Start () {
		string language = Localisation.GetCurrentLanguage().ToString();
		if (language == "Russian" || language == "Ukrainian" || language == "Belarus")
			GetComponent<Image>().sprite = ru;
		else
			GetComponent<Image>().sprite = en;
	}
}
