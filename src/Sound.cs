using UnityEngine;

/// <summary>
/// The sounds of one guitar choice, indexed [string row, fret]: rows 1–6 for a six-string (6 the lowest
/// string), 1–4 for the bass. Row 0 is unused.
/// </summary>
[System.Serializable]
public class Sound
{
	public AudioSource[,] sound;
}
