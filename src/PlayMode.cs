using UniRx;
using UnityEngine;

/// <summary>
/// Plays a song's track at the pace that FX sets from the speed slider.
/// </summary>
public class PlayMode : MonoBehaviour
{
	public Subject<Unit> restart = new Subject<Unit>();
	public float pace;
	public Chord.Track trackInfo;
	private void OnEnable()
	{
		// The first track of the instrument in use; FX sets the pace when it is announced.
		var chords = Game.instance.chords;
		trackInfo = (Game.instance.bass ? chords.trackBassList : chords.trackList)[0];
		restart.OnNext(Unit.Default);
	}
}
