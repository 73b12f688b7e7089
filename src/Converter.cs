using UnityEngine;

public static class Converter
{
	/// <summary>
	/// Reads Resources/Levels/&lt;levelIndex&gt; as a grid of single digits, one text line per row.
	/// </summary>
	public static int[,] LoadLevel(string levelIndex)
	{
		// Resources.Load returns null for a missing asset, so an unknown levelIndex fails on the
		// next line.
		TextAsset txt = (TextAsset)Resources.Load("Levels/" + levelIndex);
		Debug.Log ("Loading level: " + levelIndex);
		string[] lines = txt.text.TrimEnd('\r', '\n').Split('\n');

		string[] returnedMatrix = new string[lines.Length];

		for (int i = 0; i < returnedMatrix.Length; i++)
			returnedMatrix[i] = lines[i].TrimEnd ('\r', '\n');  // remove special characters

		// Width comes from the first line; every line, including the last, must hold at least that
		// many digits. A newline after the last line is dropped above.
		int width = returnedMatrix[0].Length;
        int height = returnedMatrix.GetLength(0);

        int[,] result = new int[height, width];

		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
				result[y, x] = int.Parse(returnedMatrix[y][x].ToString());

		return result;
	}

    

}
