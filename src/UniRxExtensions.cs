/*
 * Gates a stream by a MonoBehaviour's enabled state: it subscribes at once, drops the source on
 * disable and resubscribes on every enable.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public static class UniRxExtensions
{
    public static IObservable<T> MonoBehaviourSubscribe<T>(
        this IObservable<T> source,
        MonoBehaviour mb)
    {
        return mb.OnEnableAsObservable().StartWith(Unit.Default).SelectMany(_ => source.TakeUntil(mb.OnDisableAsObservable()));
    }
}
