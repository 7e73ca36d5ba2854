/*
 * Spins the attached object every frame. In timed play it also counts down a 30-second lifetime,
 * speeds the spin up during the last eight seconds, then notifies tutorials and kills the gem.
 * Collecting it kills the gem, notifies tutorials and credits gold after a coin effect plays.
 */
using System.Linq;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Spin")]
public class Spin : MonoBehaviour
{
    public bool ignoreTimeScale;
    public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

    public Transform mTrans;
    public M3LevelStats m_CurrentStats;
    public ParticleSystem coinParticles;

    GameObject Tutorials;
    bool isTimed = true;
    float aliveTime = 30f;     

    void NotifyTutorial()
    {
        Tutorials.BroadcastMessage("START_SWAP", SendMessageOptions.DontRequireReceiver);
    }

    void Start()
    {
        Tutorials = GameObject.Find("Tutorials");

        mTrans = transform;
        GameObject database = GameObject.Find("Databases");
        if (database != null)
        {
            // The user's setting replaces the default of true only when the Databases object
            // exists.
            isTimed = Databases.instance.playerManager.CurrentUser.IsTimed;
        }
    }

    void Update()
    {
        ApplyDelta(Time.deltaTime);
    }
    /// <summary>
    /// Caches the level's stats so that onCollect can credit gold to them.
    /// </summary>
    void onPrePreGenerateLevel(GameObject level)
    {
        m_CurrentStats = level.GetComponent<M3GameLevel>().m_CurrentStats;
    }


	public void ApplyDelta(float delta)
	{
        if (isTimed)
        {
            aliveTime -= delta;
        }
        // Example: at an aliveTime of 5 this is 3, so the spin becomes four times
        // rotationsPerSecond. Above 8 it stays 0.
        float additionaltime = Mathf.Max(0f, 8f - aliveTime);
        Vector3 newspin = isTimed ? rotationsPerSecond * (1f + additionaltime) : rotationsPerSecond;
		// Converts rotations into degrees for Quaternion.Euler.
		delta *= 360f;
        Quaternion quat = Quaternion.Euler(newspin * delta);
		mTrans.rotation = mTrans.rotation * quat;
        // When untimed, aliveTime never decreases, so this branch is not reached.
        if (aliveTime < 0f)
        {
            NotifyTutorial();
            GetComponent<M3Gem>().Kill();
        }
	}

    public void onCollect()
    {
        GetComponent<M3Gem>().Kill();

        NotifyTutorial();

        // Gold and the landing sound are applied in the callback, not at the moment of collection.
        GameObject.Find("ParticleManager").GetComponent<IngameParticleManager>().FireCoin(transform.position, delegate
        {
            m_CurrentStats.AddGold(GameCurrency.GoldCoinValue);
            GARNORENAudio.FX.PlayWithCooldown("INGAME_CoinCollectLand", 0.2f);
        }, 30f, 0f);
    }
}
