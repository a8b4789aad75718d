/*
 * Locks a button's inspector-set onClick listeners behind a popup. While locked, a click opens
 * Game.instance.rxPopup; a ShowResult.Finished result saves the GameObject's name in PlayerPrefs,
 * hides the lock image and turns the listeners back on. An item already saved, or whose lock image
 * is inactive, unlocks in Awake.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;
using System;


[RequireComponent(typeof(Button))]
public class Item : MonoBehaviour
{
    [SerializeField] Image _lock;

    string item;

    Action<bool> Unlock;
    Action Lock;

    void Awake()
    {
        Lock = () => SetPersistentListenerState(UnityEventCallState.Off);
        Unlock = _ =>
        {
            _lock.gameObject.SetActive(false);
            SetPersistentListenerState(UnityEventCallState.RuntimeOnly);
        };
        
        item = gameObject.name;
        Subscribe();
    }

    private void Subscribe()
    {
        this.GetComponent<Button>()
            .OnClickAsObservable()
            .Do(_ => Game.instance.rxPopup.gameObject.SetActive(true))
            .SelectMany(__ => Game.instance.rxPopup.getResult
                .Take(1)
                .Where(r => r == ShowResult.Finished)
                .Do(_ => PlayerPrefs.SetInt(item, 1))
                .Select(_ => true))
            .StartWith(PlayerPrefs.GetInt(item, 0) == 1 || !_lock.gameObject.activeSelf)
            .DoOnSubscribe(Lock)
            .Where(unlock => unlock)
            .Take(1)
            .Subscribe(Unlock);
    }

    void SetPersistentListenerState(UnityEventCallState state)
        => Observable.Range(0, GetComponent<Button>().onClick.GetPersistentEventCount())
            .Subscribe(i =>
                GetComponent<Button>().onClick.SetPersistentListenerState(i,
                    state));
}
