/*
 * Holds two GameObject arrays set in the inspector.
 */
using UnityEngine;

public class iOSTweaks : MonoBehaviour
{
    public GameObject[] DisableGameObjects;
    public GameObject[] EnableGameObjects;
}
