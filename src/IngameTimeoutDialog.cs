/*
 * Slides the out-of-time panel in from above and out downward. It offers three ways on: skip to
 * the level end through the UI controller, or store the player's timed or relaxed choice and
 * reload the game scene.
 */
using UnityEngine;
using Holoville.HOTween;

public class IngameTimeoutDialog : MonoBehaviour
{
    public void DoShow()
    {
        this.gameObject.SetActive(true);
        this.transform.localPosition = new Vector3(0, 800, 0);
        HOTween.To(this.transform, 0.6f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        SoundManager.PlaySFX("UI_DialogShow");
    }

    public void DoHide()
    {
        HOTween.To(this.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(0, -800, 0)).Ease(EaseType.EaseOutQuad).UpdateType(UpdateType.TimeScaleIndependentUpdate));

        SoundManager.PlaySFX("UI_DialogHide");
    }

    /// <summary>
    /// Hides first; the controller then unpauses the level and ends it.
    /// </summary>
    public void onSkip() {
        DoHide();
        IngameUIController ingameController = NGUITools.FindInParents<IngameUIController>(this.gameObject);
        ingameController.StartSkipLevelEndDialog();
    }

    public void onRestartRelaxed()
    {
        PlayerManager pm = Databases.instance.playerManager;
        // The mode is saved before the scene transition starts.
        pm.CurrentUser.IsTimed = false;
        pm.Save(false);
        Curtains.TransitionTo("GameScene");
    }

    public void onRestartTimed()
    {
        PlayerManager pm = Databases.instance.playerManager;
        pm.CurrentUser.IsTimed = true;
        pm.Save(false);
        Curtains.TransitionTo("GameScene");
    }
} // class
