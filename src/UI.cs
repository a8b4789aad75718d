/*
 * Drives the menu, item-choice and game screens by fading CanvasGroups in and out, and passes
 * button presses into the shared Game instance. init must run first: it caches Game.instance, sets
 * up reactive subscriptions that keep popup indicators in sync, and starts the intro music, which
 * fades out once the menu is first disabled. The button handlers write the choice and mode into
 * Game. applyChoose then uses the mode to activate either the gitar or the play object. Update
 * maps the Escape key to closing the topmost popup or stepping back one screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using System;

public class UI : MonoBehaviour {
    /// <summary>
    /// Assigned only in init, so any handler that reads game before init runs throws a
    /// NullReferenceException.
    /// </summary>
    private Game game;
    [SerializeField]
    private AudioSource intro;

    [Header("Update")]
    public GameObject fxPopup;
    public Button showFXPopup;
    public Sprite active;
    public Sprite idle;
    public GameObject play;
    public GameObject playPopup;

    [Header ("Экраны")]
    public CanvasGroup menuCanvasGroup;
    public CanvasGroup chooseCanvasGroup;
    public CanvasGroup gameCanvasGroup;

    [Header("Меню")]
    public Text policyText;
    public Text playText;
    public Text moreGamesText;

    [Header("Выбор итема")]
    public System.Collections.Generic.List<Button> lockBtnList;

    [Header("Ресурсы и Объекты")]
    public System.Collections.Generic.List<Button> guitarBtnList;
    public System.Collections.Generic.List<Button> guitarModeBtnList;
    public System.Collections.Generic.List<Sprite> guitarBtnSpriteList;

    [Header("Прочее")]
    public string urlMoreGames;
    public string urlPolicy;
    public string iOSMoreGamesUrl;

    [Header("Звуки")]
    public AudioSource clickSnd;
    public AudioSource backClick;

    public void init () {
        game = Game.instance;
        showChoose ();
        rxSubscribe ();
        intro.Play ();

        // First() makes this fire only on the menu's first disable: the intro fades to silence
        // over 0.3 s and then stops.
        menuCanvasGroup.gameObject.OnDisableAsObservable ().First ().Subscribe (_ => {
            intro.DOFade (0, 0.3f).OnComplete (() => { intro.Stop (); });
        });

        // The three texts are replaced only for Russian; other languages keep the text set in the
        // scene.
        if (Application.systemLanguage != SystemLanguage.Russian)
            return;

        policyText.text = "Политика Конфиденциальности";
        playText.text = "ИГРАТЬ";
        moreGamesText.text = "ДРУГИЕ ИГРЫ";
    }

    private void rxSubscribe () {
        // Mutes the click sound when the one-second timer is subscribed and unmutes it when the
        // timer fires, so clicks played in the first second are silent.
        Observable.Timer (TimeSpan.FromSeconds (1)).DoOnSubscribe (() => { clickSnd.mute = true; }).Subscribe (_ => { clickSnd.mute = false; });
        // The FX button shows the active sprite while fxPopup is enabled and idle once it is
        // disabled; the sprite changes only on those events, not at subscription.
        Observable.Merge (
            fxPopup.OnEnableAsObservable ().Select (_ => active),
            fxPopup.OnDisableAsObservable ().Select (_ => idle)
        ).Subscribe (s => { showFXPopup.image.sprite = s; });

        // On every enable or disable of play, playPopup is set to match play.activeInHierarchy.
        Observable.Merge (
            play.OnEnableAsObservable (),
            play.OnDisableAsObservable ()
        ).Subscribe (_ => { playPopup.SetActive (play.activeInHierarchy); });
    }

    public void btnPlay () {
        clickSnd.Play ();
        changeScreen (chooseCanvasGroup, menuCanvasGroup, 1);
    }

    public void btnMoreGames () {
        Application.OpenURL (urlMoreGames);
    }

    public void btnPolicy () {
        Application.OpenURL (urlPolicy);
    }

    /// <summary>
    /// Stores the choice and goes straight on to the game screen through applyChoose, which plays
    /// the click sound a second time.
    /// </summary>
    public void btnChoose (int num) {
        clickSnd.Play ();
        game.choose = num;
        applyChoose ();
    }

    /// <summary>
    /// Tweens every mode button's Mask/Guitar image down to y -104, then raises the selected one to
    /// -50; num must be a valid index into guitarModeBtnList.
    /// </summary>
    public void btnChooseMode (int num) {
        clickSnd.Play ();
        game.mode = num;
        foreach (Button b in guitarModeBtnList) {
            b.gameObject.Child("Mask").Child("Guitar").GetComponent<RectTransform>().DOAnchorPosY(-104, 0.3f);
        }
        guitarModeBtnList[num].gameObject.Child("Mask").Child("Guitar").GetComponent<RectTransform>().DOAnchorPosY(-50, 0.3f);
    }

    public void btnBack () {
        backClick.Play ();
        changeScreen (menuCanvasGroup, gameCanvasGroup, 1);
    }

    public void btnBack2 () {
        backClick.Play ();
        changeScreen (menuCanvasGroup, chooseCanvasGroup, 1);
    }

    /// <summary>
    /// Mode 0 swaps the screens instantly. Mode 1 shows the target at alpha 0 and fades it in over
    /// 0.3 s, while the other fades out over 0.15 s and is deactivated when that fade completes.
    /// Any other mode does nothing after the AdmobController call.
    /// </summary>
    public void changeScreen (CanvasGroup show, CanvasGroup hide, int mode = 0) {
        AdmobController.Instance.SceneLoading ();
        switch (mode) {
            case 0:
                hide.alpha = 0f;
                show.alpha = 1f;
                hide.gameObject.SetActive (false);
                show.gameObject.SetActive (true);
                break;

            case 1:
                show.alpha = 0f;
                show.gameObject.SetActive (true);

                show.DOFade (1, 0.3f);
                hide.DOFade (0, 0.15f).OnComplete (() => {
                    hide.gameObject.SetActive (false);
                });
                break;
        }
    }

    public void showChoose () {
    }

    public void applyChoose () {
        clickSnd.Play ();
        changeScreen(gameCanvasGroup, chooseCanvasGroup, 1);

        // Mode 0 activates gitar before calling its init; any other mode shows play instead.
        if (game.mode == 0) {
            game.gitar.gameObject.SetActive (true);
            game.play.gameObject.SetActive (false);
            game.gitar.init();
        } else {
            game.play.gameObject.SetActive (true);
            game.gitar.gameObject.SetActive (false);
        }
    }

    public void btnSound () {
        clickSnd.Play ();
        Preferences.soundEnabled.Value = !Preferences.soundEnabled.Value;
    }

    public void btnVibro () {
        clickSnd.Play ();
        Preferences.vibrationEnabled.Value = !Preferences.vibrationEnabled.Value;
    }

    public void btnChangeMode () {
        clickSnd.Play ();
    }

    public void btnShare () {
        string hashTags = "#valvavio";
        string gamePackageApp = "  ссылка на апу в маркете";
        string screenShotName = "img_" + (Time.time * 1000).ToString().Replace(".", string.Empty);
        // Joins the localized share text, the app name, the hashtag and the store text with
        // spaces.
        string message = LanguageController.GetString("share") + " " + LanguageController.GetString("app_name") + " " + hashTags + gamePackageApp;
        UnityAndroidExtras.instance.openShareIntent(message);
    }

    private void Update () {
        // Escape first closes fxPopup, then the rx popup; otherwise, on the menu it quits, and
        // from choose or game it fades back to the menu. The screen checks are not exclusive, and
        // during a fade both screens are active.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (fxPopup.activeSelf == true) {
                fxPopup.SetActive (false);
            } else if (game.rxPopup.gameObject.activeSelf) {
                game.rxPopup.OnClosePopupButton ();
            } else {
                if (menuCanvasGroup.gameObject.activeSelf) {
                    Application.Quit ();
                }
                if (chooseCanvasGroup.gameObject.activeSelf) {
                    changeScreen (menuCanvasGroup, chooseCanvasGroup, 1);
                }
                if (gameCanvasGroup.gameObject.activeSelf) {
                    changeScreen (menuCanvasGroup, gameCanvasGroup, 1);
                }
            }
        }
    }
}

public static class Extensions {
    /// <summary>
    /// Searches direct children only and returns the first one whose name matches exactly, or null
    /// if none does.
    /// </summary>
    public static GameObject Child(this GameObject go, string child) {
        foreach (Transform t in go.transform) {
            if (t.name == child)
                return t.gameObject;
        }

        return null;
    }
}
