/*
 * Runs each test against a freshly loaded scene: the constructor clears PlayerPrefs, points the
 * console at a private buffer, loads the scene and keeps what loading printed. Each test then
 * passes command strings to Program.Command through Run and checks the printed text, named
 * objects' active state, sprites and texts, and fields on Game.instance. Dispose unloads the scene
 * and gives the console back. Because the console, PlayerPrefs, LANG and the scene are all
 * process-wide, the assembly turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UniRx;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the app does, and the rules it rests on: each loads the scene as the
/// example does and drives it with the example's commands, reading what it prints and shows.
/// </summary>
public class AppTests : IDisposable
{
	/// <summary>
	/// Kept so Dispose can restore it; without that, every later test class would write into this
	/// instance's buffer.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Startup output is already drained from the buffer by the constructor, so the first test
	/// reads messages such as "play Intro" from here.
	/// </summary>
	readonly string startup;

	public AppTests()
	{
		// The PlayerPrefs stub is static for the process, so without this an unlock or sound
		// setting saved by an earlier test would carry over.
		PlayerPrefs.DeleteAll();
		// Redirected before Load so that messages printed while the scene loads land in the
		// buffer.
		Console.SetOut(output);
		Load();
		startup = Run();
	}

	public void Dispose()
	{
		Scene.Unload();
		Console.SetOut(console);
	}

	static void Load()
	{
		Scene.Load();
		Engine.Frame();
	}

	/// <summary>
	/// PlayerPrefs are left alone here, so tests use this to check what survives a restart, such as
	/// an unlocked guitar or muted sound.
	/// </summary>
	static void Reload()
	{
		Scene.Unload();
		Load();
	}

	// Runs the commands and gives what they printed.
	string Run(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
		var printed = output.ToString();
		// Clearing after each read makes every call return only what was printed since the
		// previous call; Run() with no commands collects messages printed by direct calls.
		output.GetStringBuilder().Clear();
		return printed;
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static bool Active(string name) => Find(name).activeInHierarchy;
	static string Sprite(string name) => Get<Image>(name).sprite.name;

	static float Mixer(string parameter)
	{
		// Reads an exposed mixer parameter; the tests expect the Reverb slider to drive "Decay".
		Get<FX>("Game").mixer.GetFloat(parameter, out var value);
		return value;
	}

	[Fact]
	public void StartPlaysIntroAndMutesTheClickForASecond()
	{
		Assert.Contains("play Intro", startup);
		Assert.Contains("extras: ready", startup);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(Get<AudioSource>("Click").mute);
		// Polls for up to 3000 ms of wall time until the click sound is unmuted, after which
		// clicking Play must be heard.
		Assert.True(SpinWait.SpinUntil(() => !Get<AudioSource>("Click").mute, 3000));
		Assert.Contains("play Click", Run("click Play"));
	}

	[Fact]
	public void ScreensChangeFadeTheIntroAndAreHeardByTheAdController()
	{
		var changes = AdmobController.Instance.sceneLoadings;
		Run("click Play");
		Assert.True(Active("Choose"));
		Assert.False(Active("Menu"));
		Run("click Back2");
		Assert.True(Active("Menu"));
		Assert.False(Active("Choose"));
		Assert.False(Get<AudioSource>("Intro").isPlaying);
		Assert.Equal(0, Get<AudioSource>("Intro").volume);
		Run("click Play", "click Guitar0", "click Back");
		Assert.True(Active("Menu"));
		Assert.False(Active("GameScreen"));
		var ui = Game.instance.ui;
		// Called directly to show the first argument is the screen shown and the second the one
		// hidden.
		ui.changeScreen(ui.chooseCanvasGroup, ui.menuCanvasGroup);
		Assert.True(Active("Choose"));
		Assert.False(Active("Menu"));
		// Six screen changes since the count was read: Play, Back2, Play, Guitar0, Back, then the
		// direct changeScreen call.
		Assert.Equal(changes + 6, AdmobController.Instance.sceneLoadings);
	}

	[Fact]
	public void EscapeClosesThePopupsFirstThenGoesBackThenQuits()
	{
		// A locked guitar opens the ad popup; the first Escape closes only that popup, leaving the
		// lock and the Choose screen.
		Run("click Play", "click Guitar1", "key escape");
		Assert.False(Active("AdPopup"));
		Assert.True(Active("Choose"));
		Assert.True(Active("Guitar1/Lock"));
		Run("click Guitar0", "click FX", "key escape");
		Assert.False(Active("FXPopup"));
		Assert.True(Active("GameScreen"));
		Run("key escape");
		Assert.True(Active("Menu"));
		Assert.False(Active("GameScreen"));
		// From the menu Escape quits, which the Application stub reports by printing "quit".
		Assert.Contains("quit", Run("key escape"));
	}

	[Fact]
	public void ModeButtonRaisesItsGuitarAndGuitarButtonOpensThatGuitar()
	{
		Run("click Play", "click Mode1");
		Assert.Equal(1, Game.instance.mode);
		Assert.Equal(-50, ((RectTransform)Find("Mode1/Mask/Guitar").transform).anchoredPosition.y);
		Assert.Equal(-104, ((RectTransform)Find("Mode0/Mask/Guitar").transform).anchoredPosition.y);
		Run("click Mode0", "click Bass");
		Assert.Equal(2, Game.instance.choose);
		Assert.True(Active("Gitar"));
		Assert.False(Active("PlayMode"));
		Assert.Equal("guitar2", Sprite("GuitarImage"));
		Assert.Equal("back2", Sprite("Background"));
		// The bass shows four strings: the first two strings and the six-string chart are hidden
		// and the four-string chart is shown.
		Assert.False(Active("String1") || Active("String2") || Active("Chart6"));
		Assert.True(Active("Chart4"));
	}

	[Fact]
	public void ChartClickSetsTheSlotAndStringsAndASecondSlotClickTurnsTheChordOff()
	{
		Run("click Play", "click Guitar0", "click A");
		Assert.Equal("select", Sprite("A"));
		Assert.Equal("unselect", Sprite("Am"));
		Assert.Equal("A", Get<Text>("Slot1/ChordText").text);
		Assert.Equal("select", Sprite("Slot1"));
		Assert.Null(Get<Struna>("String6").source);
		// Source names read as g<instrument> s<string> f<fret>; for A, String6 has no source at
		// all.
		Assert.Equal("g0 s2 f2", Get<Struna>("String2").source.name);
		Assert.Equal("unlock0a", Get<Button>("Slot1").PrefsKey());
		// With the selector open, clicking the already selected slot turns the chord to "none" and
		// every string goes back to fret 0.
		Run("click ShowChordChoose", "click Slot1");
		Assert.Equal("none", Game.instance.gitar.chordCurrent);
		Assert.Equal("g0 s6 f0", Get<Struna>("String6").source.name);
		Assert.Equal("unselect", Sprite("Slot1"));
		Run("click Slot3");
		Assert.Equal("d", Game.instance.gitar.chordCurrent);
		Assert.Equal("select", Sprite("Slot3"));
		// Leaving and coming back drops the slot selection and selects the A chart entry again.
		Run("click Back", "click Play", "click Guitar0");
		Assert.Equal("unselect", Sprite("Slot3"));
		Assert.Equal("select", Sprite("A"));
	}

	[Fact]
	public void BassChartAndSlotsSetTheFourStrings()
	{
		Run("click Play", "click Bass", "click bass Am");
		// Only two lines are expected: String5 plays bass string 3 and String4 string 2, while
		// String3 prints nothing for this chord.
		Assert.Equal("play g2 s3 f0\nplay g2 s2 f2\n", Run("click String5", "click String4", "click String3"));
		Assert.Equal("Am", Get<Text>("BassSlot2/ChordText").text);
		Run("click ShowChordChoose", "click BassSlot2");
		Assert.Equal("unselect", Sprite("BassSlot2"));
		Assert.Equal("play g2 s2 f0\n", Run("click String4"));
	}

	[Fact]
	public void StringsPlayTheirSoundAndLeavingTheModeStopsAllButTheClick()
	{
		Run("click Play", "click Guitar0", "click Am");
		// String6 prints nothing for Am, so only the String5 line is expected.
		Assert.Equal("play g0 s5 f0\n", Run("click String5", "click String6"));
		Run("click Back");
		Assert.False(Get<AudioSource>("g0 s5 f0").isPlaying);
		// The click source keeps playing because the Back press itself played it.
		Assert.True(Get<AudioSource>("Click").isPlaying);
	}

	[Fact]
	public void ToggleSlidesChartAndSelectorAndLeavingBringsTheChartBack()
	{
		Run("click Play", "click Guitar0", "click ShowChordChoose");
		Assert.False(Active("Chart6"));
		Assert.True(Active("Choose6"));
		Assert.Equal(-1, Find("ShowFull").transform.localScale.x);
		Assert.True(Get<Button>("ShowChordChoose").interactable);
		Run("click ShowChordChoose");
		Assert.True(Active("Chart6"));
		Assert.False(Active("Choose6"));
		Run("click ShowChordChoose", "click Back", "click Play");
		// activeSelf is used because after Play the game screen is hidden, so Chart6 is inactive
		// in the hierarchy whatever its own flag is.
		Assert.True(Find("Chart6").activeSelf);
		Assert.False(Find("Choose6").activeSelf);
	}

	[Fact]
	public void FxSlidersSetTheMixerAndEachModeSetsItOnEntry()
	{
		Run("click Play", "click Guitar0", "click FX");
		Assert.Equal(1, Mixer("Pitch"));
		// Defaults on entry are Pitch 1 and Decay 0.1.
		Assert.Equal(0.1f, Mixer("Decay"));
		Assert.Equal("active", Sprite("FX"));
		Assert.False(Active("SpeedPanel"));
		Run("set Pitch 1.5", "set Reverb 0.3");
		Assert.Equal(1.5f, Mixer("Pitch"));
		Assert.Equal(0.3f, Mixer("Decay"));
		// The values set in normal mode stay in force after switching to play mode, where the FX
		// popup also shows the speed panel.
		Run("click CloseFX", "click Back", "click Play", "click Mode1", "click Guitar0", "click FX");
		Assert.Equal(1.5f, Mixer("Pitch"));
		Assert.Equal(0.3f, Mixer("Decay"));
		Assert.True(Active("SpeedPanel"));
		Run("key escape");
		Assert.Equal("idle", Sprite("FX"));
	}

	[Fact]
	public void PlayModeTakesTheInstrumentsTrackAndItsPaceFollowsTheSpeed()
	{
		Run("click Play", "click Mode1", "click Guitar0");
		var play = Game.instance.play;
		Assert.Equal("Greensleeves", play.trackInfo.title);
		Assert.Equal(960, play.pace);
		Run("click FX", "set Speed 0.5");
		// At speed 0.5 the pace rises from 960 to 1440.
		Assert.Equal(1440, play.pace);
		Run("click CloseFX", "click Back", "click Play", "click Bass");
		Assert.Equal("Walking bass", play.trackInfo.title);
		// The bass track is read while the speed is still 0.5 from the guitar session.
		Assert.Equal(1200, play.pace);
	}

	[Fact]
	public void LockedGuitarOpensOnlyAfterAWatchedAdAndStaysOpen()
	{
		Run("click Play", "click Guitar1");
		Assert.True(Active("AdPopup"));
		// Until Advertisement.result is set, watching reports Failed: the popup closes but the
		// lock stays.
		Assert.Contains("ad: Failed", Run("click Watch"));
		Assert.False(Active("AdPopup"));
		Run("click Guitar1", "click Close", "click Guitar1");
		Assert.True(Active("Guitar1/Lock"));
		Assert.False(Active("GameScreen"));
		Advertisement.result = ShowResult.Finished;
		Run("click Watch");
		Assert.False(Active("Guitar1/Lock"));
		Run("click Guitar1");
		Assert.True(Active("GameScreen"));
		Assert.Equal(1, Game.instance.choose);
		// The unlock is kept in PlayerPrefs, so it holds after a reload.
		Reload();
		Run("click Play", "click Guitar1");
		Assert.True(Active("GameScreen"));
		PlayerPrefs.DeleteAll();
		Reload();
		// With prefs cleared the lock comes back on reload; hiding Lock by hand still lets the
		// guitar open, so the click goes by the Lock object's state.
		Find("Guitar1/Lock").SetActive(false);
		Run("click Play", "click Guitar1");
		Assert.True(Active("GameScreen"));
	}

	[Fact]
	public void SoundAndVibrationToggleAndAreRestored()
	{
		Run("click Sound", "click Vibro");
		Reload();
		Assert.False(Preferences.soundEnabled.Value);
		Assert.False(Preferences.vibrationEnabled.Value);
		// With sound off, touching a string prints no "play" line.
		Assert.DoesNotContain("play", Run("click Play", "click Guitar0", "click String5"));
		Run("click Back", "click Sound");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Assert.Equal("open URL https://example.com/more-games\nopen URL https://example.com/policy\n", Run("click MoreGames", "click Policy"));
	}

	[Fact]
	public void ShareAndLabelsFollowTheSystemLanguage()
	{
		// Expects LANG not to start with "ru" when the tests start, since the stub derives the
		// system language from it.
		Assert.Equal("share: Play the guitar on your phone with Guitar #valvavio  ссылка на апу в маркете\n", Run("click Share"));
		Assert.Equal("PLAY", Get<Text>("PlayText").text);
		var language = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		try
		{
			// Reloaded so the scene reads the language again after LANG changes.
			Reload();
			Assert.Equal("ИГРАТЬ", Get<Text>("PlayText").text);
			Assert.Equal("ДРУГИЕ ИГРЫ", Get<Text>("MoreGamesText").text);
			Assert.Contains("share: Играй на гитаре в телефоне с приложением Гитара #valvavio", Run("click Share"));
		}
		finally
		{
			// Restored in finally so later tests see the original LANG even when an assertion
			// fails.
			Environment.SetEnvironmentVariable("LANG", language);
		}
	}

	[Fact]
	public void LabelColourFollowsThePointerUnlessUnpressHandlingIsOff()
	{
		Run("click Play", "click Guitar0");
		var colorize = Get<FontColorize>("F");
		var label = Get<Text>("F/ChordText");
		var idle = label.color;
		var pressed = new Color(1, 0.5f, 0);
		colorize.OnPointerDown(null);
		Assert.Equal(pressed, label.color);
		colorize.OnPointerUp(null);
		Assert.Equal(idle, label.color);
		colorize.OnPointerDown(null);
		// Leaving the label while pressed also restores the idle colour.
		colorize.OnPointerExit(null);
		Assert.Equal(idle, label.color);
		Run("click F");
		Assert.Equal(pressed, label.color);
		// Choosing another chord returns F's label to idle.
		Run("click C");
		Assert.Equal(idle, label.color);
		// With this private field set, pointer down no longer changes the colour.
		typeof(FontColorize).GetField("disableUnpressHandle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(colorize, true);
		colorize.OnPointerDown(null);
		Assert.Equal(idle, label.color);
	}

	[Fact]
	public void AndroidHelpersReachThePluginAndItsPressesReachTheHandlersWhileEnabled()
	{
		var extras = Get<AndroidExtras>("Game");
		extras.showToast("saved");
		extras.showAlertDialog("Rate?", "OK");
		extras.showAlertDialog("Quit?", "Yes", "No");
		UnityAndroidExtras.instance.onAlertButtonClicked("");
		UnityAndroidExtras.instance.onAlertNegativeButtonClicked("");
		// Run() with no commands collects what these direct calls printed, including the two
		// button handlers.
		Assert.Equal("toast: saved\nalert: Rate? [OK]\nalert: Quit? [Yes] [No]\npositive clicked\nnegative clicked\n", Run());
		Scene.Unload();
		UnityAndroidExtras.instance.onAlertButtonClicked("");
		UnityAndroidExtras.instance.onAlertNegativeButtonClicked("");
		// After unloading, the plugin's callbacks reach no handler, so nothing is printed.
		Assert.Equal("", Run());
	}

	[Fact]
	public void DeletePrefsMenuActionClearsPlayerPrefs()
	{
		PlayerPrefs.SetInt("Guitar1", 1);
		// Single throws unless exactly one non-public instance method of Game carries ContextMenu.
		typeof(Game).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
			.Single(m => m.GetCustomAttribute<ContextMenu>() != null)
			.Invoke(Game.instance, null);
		// GetInt gives its default 0 for a missing key, which shows the key was removed.
		Assert.Equal(0, PlayerPrefs.GetInt("Guitar1"));
	}

	[Fact]
	public void MonoBehaviourSubscribePassesValuesOnlyWhileTheBehaviourIsEnabled()
	{
		Run("click Play", "click Guitar0");
		var gitar = Game.instance.gitar;
		var source = new Subject<int>();
		var values = new List<int>();
		source.MonoBehaviourSubscribe(gitar).Subscribe(values.Add);
		source.OnNext(1);
		gitar.gameObject.SetActive(false);
		source.OnNext(2);
		gitar.gameObject.SetActive(true);
		source.OnNext(3);
		// Value 2 is dropped because the behaviour's object was inactive when it was sent.
		Assert.Equal(new[] { 1, 3 }, values);
	}
}
