using UnityEngine;

/// <summary>
/// The HUD's top panel: score, gold (the label coins fly to) and, in timed play, the time left
/// with its bar. Relaxed play has no time, so the time label and bar are hidden.
/// </summary>
public class UIIngameTopPanel : MonoBehaviour
{
	public UILabel ScoreLabel;
	public UILabel GoldLabel;
	public UILabel TimeLabel;
	public UISprite TimeBar;

	private M3LevelStats m_LevelStats;
	private bool m_IsTimed;

	/// <summary>
	/// Called after the level time is set, so IsTimed tells timed from relaxed play.
	/// </summary>
	public void SetStats(M3LevelStats levelStats)
	{
		m_LevelStats = levelStats;
		m_IsTimed = levelStats.IsTimed;
		TimeLabel.gameObject.SetActive(m_IsTimed);
		TimeBar.gameObject.SetActive(m_IsTimed);
	}

	void Update()
	{
		if (m_LevelStats == null)
			return;

		ScoreLabel.text = m_LevelStats.score.ToString();
		GoldLabel.text = m_LevelStats.Gold.ToString();
		if (m_IsTimed)
		{
			TimeLabel.text = GARNOREN.StringUtils.SecondsToMinutesString(m_LevelStats.LevelTime);
			TimeBar.fillAmount = m_LevelStats.LevelTimeFrac;
		}
	}
}
