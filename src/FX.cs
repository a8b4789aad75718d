/*
 * Feeds the pitch, reverb and speed sliders into mixer parameters and the PlayMode pace; enabling
 * live mode forces fixed pitch and reverb, enabling play mode reapplies the slider values.
 */
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class FX : MonoBehaviour {
	[Header("Pitch & Reverb")]
	public Slider pitch;
	public Slider reverb;
	public AudioMixer mixer;
	public GameObject liveMode;
	public GameObject playMode;
	[Header("Speed")]
	public Slider speed;
	public PlayMode pm;
	void Start () {
		pitch.OnValueChangedAsObservable()
			.Skip(1)
			.Merge(
				liveMode.OnEnableAsObservable().Select(_ => 1f), //распознавание гитары (возвращаем открытый питч)
				playMode.OnEnableAsObservable().Select(_ => pitch.value)
			)
			.Subscribe(p => mixer.SetFloat("Pitch", p));
		// Tempo 120 at speed 0.5 gives pace 120 * 8 * 1.5 = 1440; each restart reapplies the
		// current slider value.
		speed.OnValueChangedAsObservable()
			.Skip(1)
			.Merge(pm.restart.Select(_ => speed.value))
			.Subscribe(s => pm.pace = pm.trackInfo.tempo * 8 * (1 + s));
		reverb.OnValueChangedAsObservable()
			.Skip(1)
			.Merge(
			liveMode.OnEnableAsObservable().Select(_ => 0.1f), //слабый эффект
			playMode.OnEnableAsObservable().Select(_ => reverb.value)
			)
			.Subscribe(d => mixer.SetFloat("Decay", d));
	}
}
