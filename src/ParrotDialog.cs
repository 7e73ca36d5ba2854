/*
 * A message panel that fades in and out with HOTween and blocks the scene behind it while it is
 * shown. Show sets the text and image, stores the completion callback and picks the full or
 * partial blocker. Hide fades the panel out, hides the blocker Show picked, and after the fade
 * runs the callback once and deactivates the object. OnOk ignores presses while a fade is running.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using Holoville.HOTween.Core;

public class ParrotDialog : MonoBehaviour {

    UIPanel		myPanel;
	public UISprite mySprite;
	public UILabel myLabel;
	public UILabel myCenteredLabel;

    public BackBlocker SceneBlocker;
    public BackBlocker ScenePartialBlocker;

	/// <summary>
	/// True while a fade runs; set before each tween starts and cleared in its completion callback.
	/// </summary>
	bool tweening = false;

    bool isFullBlock = false;
    System.Action _onComplete;

	/// <summary>
	/// Looked up by the object name Parrot on each access; GameObject.Find skips inactive objects,
	/// so a dialog that Hide has deactivated is not found.
	/// </summary>
	public static ParrotDialog Instance
	{
		get{ 
			GameObject mGO = GameObject.Find ( "Parrot" );
			if( mGO == null )
			{
				return null;
			}
			return mGO.GetComponent<ParrotDialog>(); 
		}
	}

	public void Show( string Message, string imageName = null, System.Action OnComplete = null, bool fullBlock = true)
	{
        gameObject.SetActive(true);

		myPanel = GetComponent<UIPanel>();
		// Starting at 0 makes the 0.25 s ease-in fade run from fully transparent.
		myPanel.alpha = 0;

        isFullBlock = fullBlock;

		tweening = true;
		// Calling Show again before Hide replaces the stored callback, so only the latest one
		// runs.
		_onComplete = OnComplete;

		if (mySprite != null)
		{
			mySprite.spriteName = imageName != null ? imageName : string.Empty;
		}

		myLabel.text = Message != null ? Message : string.Empty;
		if (myCenteredLabel != null)
		{
            myCenteredLabel.text = (Message != null) ? Message : string.Empty;
		}

		HOTween.To( myPanel, 0.25f, new TweenParms().
		           Prop("alpha", 1f).
		           Ease(EaseType.EaseInSine).
		           OnComplete( new TweenDelegate.TweenCallback(() =>
		            {
		            	tweening = false;
		            }) )
		           );

		// The blocker choice is kept in isFullBlock so that Hide removes the same blocker.
		if( isFullBlock )
		{
            if (SceneBlocker != null)
            {
                SceneBlocker.Show();
            }
		}
		else
		{
            if (ScenePartialBlocker != null)
            {
                ScenePartialBlocker.Show();
            }
		}
		
		// Set tough or textual
		if (imageName == null)
		{
			// With no image only the centered label is visible; with an image only myLabel is.
			if (myCenteredLabel != null)
			{
			myCenteredLabel.alpha = 1.0f;
			}
			myLabel.alpha = 0.0f;
		}
		else
		{
			if (myCenteredLabel != null)
			{
			myCenteredLabel.alpha = 0.0f;
			}
			myLabel.alpha = 1.0f;
		}
	}

	public void Hide()
	{
		tweening = true;
		HOTween.To( myPanel, 0.25f, new TweenParms().
		           Prop("alpha", 0f).
		           Ease(EaseType.EaseInSine).
		           OnComplete( new TweenDelegate.TweenCallback(() =>
		            {
						tweening = false;

                        if (_onComplete != null)
                        {
							_onComplete();
						}
						// Cleared after running, so each callback fires at most once per Show.
						_onComplete = null;

		            	gameObject.SetActive( false );
		            }) )
		           );


        // Hides whichever blocker the last Show used.
        if (isFullBlock)
        {
            if (SceneBlocker != null)
            {
                SceneBlocker.Hide();
            }
        }
        else
        {
            if (ScenePartialBlocker != null)
            {
                ScenePartialBlocker.Hide();
            }
        }
	}
    
    public void OnOk()
    {
		// Presses during a fade are ignored, so the panel cannot start hiding while it is still
		// fading in, or while a fade-out is already under way.
		if (tweening)
		{
			return;
		}

        Hide();
    }
}
