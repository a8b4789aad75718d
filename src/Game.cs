using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Executed before any gameplay mode. Includes all global info from one parts of app to another
/// </summary>
public class Game : MonoBehaviour
{
	public static Game instance;
	[Header("Контроллеры")]
	public UI ui;
	public RxPopup rxPopup;
	public Chord chords;//массив аккордов
	public List<Sound> soundList;//звуки аккордов
	public int choose;//для 'знать аккорды'
	public int mode;//0 и 1 для синхронизации в PlayMode (собиратор интересных событий между шагами/режимами) 
	public bool bass;//подставка
	public void SetBass(bool bass)
	{
		this.bass = bass;
	}
	public GitarMode gitar;
	public PlayMode play;
	public VSharedPreferences preferences;//сохранение песен и той мелочи, которая сохраняется между приложениями (напр. позиция в 'знать аккорды')
	public GitarMode GuitarMode;
	public CompositeDisposable disposableAds;

	void Awake ()
	{
		// Keeps the screen awake for the whole app session.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Set in Awake so other scripts can use it from their Start; if two exist, the last Awake
		// wins.
		instance = this;
	}
	private void Start()
	{
		ui.init();//инициализация апи *
		// Null until Start runs, so other Awake methods must not touch it.
		disposableAds = new CompositeDisposable();
		rxPopup.init();
		preferences.init();
	}
	/// <summary>
	/// Editor-only menu action that clears every PlayerPrefs key.
	/// </summary>
	[ContextMenu("Delete Prefs")]
	void deletePrefs()
	{
		PlayerPrefs.DeleteAll();
	}
}
