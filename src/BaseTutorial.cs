/*
 * Base for a tutorial step: by default it reports false, meaning it did not activate; subclasses
 * override it.
 */
using UnityEngine;

public class BaseTutorial : MonoBehaviour {

	public virtual bool TutorialActivate(ParrotDialog dialog, M3GameLevel level = null) 
    {
		return false;
	}
	
}
