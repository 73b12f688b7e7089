/*
 * Holds a list pairing a field size with a background scale, edited in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldBackground : MonoBehaviour {
    public List<BackgroundSettings> settings = new List<BackgroundSettings>();
}

[System.Serializable]
public class BackgroundSettings
{
    public int fieldSize;
    public Vector3 fieldScale = Vector3.zero;
}
