// Stand-in for UniRx: its names over System.Reactive, which does the work.
extern alias Rx;
using System;
using System.Collections.Generic;
using System.Linq;
using RxObservable = Rx::System.Reactive.Linq.Observable;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    /// <summary>
    /// Empty here, unlike UniRx's, which collects disposables and disposes them together.
    /// </summary>
    public class CompositeDisposable
    {
    }

    public class Subject<T> : IObservable<T>
    {
        readonly Rx::System.Reactive.Subjects.Subject<T> subject = new Rx::System.Reactive.Subjects.Subject<T>();

        public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
        public void OnNext(T value) => subject.OnNext(value);
    }

    /// <summary>A subscriber gets the current value, then each change.</summary>
    public class ReactiveProperty<T> : IObservable<T>
    {
        readonly Rx::System.Reactive.Subjects.BehaviorSubject<T> subject;

        public ReactiveProperty(T initialValue) => subject = new Rx::System.Reactive.Subjects.BehaviorSubject<T>(initialValue);

        public T Value
        {
            get => subject.Value;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(value, subject.Value))
                    subject.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
    }

    public static class Observable
    {
        public static IObservable<R> Select<T, R>(this IObservable<T> source, Func<T, R> selector) => RxObservable.Select(source, selector);
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => RxObservable.Where(source, predicate);
        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext) => RxObservable.Do(source, onNext);
        public static IObservable<T> Skip<T>(this IObservable<T> source, int count) => RxObservable.Skip(source, count);
        public static IObservable<T> Take<T>(this IObservable<T> source, int count) => RxObservable.Take(source, count);
        public static IObservable<T> First<T>(this IObservable<T> source) => RxObservable.FirstAsync(source);
        public static IObservable<T> StartWith<T>(this IObservable<T> source, T value) => RxObservable.StartWith(source, value);
        public static IObservable<R> SelectMany<T, R>(this IObservable<T> source, Func<T, IObservable<R>> selector) => RxObservable.SelectMany(source, selector);
        public static IObservable<R> Zip<T, U, R>(this IObservable<T> first, IObservable<U> second, Func<T, U, R> selector) => RxObservable.Zip(first, second, selector);
        public static IObservable<Rx::System.Reactive.Linq.IGroupedObservable<K, T>> GroupBy<T, K>(this IObservable<T> source, Func<T, K> keySelector) => RxObservable.GroupBy(source, keySelector);
        public static IObservable<T> TakeUntil<T, U>(this IObservable<T> source, IObservable<U> other) => RxObservable.TakeUntil(source, other);
        public static IObservable<T> Merge<T>(this IObservable<T> first, params IObservable<T>[] others) => RxObservable.Merge(others.Prepend(first));
        /// <summary>Runs the action at each subscription, before the source is subscribed.</summary>
        public static IObservable<T> DoOnSubscribe<T>(this IObservable<T> source, Action action) => RxObservable.Defer(() => { action(); return source; });
        public static IObservable<T> ToObservable<T>(this IEnumerable<T> source) => RxObservable.ToObservable(source);
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => Rx::System.ObservableExtensions.Subscribe(source, onNext);
        public static IObservable<long> Timer(TimeSpan dueTime) => RxObservable.Timer(dueTime);
        public static IObservable<int> Range(int start, int count) => RxObservable.Range(start, count);
    }
}
