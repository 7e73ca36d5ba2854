using UnityEngine;
using Holoville.HOTween;

public class StoryTeller : MonoBehaviour
{

	public UILabel buttonLabel;
	public UILabel currentText;
	public UIScrollView scroller;

	private float startY;
	private float scrollAmount;
	private float scrollCount;

	public delegate void StoryComplete();
	public event StoryComplete OnStoryComplete;

	private float getOffset(float i_scrollCount)
	{
		return i_scrollCount*scrollAmount;
	}
	
	private float currentOffset
	{
		get
		{
			return getOffset(scrollCount);
		}
	}
	
	private bool InRange(float i_scrollCount)
	{
		// True while the text left below the previous page still exceeds one page height.
		return  (currentText.height-getOffset(i_scrollCount-1)-startY) > scrollAmount;
	}

 	public void OnOK()
	{
		// Advance the text scroll if we have more to read.
		if(InRange(scrollCount))
		{
			// Scroll position is counted in whole pages of scrollAmount from startY.
			scrollCount++;
			// Animate the scroll.
			HOTween.To(currentText.transform,0.6f, new TweenParms().Prop("localPosition",new Vector3(0,currentOffset,0)).Ease(EaseType.EaseOutQuint));
		}
		else
		{
			// Close the story and inform the calling system that we are finished.
			HOTween.To(GetComponent<UIWidget>(),0.6f, new TweenParms().Prop("alpha",0f).Ease(EaseType.EaseOutQuint));
			// Raised as soon as the fade starts, not when it finishes.
			if(OnStoryComplete != null)
				OnStoryComplete();
		}
		
		// If we don't have text at the next range, change the OK button to say 'Start'
		if(!InRange(scrollCount))
		{
			// Once the last page is showing, the button switches to "Start" for the final press.
			buttonLabel.text = "Start";
		}
	}

	// Use this for initialization
	void Start()
	{
		// Which story should we show.
		
		int currentLevel = Databases.instance.playerManager.CurrentUser.GetCurrentLevel();
		// we always want to show the next level, curremt level is 1 indexed, levels are 0 indexed.
	 	Debug.Log( currentLevel + 1);
		
		// Show the relevant text, or if there is no such text then close this UI and continue straight to the next level.
		if(Story.StoryText.Story.ContainsKey(currentLevel+1))
		{
			GetComponent<UIWidget>().alpha = 1;
			currentText.text = Story.StoryText.Story[currentLevel+1];
		}
		else
		{
		
			// With no story for this level the panel hides at once and reports completion, so
			// callers must subscribe before this Start runs.
			GetComponent<UIWidget>().alpha = 0;
			gameObject.SetActive(false);
			if(OnStoryComplete != null)
				OnStoryComplete();
		}
		
		//  The UI is already at the Y start position so we need to remember for later.
		startY = currentText.transform.localPosition.y;
	 	// The avaliable panel height is 40 units less than height of the scrollPanel. 
	 	scrollAmount = scroller.panel.GetViewSize().y - 40;
		// We are at the first scroll range.
		scrollCount = startY/scrollAmount;
		// If we have text in the second range then show 'Continue' otherwise show 'Start'
		buttonLabel.text = InRange(scrollCount) ? "Next" : "Start";
	}

	// Update is called once per frame
	void Update()
	{
	}
}
