using System.Collections.Generic;
using UnityEngine;

public class Chord : MonoBehaviour
{ 
	[System.Serializable]
	public class Composition
	{
		public string name;//название аккорда
		[Range(6, -1)]
		public List<int> frets;//лады
	}
	public List<Composition> dict6;//аккорды для шести струнной гитары
	public List<Composition> dict4;//аккорды для четырёх струнной гитары
	[System.Serializable]
	public class Track
	{
		public string title;
		public string artist;
		/// <summary>
		/// FX multiplies this by 8 and the speed factor to get PlayMode pace.
		/// </summary>
		public int tempo;
		public string tabs;
	}
	/// <summary>
	/// Guitar songs; bass songs are kept apart in trackBassList.
	/// </summary>
	public List<Track> trackList;
	public List<Track> trackBassList;
}
