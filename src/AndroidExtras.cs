using UnityEngine;

/// <summary>
/// Marker attribute only: the constructor ignores its type argument and stores nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type) { }
}

/// <summary>
/// some extra functions to utilize native ones on in extras aar plugin
/// </summary>
public class AndroidExtras : MonoBehaviour
{
	/// <summary>
	/// Subscribed on enable and removed on disable, so a disabled or destroyed object is never left
	/// attached to the static alert events.
	/// </summary>
	private void OnEnable()
	{
		// listen for events
		UnityAndroidExtras.onAlertViewButtonClicked += onAlertButtonClicked;
		UnityAndroidExtras.onAlertViewNegativeButtonClicked += onAlertNegativeButtonClicked;
	}
	private void OnDisable()
	{
		// remove listeners
		UnityAndroidExtras.onAlertViewButtonClicked -= onAlertButtonClicked;
		UnityAndroidExtras.onAlertViewNegativeButtonClicked -= onAlertNegativeButtonClicked;
	}
	// Use this for initialization
	void Start()
	{
		// UnityAndroidExtras object is always there accessed by UnityAndroidExtras.instance
		UnityAndroidExtras.instance.Init();
	}
	// Update is called once per frame
	void Update()
	{

	}

	public void showToast(string text)
	{
		UnityAndroidExtras.instance.makeToast(text, 1);
	}

	public void showAlertDialog(string alertText, string okText)
	{
		UnityAndroidExtras.instance.alert(alertText, okText);
	}

	/// <summary>
	/// Only this overload shows a cancel button; pressing it raises the negative-click event
	/// handled below.
	/// </summary>
	public void showAlertDialog(string alertText, string okText, string cancelText)
	{
		UnityAndroidExtras.instance.alert(alertText, okText, cancelText);
	}

	public void onAlertButtonClicked()
	{
		Debug.Log("positive clicked");
	}

	public void onAlertNegativeButtonClicked()
	{
		Debug.Log("negative clicked");
	}
}
