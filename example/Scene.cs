/*
 * Builds the game's object tree the way a loaded scene would arrive. The script components go on
 * the root, followed by the menu, the mode chooser, the game screen with its guitar and play
 * modes, and the ad popup, all wired into the scripts' fields by assignment or, for private
 * fields, by reflection. Everything is made under an inactive root, so no behaviour wakes while
 * its fields are still empty. The last step activates the root, which sends Awake and OnEnable
 * down to the active parts, and Start follows only at the next Engine.Frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene, as Unity's loader would load it: the objects that the scripts' fields name, built under an
/// inactive root that is activated last. Art and sounds are blank placeholders that carry only a name.
/// </summary>
public static class Scene
{
	public static GameObject root;
	/// <summary>
	/// ChordButton reads this field, so it must be assigned, as it is when the guitar's sprites are
	/// set, before the first Chart call; chord buttons made earlier would get a null sprite.
	/// </summary>
	static Sprite unselect;

	/// <summary>
	/// Each row becomes one pair of GitarMode ChordsN buttons, each label being both the button's
	/// name and its text; chart6[4] gives buttons "G" and "A7" for Chords65Button.
	/// </summary>
	static readonly string[][] chart6 = { new[] { "Am", "A" }, new[] { "C", "F" }, new[] { "D", "Dm" }, new[] { "E", "Em" }, new[] { "G", "A7" }, new[] { "D7", "E7" } };
	/// <summary>
	/// These labels repeat six-string ones (E, Em, A, Am, D, Dm, G, C), so Chart gives these
	/// buttons the "bass " prefix; Find returns the first object of a name and could not otherwise
	/// tell them apart.
	/// </summary>
	static readonly string[][] chart4 = { new[] { "E", "Em" }, new[] { "A", "Am" }, new[] { "D", "Dm" }, new[] { "G", "C" } };

	// Frets from the lowest string, -1 muted; "none" is the open strings.
	static readonly string[] dict6 = { "none 0 0 0 0 0 0", "am -1 0 2 2 1 0", "a -1 0 2 2 2 0", "c -1 3 2 0 1 0", "f 1 3 3 2 1 1", "d -1 -1 0 2 3 2", "dm -1 -1 0 2 3 1", "e 0 2 2 1 0 0", "em 0 2 2 0 0 0", "g 3 2 0 0 0 3", "a7 -1 0 2 0 2 0", "d7 -1 -1 0 2 1 2", "e7 0 2 0 1 0 0" };
	/// <summary>
	/// Compositions parses each entry into a name and one fret per string: "am -1 0 2 -1" gives
	/// name am and frets -1, 0, 2, -1.
	/// </summary>
	static readonly string[] dict4 = { "none 0 0 0 0", "e 0 2 2 1", "em 0 2 2 0", "a -1 0 2 2", "am -1 0 2 -1", "d -1 -1 0 2", "dm -1 -1 0 -1", "g 3 -1 0 0", "c -1 3 2 0" };

	public static void Load()
	{
		root = new GameObject("Game");
		// AddComponent wakes a behaviour only on an object active in the hierarchy, so the scripts
		// added below stay asleep until the root is activated at the end.
		root.SetActive(false);
		var game = root.AddComponent<Game>();
		var ui = game.ui = root.AddComponent<UI>();
		var fx = root.AddComponent<FX>();
		var chord = game.chords = root.AddComponent<Chord>();
		game.preferences = root.AddComponent<VSharedPreferences>();
		root.AddComponent<AndroidExtras>();
		Set(ui, "intro", Add<AudioSource>("Intro", root));
		ui.clickSnd = Add<AudioSource>("Click", root);
		ui.backClick = Add<AudioSource>("BackClick", root);
		fx.mixer = new AudioMixer { name = "Mixer" };
		// Choice 2 is the bass, with four string rows, while choices 0 and 1 get six; with seven
		// frets a row this adds 42 + 42 + 28 = 112 AudioSource children to the root.
		game.soundList = Enumerable.Range(0, 3).Select(choice => Sounds(choice, choice == 2 ? 4 : 6)).ToList();
		chord.dict6 = Compositions(dict6);
		chord.dict4 = Compositions(dict4);
		chord.trackList = new List<Chord.Track> { new Chord.Track { title = "Greensleeves", artist = "Traditional", tempo = 120, tabs = "am c g am" } };
		chord.trackBassList = new List<Chord.Track> { new Chord.Track { title = "Walking bass", artist = "Traditional", tempo = 100, tabs = "e a d g" } };
		ui.active = new Sprite { name = "active" };
		ui.idle = new Sprite { name = "idle" };

		var menu = ui.menuCanvasGroup = Add<CanvasGroup>("Menu", root);
		Button("Play", menu.gameObject, ui.btnPlay);
		Button("MoreGames", menu.gameObject, ui.btnMoreGames);
		Button("Policy", menu.gameObject, ui.btnPolicy);
		Button("Sound", menu.gameObject, ui.btnSound);
		Button("Vibro", menu.gameObject, ui.btnVibro);
		Button("Share", menu.gameObject, ui.btnShare);
		ui.playText = Label("PlayText", menu.gameObject, "PLAY");
		ui.policyText = Label("PolicyText", menu.gameObject, "Privacy Policy");
		ui.moreGamesText = Label("MoreGamesText", menu.gameObject, "MORE GAMES");
		ui.urlMoreGames = "https://example.com/more-games";
		ui.urlPolicy = "https://example.com/policy";

		var choose = ui.chooseCanvasGroup = Add<CanvasGroup>("Choose", root);
		choose.gameObject.SetActive(false);
		ui.guitarModeBtnList = new List<Button> { Button("Mode0", choose.gameObject, () => ui.btnChooseMode(0)), Button("Mode1", choose.gameObject, () => ui.btnChooseMode(1)) };
		// Both mode buttons get children named Mask and Guitar, so only a path such as
		// "Mode1/Mask/Guitar" reaches the second button's ones.
		ui.guitarModeBtnList.ForEach(b => Make("Guitar", Make("Mask", b.gameObject)));
		// Persistent listeners run in the order given, so SetBass runs before btnChoose on each of
		// the three guitar buttons.
		Button("Guitar0", choose.gameObject, () => game.SetBass(false), () => ui.btnChoose(0));
		var locked = Button("Guitar1", choose.gameObject, () => game.SetBass(false), () => ui.btnChoose(1));
		Set(locked.gameObject.AddComponent<Item>(), "_lock", Add<Image>("Lock", locked.gameObject));
		Button("Bass", choose.gameObject, () => game.SetBass(true), () => ui.btnChoose(2));
		Button("Back2", choose.gameObject, ui.btnBack2);

		var screen = ui.gameCanvasGroup = Add<CanvasGroup>("GameScreen", root);
		screen.gameObject.SetActive(false);
		Button("Back", screen.gameObject, ui.btnBack);
		var popup = ui.fxPopup = Make("FXPopup", screen.gameObject);
		popup.SetActive(false);
		ui.showFXPopup = Button("FX", screen.gameObject, () => popup.SetActive(true));
		ui.showFXPopup.image.sprite = ui.idle;
		fx.pitch = Slider("Pitch", popup, 1);
		fx.reverb = Slider("Reverb", popup, 0.5f);
		ui.playPopup = Make("SpeedPanel", popup);
		ui.playPopup.SetActive(false);
		fx.speed = Slider("Speed", ui.playPopup, 0);
		Button("CloseFX", popup, () => popup.SetActive(false));
		var gitar = game.gitar = Add<GitarMode>("Gitar", screen.gameObject);
		fx.liveMode = gitar.gameObject;
		// One PlayMode serves as both fx.pm and game.play. Because it is inactive, the root's
		// activation passes it over, so its OnEnable, which reads Game.instance, first runs when
		// something switches it on.
		var play = fx.pm = game.play = Add<PlayMode>("PlayMode", screen.gameObject);
		fx.playMode = ui.play = play.gameObject;
		play.gameObject.SetActive(false);

		var g = gitar.gameObject;
		gitar.game = game;
		gitar.guitar = Add<Image>("GuitarImage", g);
		gitar.back = Add<Image>("Background", g);
		gitar.strunList = Enumerable.Range(1, 6).Select(j => Add<Struna>("String" + j, g)).ToList();
		gitar.SelectChord = new Sprite { name = "select" };
		gitar.UnselectChord = unselect = new Sprite { name = "unselect" };
		gitar.settings = Enumerable.Range(0, 3).Select(n => new GitarMode.Setting { guitar = new Sprite { name = "guitar" + n }, back = new Sprite { name = "back" + n } }).ToList();
		gitar.chord6Obj = Make("Chart6", g);
		var chart = Chart(chart6, gitar.chord6Obj, "");
		gitar.Chords61Button = chart[0];
		gitar.Chords62Button = chart[1];
		gitar.Chords63Button = chart[2];
		gitar.Chords64Button = chart[3];
		gitar.Chords65Button = chart[4];
		gitar.Chords66Button = chart[5];
		gitar.Choose6 = Selector("Choose6", g);
		gitar.Chord6Buttons = Slots(new[] { "Am", "C", "D", "Em", "G", "E7" }, gitar.Choose6, "Slot");
		gitar.chord4Obj = Make("Chart4", g);
		chart = Chart(chart4, gitar.chord4Obj, "bass ");
		gitar.Chords41Button = chart[0];
		gitar.Chords42Button = chart[1];
		gitar.Chords43Button = chart[2];
		gitar.Chords44Button = chart[3];
		gitar.Choose4 = Selector("Choose4", g);
		gitar.Chord4Buttons = Slots(new[] { "E", "A", "D", "G" }, gitar.Choose4, "BassSlot");
		gitar.ShowChordChoose = Button("ShowChordChoose", g);
		gitar.ShowChordChoose.transform.localPosition.x = 436.72f;
		// The cast holds because every GameObject gets a RectTransform as its first component when
		// it is constructed.
		gitar.ShowFullButton = (RectTransform)Add<Image>("ShowFull", g).transform;

		var ad = game.rxPopup = Add<RxPopup>("AdPopup", root);
		ad.gameObject.SetActive(false);
		ad.watchButton = Button("Watch", ad.gameObject);
		Button("Close", ad.gameObject, ad.OnClosePopupButton);

		// Sends Awake and then OnEnable to the root's behaviours and, recursively, to each child
		// whose own active flag is set; the screens, popups and PlayMode switched off above get
		// nothing yet.
		root.SetActive(true);
	}

	public static void Unload() => Engine.Unload(root);

	static GameObject Make(string name, GameObject parent)
	{
		var gameObject = new GameObject(name);
		// The parent is set before Add adds its component, so AddComponent sees the parent's state
		// and, under the inactive root, wakes nothing.
		gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

	// A private [SerializeField], set as Unity's loader sets it.
	static void Set(object target, string field, object value)
		=> target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	static Text Label(string name, GameObject parent, string text)
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		label.color = new Color(1, 1, 1);
		return label;
	}

	/// <summary>
	/// Every button also gets an Image. Its listeners are persistent, run in the given order before
	/// any run-time listeners, and each can be switched off by its index.
	/// </summary>
	static Button Button(string name, GameObject parent, params UnityAction[] persistentListeners)
	{
		var button = Add<Button>(name, parent);
		button.gameObject.AddComponent<Image>();
		foreach (var call in persistentListeners)
			button.onClick.AddPersistentListener(call);
		return button;
	}

	static Button ChordButton(string name, GameObject parent, string label)
	{
		var button = Button(name, parent);
		button.image.sprite = unselect;
		Set(button.gameObject.AddComponent<FontColorize>(), "pressed", new Color(1, 0.5f, 0));
		Label("ChordText", button.gameObject, label);
		return button;
	}

	// A chart's rows of chord buttons, each named by its label.
	static Button[][] Chart(string[][] rows, GameObject chart, string prefix)
		=> rows.Select(row => row.Select(label => ChordButton(prefix + label, chart, label)).ToArray()).ToArray();

	// A selector's slots, numbered from 1, with the chords they hold at start.
	static Button[] Slots(string[] labels, GameObject selector, string prefix)
		=> labels.Select((label, k) => ChordButton(prefix + (k + 1), selector, label)).ToArray();

	// Active but slid out, so that its slots wake (FontColorize finds its label) before GitarMode.Start
	// unselects them; ShowChordChoose slides it in, and hides it when it slides out.
	static GameObject Selector(string name, GameObject parent)
	{
		var selector = Make(name, parent);
		((RectTransform)selector.transform).anchoredPosition.x = 366;
		return selector;
	}

	static Slider Slider(string name, GameObject parent, float value)
	{
		var slider = Add<Slider>(name, parent);
		slider.value = value;
		return slider;
	}

	static Sound Sounds(int choice, int rows)
	{
		// Sizing the array rows + 1 lets rows be indexed from 1, and frets run from 0 to 6. For
		// the bass, rows = 4 gives a [5, 7] array whose row 0 stays null, filled with sources
		// named "g2 s1 f0" through "g2 s4 f6".
		var sound = new Sound { sound = new AudioSource[rows + 1, 7] };
		for (int row = 1; row <= rows; row++)
			for (int fret = 0; fret <= 6; fret++)
				sound.sound[row, fret] = Add<AudioSource>($"g{choice} s{row} f{fret}", root);
		return sound;
	}

	/// <summary>
	/// Words are split on single spaces, so a doubled space gives an empty word and int.Parse
	/// throws.
	/// </summary>
	static List<Chord.Composition> Compositions(string[] lines)
		=> lines.Select(line => line.Split(' '))
			.Select(words => new Chord.Composition { name = words[0], frets = words.Skip(1).Select(int.Parse).ToList() })
			.ToList();
}
