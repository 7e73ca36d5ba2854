/*
 * Keeps the screen at one of two sizes: the desktop resolution captured in Awake for fullscreen,
 * and a fixed window size. CheckResolutionUpdate must run after Awake, and repeatedly, to catch
 * fullscreen toggles, reapply the matching size and store the new mode in the settings. The static
 * fields are shared by every instance.
 */
using UnityEngine;

public class GARNORENResolutionHandler : MonoBehaviour
{
	private static Resolution fullscreenRes, windowRes;
	private static bool wasFullscreen = false;

    public static void DoWindowsResolutionSnapped(bool isFullScreen)
    {
        Debug.Log("Called");
        if (!isFullScreen)
        {
            UnSnapManager.ShowOverlay();
        }
        else
        {
            UnSnapManager.HideOverlay();
        }
    }

    public static void BeginMetroResolutionHandler()
    {
        Debug.LogError("Initiating metro resoluytion handler");
    }

	private void Awake()
	{
		fullscreenRes = Screen.currentResolution;

        // A desktop taller than 800 gets a 1024×768 window, otherwise 800×600; e.g. a 1080-high
        // desktop gets 1024×768.
        if (fullscreenRes.height > 800)
        {
            windowRes = new Resolution()
            {
                width = 1024,
                height = 768
            };
        }
        else
        {
            windowRes = new Resolution()
            {
                width = 800,
                height = 600
            };
        }

		// Needs a Databases component on this same GameObject.
		SettingsDatabase settings = GetComponent<Databases>().Settings;
		if(settings.Settings.FullScreen)
		{
            Screen.SetResolution(fullscreenRes.width, fullscreenRes.height, true);
		}
		else
		{
            Screen.SetResolution(windowRes.width, windowRes.height, false);
		}

		wasFullscreen = Screen.fullScreen;
	}

	public static void CheckResolutionUpdate()
	{
		if(Screen.fullScreen != wasFullscreen)
		{
			if(Screen.fullScreen)
			{
                Screen.SetResolution(fullscreenRes.width, fullscreenRes.height, true);
			}
			else
			{
                Screen.SetResolution(windowRes.width, windowRes.height, false);
			}


            // The mode is only saved when Databases.instance exists; otherwise the toggle still
            // applies but is not persisted.
            SettingsDatabase settings = (Databases.instance != null) ? Databases.instance.Settings : null;
            if (settings != null)
            {
                settings.Settings.FullScreen = Screen.fullScreen;
                settings.Save();
            }
        }

		if(!Screen.fullScreen)
		{
			// A window resized by hand is put back to the fixed size on the next check.
			if(Screen.width != windowRes.width || Screen.height != windowRes.height)
			{
				Screen.SetResolution(windowRes.width, windowRes.height, false);
			}
		}

		// Updated last so each toggle is handled only once.
		wasFullscreen = Screen.fullScreen;
	}
}
