/*
 * Controls one grid cell's background tile: the paint level picks its sprite, a grey overlay can
 * be tinted, faded or cleared, and a highlight sprite lights under the pointer. Intro and
 * end-of-level fades are delayed by grid position, so tiles ripple in diagonally. onMouseOver and
 * onSheenOver only set a flag, which Update turns into highlight changes and then clears. The flag
 * must therefore be sent again every frame for the highlight to stay lit.
 */
using UnityEngine;
using Holoville.HOTween;
using PathologicalGames;

public class M3GridUnderlay : MonoBehaviour
{
    public ParticleSystem myParticles;
    /// <summary>
    /// A level of 0 means unpainted; each Unpaint call lowers it by one.
    /// </summary>
    public int m_PaintLevel = 0;
    
    public tk2dSprite m_MySprite;
    public tk2dSprite m_MyHighlight;
    public tk2dSprite m_MyGrey;
    
    bool mouseOver = false;
    bool mouseLastOver = false;
    bool longFadeout = false;

    Tweener m_Tweener = null;

    public bool IsPainted()
    {
        return m_PaintLevel > 0;
    }

    public void onPreGenerateLevel(GameObject gameGrid)
    {
        m_MySprite.color = new Color(1.0f,1.0f,1.0f,0.0f);
    }
    void onGenerateLevel(GameObject gameGrid)
    {
        runIntroSequence();
        
    }
    public void ShowOverlay(Color overLayColor)
    {
		HOTween.To(m_MyGrey, 0.2f, new TweenParms()
		           .Prop("color", overLayColor)
		           .Ease(EaseType.EaseOutSine));
    }
	
	public void FadeOutOverlay()
	{
		HOTween.To(m_MyGrey, 1.4f, new TweenParms()
		           .Prop("color", new Color(0.0f,0.0f,0.0f,0.0f))
		           .Ease(EaseType.EaseOutSine));
	}
	
	public void HideOverlay()
	{
		m_MyGrey.color = new Color(0.0f,0.0f,0.0f,0.0f);
    }
    void onEndLevel()
    {

        // The delay is (x+y)/20 seconds; e.g. cell (4,6) starts 0.5 seconds after cell (0,0).
        Vector2 gridPos = M3GameLevel.LocalposToGrid(transform.localPosition);
        int xIndex =(int)gridPos.x;
        int yIndex =(int)gridPos.y;	

        HOTween.To(m_MySprite, 1.0f, new TweenParms()
        .Prop("color", new Color(1.0f,1.0f,1.0f,0.0f))
        .Delay((xIndex/20.0f+yIndex/20.0f))
        .Ease(EaseType.EaseOutSine)
        );
    }

    public void runIntroSequence()
    {
        Vector2 gridPos = M3GameLevel.LocalposToGrid(transform.localPosition);
        int xIndex =(int)gridPos.x;
        int yIndex =(int)gridPos.y;	
        
        // The tile starts turned 90 degrees about the (1,0,1) axis and fully transparent, then
        // tweens upright and opaque.
        transform.localRotation = Quaternion.AngleAxis(90.0f, new Vector3(1.0f,0.0f,1.0f));
        m_MySprite.color = new Color(1.0f,1.0f,1.0f,0.0f);
        HOTween.To(m_MySprite, 1.0f, new TweenParms()
                    .Prop("color", new Color(1.0f,1.0f,1.0f,1.0f))
                    .Delay((xIndex/20.0f+yIndex/20.0f))
                    .Ease(EaseType.EaseOutSine));
        HOTween.To(transform, 1.0f, new TweenParms()
                    .Prop("rotation", Vector3.zero)
                    .Delay((xIndex/20.0f+yIndex/20.0f))
                    .Ease(EaseType.EaseOutSine));
    }

    void updateImage()
    {
        // Level 2 shows Sand2, level 1 shows Sand1 and any other level shows Blue; the highlight
        // always mirrors the main sprite.
        if(m_PaintLevel == 2)
        {
            m_MySprite.SetSprite("Sand2");
            m_MyHighlight.SetSprite("Sand2");
        }
        else if (m_PaintLevel == 1)
        {
            m_MySprite.SetSprite("Sand1");
            m_MyHighlight.SetSprite("Sand1");
        }
        else
        {
            m_MySprite.SetSprite("Blue");
            m_MyHighlight.SetSprite("Blue");
            
        }
    }

    void spawnParticles()
    {
        if(m_PaintLevel == 2)
        {
            if(myParticles != null)
            {
                // Spawned from the Particles pool at the tile's position, 0.01 lower on z.
                PoolManager.Pools["Particles"].Spawn(myParticles, transform.position-new Vector3(0f,0f,0.01f), Quaternion.identity);
            }
        }
        else if (m_PaintLevel == 1)
        {
            Debug.Log("Spawn particles 1");
            if(myParticles != null)
            {
                Debug.Log("Actually Spawn particles 1");

                PoolManager.Pools["Particles"].Spawn(myParticles, transform.position-new Vector3(0f,0f,0.01f), Quaternion.identity);
            }
        }
    }

    public bool Unpaint()
    {
        // Particles are spawned before the level drops, so they match the level being removed; at
        // level 0 none spawn.
        spawnParticles();
        
        // True only when a level was removed; a tile at 0 stays at 0 and reports false.
        bool didUnpaint = m_PaintLevel > 0;
        m_PaintLevel = (m_PaintLevel == 0) ? 0:m_PaintLevel-1;
        updateImage();

        return didUnpaint;
    }
    
    void Update()
    {
        bool killFadeTween = false;

        if(mouseOver)
        {
            // Highlight alpha is 0.6 after a sheen pass and 0.2 for plain pointer hover.
            m_MyHighlight.color = new Color (1.0f,1.0f,1.0f,longFadeout ? 0.6f : 0.2f);
            killFadeTween = true;
        }
        else if(mouseLastOver)
        {
            // On the first frame without hover, a fade to clear starts: 0.8 seconds after a sheen,
            // 0.3 seconds otherwise.
            m_Tweener = HOTween.To(m_MyHighlight, longFadeout ? 0.8f : 0.3f, new TweenParms()
            .Prop("color", new Color (1.0f,1.0f,1.0f,0.0f))
            .Ease(EaseType.EaseOutSine));
        }
        mouseLastOver  = mouseOver;
        // Cleared every frame, so hover lasts only while the messages keep arriving.
        mouseOver=false;

        // Renewed hover stops a running fade so the alpha set above holds.
        if(killFadeTween  && m_Tweener != null)
        {
            m_Tweener.Kill();
            m_Tweener = null;
            transform.localScale = Vector3.one; 
        }
    }

    void onSheenOver()
    {
        // A sheen highlights painted tiles only.
        if(m_PaintLevel > 0)
        {
            mouseOver = true;
            longFadeout = true;
        }
    }

    void onMouseOver()
    {
        mouseOver = true;
        longFadeout = false;
    }
}
