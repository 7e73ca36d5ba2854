/*
 * Presents the end-of-level results. SetStats must come before DoShow, which reads the stored
 * stats to fill every label and slides the panel in from y 800. Once that tween ends, it starts
 * RunLevelEndSequence to reveal the values one by one with count-ups and text effects. OnOK cuts
 * the sequence short, shows every label and leaves the scene, first showing a closing message when
 * the player is at PlayerData.MAX_LEVEL.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using GARNOREN;

public class IngameLevelEndDialog : MonoBehaviour {


	private M3LevelStats m_LevelStats;

	public UILabel TimeTakenLabel;
	public UILabel LevelNumber;
	public UILabel Score;
	public UILabel TimeTaken;
	public UILabel Gold;
	public UILabel Match3s;
	public UILabel Match4s;
	public UILabel Match5s;

	public ParticleSystem TextVFX = null;

	public ParrotDialog Parrot;
	/// <summary>
	/// Set by DoShow and cleared by the first OnOK, so repeated OK presses act only once.
	/// </summary>
	private bool IsActive;

	public void SetStats(M3LevelStats levelStats)
	{
		m_LevelStats = levelStats;

	}

	private void ResetDialog()
	{

        // Values are hidden by alpha only, so the objects stay active and the sequence can bring
        // them back.
        Score.alpha = 0;
        TimeTaken.alpha = 0;
        Gold.alpha = 0;
        Match3s.alpha = 0;
        Match4s.alpha = 0;
        Match5s.alpha = 0;
    }


	public IEnumerator RunLevelEndSequence()
	{

		Score.alpha = 1;
        Score.text = string.Empty;
        // Counts up in score/20 steps of 0.01 s each, e.g. a score of 1000 gives 50 steps, before
        // the exact score replaces the last step.
        for (int i = 0; i < m_LevelStats.score / 20; ++i)
        {
            Score.text = (i * (m_LevelStats.score / 200) + 20).ToString("000000");
            yield return new WaitForSeconds(0.01f);
        }
        // The "000000" format pads to six digits, e.g. 1234 shows as "001234".
        Score.text = m_LevelStats.score.ToString("000000");
        Instantiate(TextVFX, Score.transform.position, Quaternion.identity); 
        yield return new WaitForSeconds(0.25f);

        TimeTaken.alpha = 1;
        yield return new WaitForSeconds(0.25f);

        Gold.alpha = 1;
        Gold.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        // Gold counts in fives: 23 gold runs 4 steps showing 0, 5, 10 and 15, then the exact 23.
        for (int i = 0; i < m_LevelStats.Gold / 5; ++i)
        {
            Gold.text = (i * 5).ToString();
            yield return new WaitForSeconds(0.01f);
        }
        Gold.text = m_LevelStats.Gold.ToString();
        Instantiate(TextVFX, Gold.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);

        Gold.alpha = 1;
        yield return new WaitForSeconds(0.5f);
        // Each match count fades to full opacity over 0.2 s, with half a second between them.
        TweenAlpha.Begin(Match3s.gameObject, 0.2f, 1f);
        Instantiate(TextVFX, Match3s.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(Match4s.gameObject, 0.2f, 1f);
        Instantiate(TextVFX, Match4s.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(Match5s.gameObject, 0.2f, 1f);
        Instantiate(TextVFX, Match5s.transform.position, Quaternion.identity);

    }


    private void ForceFinish()
    {

        // Stopping the coroutines halts the reveal wherever it is, and the alphas below make every
        // value visible at once.
        StopAllCoroutines();
        Score.alpha = 1;
        TimeTaken.alpha = 1;
        Gold.alpha = 1;
        Match3s.alpha = 1;
        Match4s.alpha = 1;
        Match5s.alpha = 1;

    }

    public void DoShow()
    {
        gameObject.SetActive(true);
        ResetDialog();
        IsActive = true;
        transform.localPosition = new Vector3(0f, 800f, 0f);
        HOTween.To(
            transform,
            0.6f,
            new TweenParms().Prop("localPosition", Vector3.zero).
            Ease(EaseType.EaseOutQuad).OnComplete(() =>
            {
                // The reveal starts only after the 0.6 s slide-in finishes.
                StartCoroutine(RunLevelEndSequence());
            })
            );
        // One is added for display, so a stored 0 shows as "1".
        LevelNumber.text = (1 + m_LevelStats._levelNumber).ToString(); ;
        Score.text = m_LevelStats.score.ToString();
        TimeTaken.text = StringUtils.SecondsToMinutesString(m_LevelStats.LevelTime);
        Gold.text = m_LevelStats.Gold.ToString();
        Match3s.text = m_LevelStats.match3Count.ToString();
        Match4s.text = m_LevelStats.match4Count.ToString();
        Match5s.text = m_LevelStats.match5Count.ToString();
        // Untimed levels hide both the time value and its caption.
        if (!m_LevelStats.IsTimed)
        {
            TimeTaken.gameObject.SetActive(false);
            TimeTakenLabel.gameObject.SetActive(false);
        }

        SoundManager.PlaySFX("UI_DialogShow");
    }

    public void DoHide()
    {
        HOTween.To(transform, 0.6f,
                new TweenParms().Prop("localPosition", new Vector3(0f, 800, 0f))
                .Ease(EaseType.EaseOutQuad));
        SoundManager.PlaySFX("UI_DialogHide");
    }

    public void OnOK()
    {
        if (!IsActive)
            return;

        IsActive = false;

        ForceFinish();

        PlayerData playerData = GameObject.Find("Databases").GetComponent<Databases>().playerManager.CurrentUser;

        // At the last level the panel slides away and the parrot shows a closing message whose
        // callback returns to the title scene; otherwise play goes straight to the meta scene.
        if (playerData.GetCurrentLevel() == PlayerData.MAX_LEVEL)
        {
            DoHide();
            Parrot.Show(
                "Congratulations on completing Lost Bounty. " +
				"\r\n\r\n" +
				"Thank you for from all of the people that helped make the game, " +
				"and all of our customers like you for playing." +
				"\r\n\r\n" +
				"We hoped you enjoyed playing. Stay tuned for more...", string.Empty, () => { ScreenFlow.GotoScene(ScreenFlow.Scenes.TitleScene, ScreenFlow.Scenes.GameScene); }, true);
        }
        else
        {
            ScreenFlow.GotoScene(ScreenFlow.Scenes.MetaScene, ScreenFlow.Scenes.GameScene);
        }
    }

}
