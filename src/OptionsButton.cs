/*
 * On click, slides the title menu out and 0.3s later, halfway through that 0.6s move, slides the
 * settings dialog in.
 */
using UnityEngine;
using System.Collections;

public class OptionsButton : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField]
    private MenuMover titleMenu;
    [SerializeField]
    private SettingsMenu ourSettings;

    #endregion

    #region Functions    

    IEnumerator SwitchToOptions()
    {
        titleMenu.TweenDialog(false);
        yield return new WaitForSeconds(0.3f);
        ourSettings.DoShow();
    }    

    #endregion

    #region MonoBehaviour Functions

    void OnClick()
    {
        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("SwitchToOptions");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion        
}
