// Stand-in for UniRx's UI helpers and triggers, over System.Reactive and the engine stand-in's events.
extern alias Rx;
using System;
using UnityEngine;
using UnityEngine.UI;
using RxObservable = Rx::System.Reactive.Linq.Observable;
using Scheduler = Rx::System.Reactive.Concurrency.Scheduler;

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this Button button)
            => RxObservable.FromEvent(h => button.onClick.AddListener(h.Invoke), h => button.onClick.RemoveListener(h.Invoke), Scheduler.Immediate)
                .Select(_ => Unit.Default);

        /// <summary>The current value at once, then each change.</summary>
        public static IObservable<float> OnValueChangedAsObservable(this Slider slider)
            => RxObservable.Defer(() => RxObservable.FromEvent<float>(h => slider.onValueChanged.AddListener(h.Invoke), h => slider.onValueChanged.RemoveListener(h.Invoke), Scheduler.Immediate)
                .StartWith(slider.value));
    }
}

namespace UniRx.Triggers
{
    /// <summary>A Unit each time the object becomes, or stops being, active in the hierarchy.</summary>
    public static class ObservableTriggerExtensions
    {
        public static IObservable<Unit> OnEnableAsObservable(this GameObject gameObject)
            => RxObservable.FromEvent(h => gameObject.enabled += h, h => gameObject.enabled -= h, Scheduler.Immediate).Select(_ => Unit.Default);

        public static IObservable<Unit> OnDisableAsObservable(this GameObject gameObject)
            => RxObservable.FromEvent(h => gameObject.disabled += h, h => gameObject.disabled -= h, Scheduler.Immediate).Select(_ => Unit.Default);

        public static IObservable<Unit> OnEnableAsObservable(this Component component) => component.gameObject.OnEnableAsObservable();
        public static IObservable<Unit> OnDisableAsObservable(this Component component) => component.gameObject.OnDisableAsObservable();
    }
}
