/*
 * Plays audioClip through SoundManager when the widget gets the UI event chosen by trigger,
 * scaling volume by the global SFX volume. The hover, press and click handlers play only while
 * canPlay holds. The enable and disable handlers and Play skip that check. OnSelect reuses
 * OnHover, so controller focus sounds like mouse-over.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a widget will play the specified sound when that widget receives an event trigger.
/// I.e. OnPress, OnMouseOver, OnMouseOut, etc, etc
/// </summary>

public class SM_UI_PlaySound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        Custom,
		OnEnable,
		OnDisable,
    }

    // Which sound played
    public AudioClip audioClip;

    // Actions that can trigger the sound
    public Trigger trigger = Trigger.OnClick;

    // Set the SFX volume to play at.
    public float volume = 1.0f;

    /// <summary>
    /// Last hover or press state seen. It is updated only for the OnMouseOver or OnPress triggers,
    /// so a repeated identical event plays nothing.
    /// </summary>
    bool mIsOver = false;

    /// <summary>
    /// False when this script is disabled or a UIButton on the same object reports isEnabled false.
    /// With no UIButton, the sound can play.
    /// </summary>
    bool canPlay { get {
            if (!enabled) return false;
            UIButton btn = GetComponent<UIButton>();
		    return (btn == null || btn.isEnabled);
	    }
    }

	void OnEnable () { if (trigger == Trigger.OnEnable) { SoundManager.PlaySFX(audioClip, false, 0, volume * SoundManager.GetVolumeSFX()); } }
	void OnDisable () { if (trigger == Trigger.OnDisable) { SoundManager.PlaySFX(audioClip, false, 0, volume * SoundManager.GetVolumeSFX()); } }
	
	void OnHover (bool isOver)
	{
		if (trigger == Trigger.OnMouseOver)
		{
            if (mIsOver == isOver) return;
			mIsOver = isOver;
		}

        if (canPlay)
        {
            if ((isOver && trigger == Trigger.OnMouseOver) ||
                (!isOver && trigger == Trigger.OnMouseOut))
            {
                // Example: a volume of 0.5 with an SFX volume of 0.8 plays at 0.4.
                SoundManager.PlaySFX(audioClip, false, 0, volume * SoundManager.GetVolumeSFX());
            }
        }
	}

	void OnPress (bool isPressed)
	{
		if (trigger == Trigger.OnPress)
		{
            if (mIsOver == isPressed) return;
			mIsOver = isPressed;
		}

        if (canPlay)
        {
            if ((isPressed && trigger == Trigger.OnPress) ||
                (!isPressed && trigger == Trigger.OnRelease))
            {
                SoundManager.PlaySFX(audioClip, false, 0, volume * SoundManager.GetVolumeSFX());
            }
        }
    }

    void OnClick() { if (canPlay && trigger == Trigger.OnClick) { SoundManager.PlaySFX(audioClip, false, 0, volume * SoundManager.GetVolumeSFX()); } }

    void OnSelect(bool isSelected)
    {
        if (canPlay)
        {
            // Deselection always counts as hover-out. Selection counts as hover-in only under the
            // controller scheme.
            if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
                OnHover(isSelected);
        }
    }

    public void Play()
    {
        SoundManager.PlaySFX(audioClip, false, 0, volume * SoundManager.GetVolumeSFX());
    }
}
