/// <summary>
/// Shows the UnSnapManager overlay when not fullscreen and hides it when fullscreen.
/// </summary>
public static class GARNORENMetroResHandler
{
    public static void DoWindowsResolutionSnapped( bool isFullScreen )
    {
        if(!isFullScreen)
        {
            UnSnapManager.ShowOverlay();
        }
        else
        {
            UnSnapManager.HideOverlay();
        }
    }

}
