/*
 * Runs the HUD's intro and outro and routes dialog requests between the level and its dialogs.
 * PlayIntro and StartLevelEndDialog start coroutines that set RunningSequence while they run, and
 * the level controller polls it before letting play begin. The intro waits for the story teller,
 * slides the HUD bar in, fades in the border pieces and starts the power bar. The outro reverses
 * this, then stores the level stats on the current user, saves, and shows the level end dialog.
 * SetScoreData must come first, because the outro reads the stats it stores.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class IngameUIController : MonoBehaviour
{
	/// <summary>
	/// True from the first step of either sequence until its last wait ends.
	/// </summary>
	public bool RunningSequence {get; protected set;}
	
	public GameObject HUDBar;
	
	public IngameDialogs DialogRoot;
	
	public UIRoot IngameRoot;
	
	public LevelController LevelController;
	
	public UIIngameTopPanel TopPanel;
	
	public PowerBar powerBar;
    public StoryTeller storyTime;
	
	private M3LevelStats m_LevelStats;
	
	private void setHidden()
	{
		// y = 150 is the off-screen rest position; the intro tweens to 0 and the outro back to
		// 150.
		HUDBar.transform.localPosition = new Vector3(0, 150, 0);
	}
	
	public void Reset()
	{
		setHidden();
	}
	
	private IEnumerator runIntro()
	{
		// Set before the first yield. StartCoroutine runs up to that yield immediately, so a
		// caller checking RunningSequence right after PlayIntro already sees true.
		RunningSequence = true;

        bool waiting_for_story = true;

        // The intro does not continue until the story teller reports it is finished; the handler
        // is removed then, so intros do not pile them up.
        StoryTeller.StoryComplete storyDone = () => { waiting_for_story = false; };
        storyTime.OnStoryComplete += storyDone;

        while (waiting_for_story)
            yield return null;
        storyTime.OnStoryComplete -= storyDone;

        yield return new WaitForSeconds(0.5f);
		
		HOTween.To(HUDBar.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutQuad));
		
		// Looked up by name each time, and every child is expected to carry a tk2dSprite. Pieces
		// are made fully transparent, then fade in over 2 s after a 0.7 s delay.
		Transform border = UnityEngine.GameObject.Find("Border").transform;
		border.transform.localPosition = Vector3.zero;
		foreach( Transform cBorderTrans in border )
		{
			tk2dSprite cBorderPiece = cBorderTrans.GetComponent<tk2dSprite>();
			cBorderPiece.color = new Color(1,1,1,0);
			HOTween.To(cBorderPiece, 2, new TweenParms().Prop("color", new Color(1,1,1,1)).Delay(0.7f).Ease(EaseType.EaseInOutExpo) );
		}
		
		if(powerBar != null)
			powerBar.StartIntro();
		
        yield return new WaitForSeconds(0.8f);
		
		RunningSequence = false;
	}
	
	private IEnumerator runOutro()
	{
		RunningSequence = true;
        yield return new WaitForSeconds(0.5f);

		HOTween.To(HUDBar.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(0, 150, 0)).Ease(EaseType.EaseOutQuad));
		
		Transform border = UnityEngine.GameObject.Find("Border").transform;
		border.transform.localPosition = Vector3.zero;
		foreach( Transform cBorderTrans in border )
		{
			tk2dSprite cBorderPiece = cBorderTrans.GetComponent<tk2dSprite>();
			HOTween.To(cBorderPiece, 1, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseInOutExpo) );
		}
		
		if(powerBar != null)
			powerBar.StartOutro();
		
        yield return new WaitForSeconds(1.2f);
		
		// Stats are written only after the 1.2 s wait, once the HUD has left the screen.
		Databases.instance.playerManager.CurrentUser.SetLevelStats(m_LevelStats.match3Count, m_LevelStats.match4Count, m_LevelStats.match5Count, m_LevelStats.score, m_LevelStats.LevelTime);

        Databases.instance.playerManager.Save(false);
		
		DialogRoot.LevelEndDialog.DoShow();
		
		RunningSequence = false;
	}
	
	public void PlayIntro()
	{
		// Sent to this object and all its children before the coroutine starts;
		// DontRequireReceiver lets children without a handler be skipped silently.
		BroadcastMessage("onIntroStart", this, SendMessageOptions.DontRequireReceiver);
		StartCoroutine(runIntro());
	}
	
	#region Unity
	
	public void Start()
	{
		Reset();
	}
	
	#endregion
	
	public void SetScoreData(M3LevelStats levelStats)
	{
		m_LevelStats = levelStats;
		if(powerBar != null)
			powerBar.SetLevelStats(m_LevelStats);
		TopPanel.SetStats(m_LevelStats);
		DialogRoot.LevelEndDialog.SetStats(m_LevelStats);
		// Each call adds a handler that pauses the level and shows the timeout dialog when the
		// stats report a timeout.
		m_LevelStats.onTimeout += () => {
			LevelController.SetPaused(true);
			ShowTimeout();
		};
	}

    public void StartSkipLevelEndDialog()
    {
        LevelController.SetPaused(false);
        LevelController.m_CurrentLevel.EndLevel();
    }
	
	public void StartLevelEndDialog()
	{
		StartCoroutine(runOutro());
	}

    public void ShowTimeout()
    {
        DialogRoot.TimeOutDialog.DoShow();
    }

    public void ShowSettings()
	{
		DialogRoot.MainDialog.DoHide();
		DialogRoot.SettingsDialog.DoShow();
	}
	
	public void HideSettings()
	{
		DialogRoot.MainDialog.DoShow();
		DialogRoot.SettingsDialog.DoHide();
	}
	
	public void HideDialog()
	{
		DialogRoot.MainDialog.DoHide();
		LevelController.SetPaused(false);
	}
	
	public void showMenu()
	{
		DialogRoot.MainDialog.DoShow();
		LevelController.SetPaused(true);
	}
} // class
