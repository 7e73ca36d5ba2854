/*
 * Holds a tile's rock and lock levels and shows them with one base sprite: a crate for rock level
 * 2 or 1, a padlock for a lock, transparent otherwise. Unlock and Unrock lower a level by one,
 * never below zero, and report whether a layer was there, which M3Grid uses for stats and sounds.
 * Level messages fade the first child sprite in or out, staggered by grid position.
 */
using UnityEngine;
using Holoville.HOTween;

public class M3GridOverlay : MonoBehaviour {

	public int m_RockLevel = 0;
	public int m_LockLevel = 0;

	public tk2dSprite BaseSprite;
	public tk2dSprite HighlightSprite;

    private tk2dSprite[] _mySprites;

    /// <summary>
    /// Looked up once on first use, so child sprites added later are not seen.
    /// </summary>
    private tk2dSprite[] m_MySprites
    {
        get
        {
            if (_mySprites == null)
            {
                _mySprites = GetComponentsInChildren<tk2dSprite>();
            }
            return _mySprites;
        }
    }


	public void runIntroSequence()
	{
		Vector2 gridLoc = M3GameLevel.LocalposToGrid(transform.localPosition);
		int x = (int) gridLoc.x;
		int y = (int) gridLoc.y;

        if (m_MySprites.Length > 0)
        {
            m_MySprites[0].color = new Color(1, 1, 1, 0);
            // The delay grows by 0.05 seconds per column and per row, so the fade ripples out from
            // the origin corner; cell (4, 6) waits 0.5 seconds.
            HOTween.To(m_MySprites[0], 1.0f, new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Delay(x / 20.0f + y / 20.0f).Ease(EaseType.EaseOutSine));
        }
	}

    void onGenerateLevel(GameObject gameGrid)
    {
        runIntroSequence();
    }

	void onEndLevel()
	{
		Vector2 gridLoc = M3GameLevel.LocalposToGrid(transform.localPosition);
		int x = (int) gridLoc.x;
		int y = (int) gridLoc.y;
		HOTween.To (                m_MySprites[0], 
                                    1.0f, 
                                    new TweenParms()
                                        .Prop ("color", new Color(1, 1, 1, 0))
										.Delay(x / 20.0f + y / 20.0f)
										.Ease (EaseType.EaseOutSine));
	}

	private void updateImage()
	{
		// Rock is checked before lock, so a tile that is both rocked and locked shows a crate
		// until the rock is gone.
		if (m_RockLevel == 2)
		{
			BaseSprite.SetSprite("Crate2");
			BaseSprite.color = new Color(1, 1, 1, 1);
		}
		else if (m_RockLevel == 1)
		{
			BaseSprite.SetSprite("Crate1");
			BaseSprite.color = new Color(1, 1, 1, 1);
		}
		else if (m_LockLevel == 1)
		{
			BaseSprite.SetSprite("Padlock");
			BaseSprite.color = new Color(1, 1, 1, 1);
		}
		else
		{
			BaseSprite.color = new Color(0, 0, 0, 0);

		}
	}

	public void onPreGenerateLevel(GameObject gameGrid)
	{
		foreach(tk2dSprite sprite in m_MySprites)
        {
            sprite.color = new Color(1, 1, 1, 0);
        }

	}

	// Use this for initialization
	void Start () {
	}
	
	public bool isLocked()
	{
		return (m_LockLevel > 0);
	}
	public bool Unlock()
	{
		bool wasLocked = (m_LockLevel > 0);
		m_LockLevel = (m_LockLevel == 0) ? 0 : m_LockLevel - 1;
		updateImage();
		return wasLocked;
	}
	public bool IsRocked()
	{
		return (m_RockLevel > 0);
	}
	public bool Unrock()
	{
		bool wasRocked = (m_RockLevel > 0);
		m_RockLevel = (m_RockLevel == 0) ? 0 : m_RockLevel - 1;
		updateImage();
		return wasRocked;
	}

}
