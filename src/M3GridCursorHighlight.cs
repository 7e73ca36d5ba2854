/*
 * Tints the underlay's overlay from message handlers: translucent green for a valid highlight, red
 * for an invalid one, grey for outside, fully transparent for none, or a fade-out. Start hides it
 * first, and every handler needs the underlay component.
 */
using UnityEngine;
using Holoville.HOTween;

public class M3GridCursorHighlight : MonoBehaviour {

	private M3GridUnderlay myUnderlay = null;

	void Start () {
		//	Get the underlay
		myUnderlay = GetComponent<M3GridUnderlay>();

		//	Hide the default-show underlay
		if (myUnderlay != null)
		{
			myUnderlay.HideOverlay();
		}
	}

	void ActivateHighlight()
	{
		myUnderlay.ShowOverlay(new Color(0, 1, 0, 0.5f));
	}
	void ActivateInvalidHighlight()
	{
		myUnderlay.ShowOverlay(new Color(1, 0, 0, 0.65f));
	}
	void ActivateOutsideHighlight()
	{
		myUnderlay.ShowOverlay(new Color(0.2f, 0.2f, 0.2f, 0.6f));
	}
	void NoHighlight()
	{
		myUnderlay.ShowOverlay(new Color(0.2f, 0.2f, 0.2f, 0.0f));
	}
	void DeactivateHighlight()
	{
		myUnderlay.FadeOutOverlay();
	}
}
