/*
 * Pause menu that slides in from y 800 and back out over 0.6 s. It forwards its settings and
 * resume buttons to the nearest IngameUIController above it and leaves for the map scene on exit.
 */
using UnityEngine;
using Holoville.HOTween;

public class IngameMenuDialog : MonoBehaviour {

	void Start () {
	
	}

	public void DoShow()
	{
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(0f, 800f, 0f);
		// These tweens run on unscaled time, so they still move when Time.timeScale has been
		// changed, which onExit sets back to 1 before loading the map.
		HOTween.To(transform, 0.6f,
				new TweenParms().Prop("localPosition", Vector3.zero).
				Ease(EaseType.EaseOutQuad).UpdateType(UpdateType.TimeScaleIndependentUpdate));

		SoundManager.PlaySFX("UI_DialogShow");
    }

	public void DoHide()
	{
		HOTween.To(transform, 0.6f,
				new TweenParms().Prop("localPosition", new Vector3(0f, 800, 0f))
				.Ease(EaseType.EaseOutQuad).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		SoundManager.PlaySFX("UI_DialogHide");
    }

	public void onSettings()
	{
		NGUITools.FindInParents<IngameUIController>(this.gameObject).ShowSettings();

	}

    public void onResume()
    {
        NGUITools.FindInParents<IngameUIController>(this.gameObject).HideDialog();
    }

	public void onExit()
	{
		Time.timeScale = 1f;
		ScreenFlow.GotoScene(ScreenFlow.Scenes.MapScene, ScreenFlow.Scenes.GameScene);
	}


}
