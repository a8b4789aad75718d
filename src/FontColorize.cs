/*
 * Tints the child Text with the pressed color while a pointer is held and restores its Awake color
 * on release or exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FontColorize : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	[SerializeField]
	Color pressed;
	[SerializeField]
	bool disableUnpressHandle;
	Text text;
	Color idle;
	void Awake()
	{
		text = GetComponentInChildren<Text>(true);
		idle = text.color;
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		// When set, pointer events are ignored and the color changes just through direct
		// SetPressedColor or SetIdleColor calls.
		if (disableUnpressHandle)
		{
			return;
		}
		SetPressedColor();
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if (disableUnpressHandle)
		{
			return;
		}
		SetIdleColor();
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		if (disableUnpressHandle)
		{
			return;
		}
		SetIdleColor();
	}
	public void SetPressedColor()
	{
		text.color = pressed;
	}
	public void SetIdleColor()
	{
		text.color = idle;
	}
}
