using UnityEngine;

/// <summary>
/// Declares no members; GitarMode only keeps lists of it.
/// </summary>
public class ThreeChord : MonoBehaviour
{
}
