/*
 * Inspector-serializable record pairing a language with the font to use for UI text.
 */
using UnityEngine;

[System.Serializable]
public class AdditionalSettingForUIText {
	public Languages Language;
	public Font FontFile;
}
