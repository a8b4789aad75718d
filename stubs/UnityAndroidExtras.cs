// Stand-in for the Android "extras" plugin and the device behind it: toasts, dialogs and shares are
// printed, and the device reports a pressed dialog button through IAlertViewListener.
using System;
using UnityEngine;

public class UnityAndroidExtras : IAlertViewListener
{
    public static UnityAndroidExtras instance = new UnityAndroidExtras();

    public static event Action onAlertViewButtonClicked;
    public static event Action onAlertViewNegativeButtonClicked;

    public void Init() => Debug.Log("extras: ready");

    public void makeToast(string text, int duration) => Debug.Log("toast: " + text);

    public void alert(string text, string okText) => Debug.Log("alert: " + text + " [" + okText + "]");

    public void alert(string text, string okText, string cancelText) => Debug.Log("alert: " + text + " [" + okText + "] [" + cancelText + "]");

    public void openShareIntent(string text) => Debug.Log("share: " + text);

    public void onAlertButtonClicked(string s) => onAlertViewButtonClicked?.Invoke();

    public void onAlertNegativeButtonClicked(string s) => onAlertViewNegativeButtonClicked?.Invoke();
}
