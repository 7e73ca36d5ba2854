/*
 * Settings dialog that mirrors the settings database in its sliders and toggles. DoShow copies
 * stored values into the controls, moves the input box out and slides the dialog to the world
 * origin. DoHide saves, restores the back bar's collider and slides the dialog back before the
 * main menu returns. Each control callback copies all four control values back through
 * writeSettings and applies its own effect, but only while isActive is set.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class SettingsMenu : MonoBehaviour
{
    #region Inspector Variables

    [SerializeField]
    private GameObject OKButton;
    [SerializeField]
    private GameObject musicThumb;
    [SerializeField]
    private GameObject soundThumb;
    [SerializeField]
    private MenuMover mainMenu;    
    [SerializeField]
    private GameObject backBar;
    [SerializeField]
    private InputBoxMover inputDialog;

    [SerializeField]
    private UISlider musicSlider;
    [SerializeField]
    private UISlider soundSlider;
    [SerializeField]
    private UIToggle showCursor;    
    [SerializeField]
    private UIToggle fullScreen;
    [SerializeField]
    private Texture2D CustomCursor;
    #endregion

    #region Variables

    SettingsDatabase m_Settings;
    /// <summary>
    /// Position at Start, used as the hidden spot the dialog returns to.
    /// </summary>
    Vector3 startPosition;
    bool isActive = false;

    #endregion
    
    #region Functions

    void TweenDialog(bool shouldTweenIn)
    {  
        Vector3 finalPos;
        if (shouldTweenIn)
        {
            finalPos = Vector3.zero;
        }
        else
        {
            finalPos = startPosition;
        }
        HOTween.To(transform, 0.6f, new TweenParms().Prop("position", finalPos).Ease(EaseType.EaseInOutSine));
    }

    public void DoShow()
    {
        // Controls are filled before isActive is set, so callbacks fired by these assignments skip
        // writeSettings; otherwise setting the music slider first would copy the old sound slider
        // value over the stored sound volume.
        readSettings();
        inputDialog.TweenDialog(false);
        TweenDialog(true);
        // The back bar's collider is off while the dialog is open, so clicks cannot reach it.
        backBar.GetComponent<BoxCollider>().enabled = false;        
        isActive = true;
    }

    public void DoHide()
    {
        isActive = false;
        // Saved only on hide; changes made before this exist just in memory.
        m_Settings.Save();
        backBar.GetComponent<BoxCollider>().enabled = true;
        StartCoroutine(HideMenu());
    }

    IEnumerator HideMenu()
    {
        TweenDialog(false);
        // The main menu starts moving 0.3s into the dialog's 0.6s exit.
        yield return new WaitForSeconds(0.3f);
        mainMenu.TweenDialog(true);
    }

    public void OnOK()
    {
        DoHide();
    }

    public void OnCredits()
    {
    }

    public void MusicChanged()
    {
        Debug.Log("Try Setting Music");
        if (isActive)
        {
            Debug.Log("Setting Music");
            SoundManager.SetVolumeMusic(musicSlider.value);
            writeSettings();
        }
    }

    public void SoundChanged()
    {
        if (isActive)
        {
            SoundManager.SetVolumeSFX(soundSlider.value);
            writeSettings();
        }
    }

    public void OnToggleCustomCursor()
    {
        if (isActive)
        {
            writeSettings();
        }

        // This part runs even when the dialog is inactive, so the stored cursor choice is still
        // applied; the null check covers calls before Start.
        if (m_Settings == null) return;
        if (m_Settings.Settings.CustomCursor)
        {
            Cursor.SetCursor(CustomCursor, Vector2.zero, CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

    public void OnToggleFullScreen()
    {
        if (isActive)
        {
            writeSettings();
            // Applied after writeSettings so it uses the toggle's new value.
            Screen.fullScreen = m_Settings.Settings.FullScreen;
        }
    }

    public void OnToggleShowTips()
    {
        if (isActive)
        {
            writeSettings();
        }
    }


    void readSettings()
    {
        musicSlider.value = m_Settings.Settings.MusicVolume;
        soundSlider.value = m_Settings.Settings.SoundVolume;
        showCursor.value = m_Settings.Settings.CustomCursor;
        fullScreen.value = m_Settings.Settings.FullScreen;
    }

    /// <summary>
    /// Copies all four controls at once, so any callback stores every current control value, not
    /// only its own.
    /// </summary>
    void writeSettings()
    {
        m_Settings.Settings.MusicVolume = musicSlider.value;
        m_Settings.Settings.SoundVolume = soundSlider.value;
        m_Settings.Settings.CustomCursor = showCursor.value;
        m_Settings.Settings.FullScreen = fullScreen.value;
    }
    #endregion    

    #region MonoBehaviour Functions

    // Use this for initialization
    void Start()
    {
        // readSettings, writeSettings and the callbacks all read m_Settings, so they expect this
        // to have run.
        m_Settings = Databases.instance.Settings;
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion        
}
