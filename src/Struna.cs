using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A string. SetChord gives it the sound of the chord's fret; null mutes it.
/// </summary>
public class Struna : MonoBehaviour, IPointerDownHandler
{
	public AudioSource source;
	public void OnPointerDown(PointerEventData eventData)
	{
		if (source != null)
		{
			source.Play();
		}
	}
}
