/*
 * Drives a chord-playing screen in which a chord name picks a sound for each string. A chord
 * chosen from the chart rows or the selector row goes to SetChord. SetChord finds it in the
 * six-string or four-string table from game.chords and gives each Struna a clip from
 * game.soundList, or null for a muted string. Start builds Rx pipelines that choose the button
 * sets by game.bass and restore highlights on start and on each re-enable. A toggle button tweens
 * between the chord panel and the chooser panel. ChordButtonExtensions reads and writes button
 * labels and swaps sprites through the static instance set in Awake.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System.Collections.Generic;
using DG.Tweening;
using UniRx.Triggers;

public class GitarMode : MonoBehaviour
{
    public Game game;
    public List<Struna> strunList;
    [Header("Объекты")]
    public List<ThreeChord> threeChord;
    public List<ThreeChord> threeChord4;
    public List<Image> dotImageList;
    public GameObject chord6Obj;
    public GameObject chord4Obj;
    public Image guitar;
    public Image back;

    [Header("Ресурсы")]
    public List<Sprite> chordBtnSprite;
    public List<Sprite> closeBtnSprite;
    public List<Setting> settings;

    [Header("Debug")]
    public string chordCurrent;

    [Header("Настройки")]
    public List<LockGitar> gitarLockList;
  
    [System.Serializable]
    public class LockGitar
    {
        public List<LockChord> chordList;
    }

    [System.Serializable]
    public class LockChord
    {
        public List<bool> isLock;
    }

    [Header("Ubdate")]
    public static GitarMode instance;
    public Sprite SelectChord;
    public Sprite UnselectChord;
    public Button[] Chord6Buttons;
    public Button[] Chord4Buttons;
    public Sprite SelectChordIcon;
    public Button ShowChordChoose;
    public RectTransform ShowFullButton;
    public GameObject Choose6;
    public GameObject Choose4;
    [SerializeField]
    public Button[] Chords61Button;
    public Button[] Chords62Button;
    public Button[] Chords63Button;
    public Button[] Chords64Button;
    public Button[] Chords65Button;
    public Button[] Chords66Button;

    [SerializeField]
    public Button[] Chords41Button;
    public Button[] Chords42Button;
    public Button[] Chords43Button;
    public Button[] Chords44Button;

    CompositeDisposable disposable;
    /// <summary>
    /// Both are reassigned on start and on each enable from game.bass. Row i of fullChordButtons
    /// pairs with selector slot i of selectChordButtons.
    /// </summary>
    Button[] selectChordButtons;
    Button[][] fullChordButtons;

    void Awake()
    {
        instance = this;
        disposable = new CompositeDisposable();
    }

    private void OnEnable()
    {
        // game.choose indexes settings here and game.soundList in SetChord, so it must be valid
        // for both.
        guitar.sprite = settings[game.choose].guitar;
        back.sprite = settings[game.choose].back;
    }

    void Start()
    {
        // Row order matters: the Zip calls below pair row i with selector button i and stop at the
        // shorter sequence.
        var chord6buttons = new[]
        {
            Chords61Button,
            Chords62Button,
            Chords63Button,
            Chords64Button,
            Chords65Button,
            Chords66Button
        };
        
        var chord4buttons = new[]
        {
            Chords41Button,
            Chords42Button,
            Chords43Button,
            Chords44Button
        };

        // StartWith runs each pipeline at subscribe time and again on every enable, in
        // subscription order. So the button sets are assigned before the next two pipelines read
        // them.
        this.OnEnableAsObservable()
            .StartWith(Unit.Default)
            .Subscribe(_ =>
            {
                selectChordButtons = !game.bass ? Chord6Buttons : Chord4Buttons;
                fullChordButtons = !game.bass ? chord6buttons : chord4buttons;
            });

        this.OnEnableAsObservable()
            .StartWith(Unit.Default)
            .Subscribe(_ => selectChordButtons.ToList().ForEach(b => b.Unselect()));
        
        // For each chart row, the button whose label matches its paired selector's label is
        // highlighted again. ChordText lowercases both sides, so "Am" and "am" match.
        this.OnEnableAsObservable()
            .StartWith(Unit.Default)
            .SelectMany(_ => fullChordButtons.ToObservable().Zip(selectChordButtons.ToObservable(),
                    (c1, c2) => new {fullChordBtn = c1, selectButton = c2 })
                .SelectMany(p => p.fullChordBtn.ToObservable().Where(bs => String.Equals(bs.ChordText(), p.selectButton.ChordText(), StringComparison.CurrentCultureIgnoreCase))))
            .Subscribe(bs => bs.SetSelected());
        
        // Wired to the six-string and the bass arrays, set up once in Start. A chart click
        // highlights that button alone in its row and marks the paired selector slot. The selector
        // then takes the chord name with its first letter capitalised, for example "am" becomes
        // "Am".
        chord6buttons.Concat(chord4buttons).ToObservable().Zip(Chord6Buttons.Concat(Chord4Buttons).ToObservable(),
                (c1, c2) => new {fullChordBtn = c1, selectButton = c2 })
            .SelectMany(p => p.fullChordBtn.ToObservable()
                .SelectMany(b => b.OnClickAsObservable().Select(_ => b))
                .Do(btn =>
                {
                    game.ui.clickSnd.Play();
                    p.fullChordBtn
                        .ToList().ForEach(b => b.Unselect());
                    
                    btn.SetSelected();
                    
                    selectChordButtons
                        .ToList().ForEach(b => b.Unselect());
                    
                    p.selectButton.SetSelected();
                })
                .Select(ChordButtonExtensions.ChordText)
                .Do(ch => p.selectButton.SetChordText(char.ToUpper(ch[0]) + ch.Substring(1))))
            .Subscribe(ch => SetChord(ch));
        
        // Selector clicks toggle. If the clicked label equals chordCurrent, "none" is emitted and
        // the button stays unselected; otherwise it is highlighted and its chord is set. For
        // example, with chordCurrent "am", clicking "Am" yields "none".
        Chord6Buttons.Concat(Chord4Buttons).ToObservable()
            .SelectMany(b => b.OnClickAsObservable().Select(_ => b))
            .Do(e =>
            {
                game.ui.clickSnd.Play();
                selectChordButtons.ToList().ForEach(b => b.Unselect());
            })
            .GroupBy(b => b.ChordText() == chordCurrent)
            .SelectMany(gp => gp.Key
                ? gp.Select(_ => "none")
                : gp.Do(b => b.SetSelected()).Select(ChordButtonExtensions.ChordText))
            .Subscribe(ch => SetChord(ch));
        
        // This also fires on disable while the chord panel is hidden, which runs the second branch
        // so the chord panel is shown again.
        ShowChordChoose.OnClickAsObservable()
            .Do(_ => game.ui.clickSnd.Play())
            .Merge(this.OnDisableAsObservable().Where(_ => !(!game.bass ? chord6Obj : chord4Obj).activeSelf))
            .Select(_ => !game.bass
                ? new {chord = chord6Obj.GetComponent<RectTransform>(), choose = Choose6.GetComponent<RectTransform>()}
                : new {chord = chord4Obj.GetComponent<RectTransform>(), choose = Choose4.GetComponent<RectTransform>()})
            .Select(p => p.chord.gameObject.activeSelf
                ? DOTween.Sequence()
                    .Pause()
                    .Append(p.chord.DOAnchorPosX(182.4f, 0.3f).OnComplete(() => p.chord.gameObject.SetActive(false)))
                    .Join(ShowChordChoose.GetComponent<RectTransform>().DOLocalMoveX(195, 0.3f).OnPlay(() => ShowChordChoose.interactable = false))
                    .Join(ShowFullButton.DOScaleX(-1, 0.3f))
                    .Append(p.choose.DOAnchorPosX(0, 0.3f).OnPlay(() => p.choose.gameObject.SetActive(true)))
                    .OnComplete(() => ShowChordChoose.interactable = true)
                : DOTween.Sequence()
                    .Pause()
                    .Append(p.choose.DOAnchorPosX(366, 0.3f).OnComplete(() => p.choose.gameObject.SetActive(false)))
                    .Join(ShowChordChoose.GetComponent<RectTransform>().DOLocalMoveX(436.72f, 0.3f).OnPlay(() => ShowChordChoose.interactable = false))
                    .Join(ShowFullButton.DOScaleX(1, 0.3f))
                    .Append(p.chord.DOAnchorPosX(0, 0.3f).OnPlay(() => p.chord.gameObject.SetActive(true)))
                    .OnComplete(() => ShowChordChoose.interactable = true))
            .Subscribe(seq => seq.Play());
    }

    private void OnDisable()
    {
        // Stops each AudioSource found in active objects of the scene, except the shared click
        // sound.
        foreach (AudioSource s in FindObjectsOfType<AudioSource>())
        {
            if(s != game.ui.clickSnd) s.Stop();
        }
    }

    /// <summary>
    /// For bass, the first two strings are hidden, matching SetChord's bass branch, which fills
    /// only strunList[2] to strunList[5].
    /// </summary>
    public void init()
    {
        SetChord("none");
        strunList[0].gameObject.SetActive(!game.bass);
        strunList[1].gameObject.SetActive(!game.bass);
        chord4Obj.SetActive(game.bass);
        chord6Obj.SetActive(!game.bass);
    }

    /// <summary>
    /// The name must match exactly, with case. frets[i] is the fret for string i, and -1 mutes. For
    /// six strings, i=0 with fret 3 sets strunList[5] to sound[6,3], and i=5 uses strunList[0] and
    /// row 1. For bass, i=0 maps to strunList[5] and row 4, and i=3 maps to strunList[2] and row 1.
    /// </summary>
    public void SetChord(string name)
    {
        chordCurrent = name;
        if (!game.bass)
        {
            var comp = game.chords.dict6.FirstOrDefault(x => x.name == name);
            // On a miss, including "none" when the table has no such entry, chordCurrent has
            // already changed but the string sources keep their earlier clips.
            if (comp == null)
            {
                print("NOT FIND NAME");
                return;
            }

            for (int i = 0; i < comp.frets.Count; i++)
            {
                strunList[5 - i].source = comp.frets[i] == -1
                    ? null
                    : game.soundList[game.choose].sound[6 - i, comp.frets[i]];
            }
        }
        else
        {
            var comp = game.chords.dict4.FirstOrDefault(x => x.name == name);
            if (comp == null)
            {
                print("NOT FIND NAME");
                return;
            }

            for (int i = 0; i < comp.frets.Count; i++)
            {
                strunList[3 - i + 2].source = comp.frets[i] == -1
                    ? null
                    : game.soundList[game.choose].sound[4 - i, comp.frets[i]];
            }
        }
    }

    [Serializable]
    public struct Setting
    {
        public Sprite guitar;
        public Sprite back;
    }
}

/// <summary>
/// Each button needs a ChordText child holding a Text and a FontColorize component.
/// </summary>
public static class ChordButtonExtensions
{
    private const string SelectIconGameObjectName = "SelectIcon";
    private const string ChordTextGameObjectName = "ChordText";

    /// <summary>
    /// Lowercased, so every comparison made through this method ignores case, while SetChordText
    /// may write mixed case.
    /// </summary>
    public static string ChordText(this Button button)
        => button.gameObject.Child(ChordTextGameObjectName).GetComponent<Text>().text.ToLower();
    
    /// <summary>
    /// For example, choose 2 and label "Am" give "unlock2am".
    /// </summary>
    public static string PrefsKey(this Button button)
        => "unlock" + Game.instance.choose + button.ChordText();

    public static void SetChordText(this Button button, string chord)
        => button.gameObject.Child(ChordTextGameObjectName).GetComponent<Text>().text = chord;
    
    public static void SetSelected(this Button button)
    {
        button.image.sprite = GitarMode.instance.SelectChord;
        button.GetComponent<FontColorize>().SetPressedColor();
    }

    public static void Unselect(this Button button)
    {
        button.image.sprite = GitarMode.instance.UnselectChord;
        button.GetComponent<FontColorize>().SetIdleColor();
    }
}
