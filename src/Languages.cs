/// <summary>
/// Languages Localisation can map the system language to; anything else becomes English.
/// </summary>
public enum Languages {
	English,
	Russian,
	Ukrainian,
	Belarus
}
