/*
 * Slides the in-game settings panel in and out and ties its music and sound sliders to the
 * settings database and the sound manager. DoShow loads the stored volumes into the sliders before
 * enabling the change handlers. While the panel is active, slider changes apply and store the new
 * values, and DoHide saves them.
 */
using UnityEngine;
using Holoville.HOTween;

public class IngameSettingsDialog : MonoBehaviour
{
    [SerializeField]
	GameObject musicThumb;
    [SerializeField]
    GameObject soundThumb;
    [SerializeField]
	UISlider musicSlider;
    [SerializeField]
    UISlider soundSlider;
	
	SettingsDatabase m_Settings;
    /// <summary>
    /// Guards the change handlers. readSettings runs while this is still false, so any callbacks
    /// raised by setting the slider values neither replay the volumes nor write them back.
    /// </summary>
    bool isActive = false;
	
	
	public void DoShow()
	{
		m_Settings = Databases.instance.Settings;
		
		readSettings();
        isActive = true;

		this.gameObject.SetActive(true);
        this.transform.localPosition = new Vector3(0, 800, 0);
        // Starts 800 units above and drops to the centre. The time-scale-independent update keeps
        // the slide running whatever Time.timeScale is.
        HOTween.To(this.transform, 0.6f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		
        SoundManager.PlaySFX("UI_DialogShow");
	}

	public void DoHide()
	{
        isActive = false;
        m_Settings.Save(false);
		HOTween.To(this.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(0, 800, 0)).Ease(EaseType.EaseOutQuad).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		
        SoundManager.PlaySFX("UI_DialogHide");
    }

	public void OnOK()
	{
        IngameUIController ingameController = NGUITools.FindInParents<IngameUIController>(this.gameObject);
        ingameController.HideSettings();
    }

	public void MusicChanged()
	{
        if( isActive ) {
		    SoundManager.SetVolumeMusic(musicSlider.value);

            writeSettings();
        }
	}
	
	public void SoundChanged()
	{
        if (isActive) {
            SoundManager.SetVolumeSFX(soundSlider.value);
            writeSettings();
        }
    }

    public void OnToggleCustomCursor()
    {
        if (isActive)
            writeSettings();
    }

    public void OnToggleFullScreen()
    {
        if (isActive)
            writeSettings();
    }

    public void OnToggleShowTips()
    {
        if (isActive)
            writeSettings();
    }

    private void readSettings()
	{
		musicSlider.value = m_Settings.Settings.MusicVolume;
		soundSlider.value = m_Settings.Settings.SoundVolume;
	}
	
	/// <summary>
	/// Copies both slider values, so every toggle handler stores the current volumes.
	/// </summary>
	private void writeSettings()
	{
		m_Settings.Settings.MusicVolume = musicSlider.value;
		m_Settings.Settings.SoundVolume = soundSlider.value;
	}
} // class
