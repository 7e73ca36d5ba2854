/*
 * Applies the saved volume, window mode and cursor settings at boot, then on the first Update
 * loads the publisher's splash scene once, guarded by ranLoad.
 */
using UnityEngine;

public class BootSceneScript : MonoBehaviour
{
    public bool ranLoad;
    public string Publisher = string.Empty;

    [SerializeField]
    private Texture2D CustomCursor;

	

	private void DoFullScreenChange (bool _fullScreen)
	{
		int width  = Screen.currentResolution.width;
        int height = Screen.currentResolution.height;

		// Fullscreen keeps the desktop resolution; windowed mode picks 1024×768 when the desktop
		// is at least 768 pixels tall, otherwise 800×600.
		if(_fullScreen)
		{
			Screen.SetResolution(width, height, _fullScreen);
		}
        else
        {
            if (height >= 768)
            {
                Screen.SetResolution(1024, 768, _fullScreen);
            }
            else
            {
                Screen.SetResolution(800, 600, _fullScreen);
            }
        }
	}

    private void Start()
    {
        // Requires a Databases component on this same GameObject.
        SettingsDatabase settings = GetComponent<Databases>().Settings;
        SoundManager.SetVolumeMusic(settings.Settings.MusicVolume);
        SoundManager.SetVolumeSFX(settings.Settings.SoundVolume);

		DoFullScreenChange (settings.Settings.FullScreen);

        if (settings.Settings.CustomCursor)
        {
            Cursor.SetCursor(CustomCursor, Vector2.zero, CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }

    private void Update()
    {
        if (!ranLoad)
        {
            // Set before loading so later frames do not request the scene again.
            ranLoad = true;
            // A null or empty Publisher falls back to a built-in default; the scene loaded is
            // Publisher followed by "_Splash".
            Publisher = (string.IsNullOrEmpty(Publisher)) ? "GARNOREN" : Publisher;
            Application.LoadLevel(Publisher + "_Splash");
        }
    }
}
