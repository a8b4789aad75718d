using System;
using UniRx;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The "watch an ad to unlock" popup. getResult is hot: a result reaches those subscribed when it comes.
/// </summary>
public class RxPopup : MonoBehaviour
{
	public Button watchButton;
	Subject<ShowResult> result = new Subject<ShowResult>();
	public IObservable<ShowResult> getResult { get { return result; } }
	public void init()
	{
		watchButton.OnClickAsObservable()
			.Subscribe(_ => Advertisement.Show(new ShowOptions { resultCallback = Close }));
	}
	/// <summary>
	/// Closing answers Skipped, so an item waiting on the popup gets an answer.
	/// </summary>
	public void OnClosePopupButton()
	{
		Close(ShowResult.Skipped);
	}
	void Close(ShowResult showResult)
	{
		gameObject.SetActive(false);
		result.OnNext(showResult);
	}
}
