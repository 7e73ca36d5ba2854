/*
 * Slides the credits panel between its scene position and the world origin. Each show resets the
 * list to its recorded start and scrolls it linearly, regardless of time scale.
 */
using UnityEngine;
using Holoville.HOTween;

public class Credits : MonoBehaviour {

	public Vector3 startPosition;

	//credit scrolling things
	[SerializeField]
	private float creditsScrollTime = 60f;
	[SerializeField]
	private GameObject list;
	private Vector3 scrollStartPos;

	void TweenDialog(bool shouldTweenIn)
	{
		Vector3 finalPos;
		if(shouldTweenIn){
			finalPos = Vector3.zero;
			// Resetting the list first makes every show scroll from the top rather than from where
			// an earlier scroll stopped.
			list.transform.position = scrollStartPos;
			StartCreditsScroll();
		}else {finalPos = startPosition;}

		HOTween.To(transform, 0.6f, 
		           new TweenParms().Prop("position",finalPos).Ease(EaseType.EaseInOutSine));
	}

	// Use this for initialization
	void Start () {
		startPosition = transform.position;
		scrollStartPos = list.transform.position;
	}

	public void doHide()
	{
		TweenDialog(false);
	}
	public void doShow()
	{
		TweenDialog(true);
	}

	void StartCreditsScroll()
	{
		HOTween.To(list.transform, creditsScrollTime,
		           new TweenParms().Prop("localPosition", new Vector3(0, 1094.423f, 0)).Ease(EaseType.Linear).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}
}
