/*
 * Initialises the HOTween tweening library at scene start and turns on its overwrite manager.
 */
using UnityEngine;

public class HOTweenInit : MonoBehaviour {

    void Start ()
    {
        Holoville.HOTween.HOTween.Init (false, false, true);
        Holoville.HOTween.HOTween.EnableOverwriteManager (true);
    }

}
