/*
 * Button that plays a sound and moves from CurrentScene to TargetScene through ScreenFlow. Start
 * throws if TargetScene is None.
 */
using UnityEngine;

public class ToScene : MonoBehaviour
{
    public ScreenFlow.Scenes CurrentScene, TargetScene;
    void Start()
    {
        if (TargetScene == ScreenFlow.Scenes.None)
        {
            throw new UnityException("No valid scene set");
        }

    }
    void OnClick()
    {
        SoundManager.PlaySFX("undo");
        UICamera.currentTouch = null;
        ScreenFlow.GotoScene(TargetScene, CurrentScene);
    }
}
