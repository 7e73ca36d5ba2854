/*
 * Once the scene curtains finish, offers the tutorial dialog to each child's tutorial step in
 * child order and stops at the first step that reports it activated.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TutorialScripsSet : MonoBehaviour {

	public ParrotDialog TutorialDialog;
	public Curtains SceneCurtains;

    void ProcessTutorials()
    {
        foreach (Transform t in transform)
        {
            // Every child needs a BaseTutorial component; no level is passed, so level-bound steps
            // such as Level1 return false here.
            if (t.GetComponent<BaseTutorial>().TutorialActivate(TutorialDialog))
                break;
        }
    }

	// Use this for initialization
	void Start () 
    {
		SceneCurtains.OnCurtainsFinished += delegate { ProcessTutorials(); };
	}

}
