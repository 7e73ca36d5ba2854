/*
 * Slides a bar with HOTween between hidePos, its placed local position, and the local origin.
 * Mouse movement shows it. WaitForClose then hides it after openTime seconds of stillness while
 * nothing in the bar or barManager is hovered. isOpen changes only once a slide's moveTime has
 * passed. DoShow and DoHide stop all running coroutines first, so only one sequence is active.
 * Pinning hides the bar and blocks movement-driven shows until the Curtains finish.
 */
using UnityEngine;
using System.Collections;

public class PurchaseBarMover : MonoBehaviour {
    [SerializeField] private float moveTime;
    [SerializeField] private float openTime;
    private Vector3 hidePos;
    private Vector3 showPos;

    [SerializeField] private UpgradeUIBoxManager menuDialog;

	private Vector3 lastMousePosition;
	private Vector3 lastCoroutineMousePosition;
	
	private bool isOpen;
	
	private bool platformHasMouse;

	[UnityEngine.SerializeField]
	private GameObject barManager;
    private bool m_PinnedHidden = false;

	/// <summary>
	/// Returns false, which resets the idle timer, while a hovered UI object lies under this bar or
	/// barManager, or while the mouse has moved since the coroutine's previous frame.
	/// </summary>
	private bool ShouldCloseMenu()
	{
		// Don't close menu if we hover a button		
		if (UICamera.hoveredObject != null)
		{
			if (UICamera.hoveredObject.transform.IsChildOf(transform) || 
                UICamera.hoveredObject.transform.IsChildOf(barManager.transform))
			{
				return false;
			}
		}
		
		// Don't close menu if we moved mouse
		if (lastCoroutineMousePosition != Input.mousePosition) {
			return false;
		}		
		
		// Close Menu
		return true;		
	}
	
	IEnumerator WaitForClose()
	{
		float currentOpenTime = 0.0f;
		// Idle frames add deltaTime and any activity resets the timer to 0, so closing needs
		// openTime seconds of continuous stillness. Example: with openTime 2, a move at 1.5s
		// restarts the full 2-second wait. The loop also ends if isOpen turns false.
		while (currentOpenTime < openTime && isOpen)
		{
			if (ShouldCloseMenu())
			{
				currentOpenTime += Time.deltaTime;
			} else 
			{
				currentOpenTime = 0;	
			}
			// Saved after the check, so the next frame compares against this frame's position.
			lastCoroutineMousePosition = Input.mousePosition;
			yield return null;			
		}
		if (isOpen && platformHasMouse) {
			DoHide ();
		}
		yield return null;
	}

	IEnumerator runShow()
	{
		Holoville.HOTween.HOTween.To(gameObject.transform, moveTime, new Holoville.HOTween.TweenParms()
		                                          .Prop("localPosition", showPos)
		                                          .Ease(Holoville.HOTween.EaseType.EaseOutQuad)
		                                          );

		// isOpen stays false until the slide time passes, so mouse movement in Update during the
		// slide restarts this show.
		yield return new WaitForSeconds(moveTime);
		isOpen = true;
		StartCoroutine(WaitForClose());
	}


	IEnumerator runHide()
	{
		Holoville.HOTween.HOTween.To(gameObject.transform, moveTime, new Holoville.HOTween.TweenParms()
		                                          .Prop("localPosition", hidePos)
		                                          .Ease(Holoville.HOTween.EaseType.EaseOutQuad)
		                                          );

        yield return new WaitForSeconds(moveTime);
		isOpen = false;
	}
	
	public void DoShow() 
	{
		// Cancels any pending show, hide or close wait on this component. Tweens already started
		// by HOTween are not coroutines and keep running.
		StopAllCoroutines ();
		StartCoroutine (runShow ());
	}
	
	public void DoHide() 
	{	
		StopAllCoroutines ();
		StartCoroutine (runHide ());
	}

    /// <summary>
    /// m_PinnedHidden only blocks Update's automatic show; explicit DoShow calls still work.
    /// </summary>
    public void PinHidden()
    {
        m_PinnedHidden = true;
        DoHide();
    }

    public void UnpinHidden()
    {
        m_PinnedHidden = false;
        DoShow();
    }

	// Use this for initialization
	void Start () 
	{
        PinHidden();

        // Needs an active object named Curtains. The delegate unpins and shows the bar when
        // OnCurtainsFinished is raised.
        GameObject.Find("Curtains").GetComponent<Curtains>().OnCurtainsFinished += delegate {
            UnpinHidden();
        };
		lastMousePosition = new Vector3(0,0,0);
		// hidePos is captured from where the bar sits at startup; showPos is the local origin.
		hidePos = transform.localPosition;
		showPos = new Vector3(0,0,0);
		DoShow();
		platformHasMouse = true;

		}
		
	// Update is called once per frame

	void Update () {
        // Any mouse movement shows the bar while it is neither pinned nor open.
        if (platformHasMouse && !m_PinnedHidden && (lastMousePosition != Input.mousePosition) && !isOpen) 
		{
            DoShow();
        }
		lastMousePosition = Input.mousePosition;
    }
	
}
