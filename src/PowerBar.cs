/*
 * Staggers the HUD power-up icons in and out, and forwards stats and per-frame updates to the
 * HUDPowerup entries. Start lowers every child transform by 100 units, so StartIntro can raise
 * each one back to its layout spot while fading it in; StartOutro lowers and fades them again. The
 * animations work on the transform's children, while Update and SetLevelStats use the m_PowerUps
 * array.
 */
using UnityEngine;
using Holoville.HOTween;

public class PowerBar : MonoBehaviour
{
	public HUDPowerup[] m_PowerUps;

	public void Start()
	{
		foreach( Transform cPowerup in transform )
		{
			cPowerup.localPosition += new Vector3(0,-100,0);
		}
	}
	
	public void Update()
	{
		foreach( HUDPowerup powerup in m_PowerUps )
		{
			powerup.Update();
		}
	}

	public void SetLevelStats( M3LevelStats stats )
	{
		foreach( HUDPowerup powerup in m_PowerUps )
		{
			powerup.SetStats( stats );
		}
	}
	
	public void StartIntro()
	{
		int count = 0;
		foreach( Transform cPowerup in transform )
		{
			var uisprite = cPowerup.GetComponent<UISprite>();
			
			uisprite.color = new Color(1,1,1,0);
			// Each child waits 0.2 s longer than the one before, so the fourth starts at 0.6 s.
			// Every child needs a UISprite.
			HOTween.To(cPowerup, 0.5f, new TweenParms().Prop("localPosition", cPowerup.localPosition + new Vector3(0,100,0) ).Delay(count*0.2f).Ease(EaseType.EaseOutQuad) );
			HOTween.To(uisprite, 0.5f, new TweenParms().Prop("color", new Color(1,1,1,1) ).Delay(count*0.2f).Ease(EaseType.EaseOutSine) );
			
			count++;
		}
	}
	
	public void StartOutro()
	{
		int count = 0;
		foreach( Transform cPowerup in transform )
		{
			var uisprite = cPowerup.GetComponent<UISprite>();
			
			uisprite.color = new Color(1,1,1,1);
			HOTween.To(cPowerup, 0.5f, new TweenParms().Prop("localPosition", cPowerup.localPosition - new Vector3(0,100,0) ).Delay(count*0.2f).Ease(EaseType.EaseOutQuad) );
			HOTween.To(uisprite, 0.5f, new TweenParms().Prop("color", new Color(1,1,1,0) ).Delay(count*0.2f).Ease(EaseType.EaseOutSine) );
			
			count++;
		}
	} 
} // class
