/*
 * Flies coin particle effects from a point in the 2D game world to the gold label in the UI. Each
 * effect's start is mapped through screen space from the game camera to the UI camera. A
 * speed-based HOTween then moves the spawned system to the label and calls the caller's callback
 * on arrival. A finished system is either destroyed at once or stopped and queued in
 * m_DyingParticles, and Update destroys its object once no live particles remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using PathologicalGames;

public class IngameParticleManager : MonoBehaviour
{

	public Camera NGUICamera;
	public Camera tk2dCamera;
	public Transform targetGoldLabel;

    public ParticleSystem SingleCoin;
    public ParticleSystem MultiPartCoin;
    public ParticleSystem CoinTrail;

    /// <summary>
    /// Pairs the object to destroy with the particle system whose particle count decides when to
    /// destroy it; the owner need not be the watched system itself.
    /// </summary>
    private class dyingParticles {
        public GameObject owner;
        public ParticleSystem doomed;
    }

    private List<dyingParticles> m_DyingParticles = new List<dyingParticles>();
    /// <summary>
    /// Scratch list for Update. Entries are collected here and removed from m_DyingParticles after
    /// the loop, because a foreach over a List cannot remove from it.
    /// </summary>
    private List<dyingParticles> m_DeadParticles = new List<dyingParticles>();

	public void FireCoin( Vector3 worldPosition, Action reachedTarget, float speed = 13.1f, float delayFactor = 5f )
	{
		// Converts the game-world point to screen pixels with the tk2d camera, then back to a
		// world point for the NGUI camera, so the coin appears over the same spot on screen.
		Vector3 screenPosition = tk2dCamera.WorldToScreenPoint(worldPosition);
		Vector3 fromPosition = NGUICamera.ScreenToWorldPoint(screenPosition);
		Vector3 targetPosition = targetGoldLabel.position;
		
		// Move NGUI particles in front of camera
		fromPosition -= new Vector3( 0, 0, 2.0f );
        targetPosition -= new Vector3(0, 0, 2.0f);

		
		ParticleSystem nParticles = GameObject.Instantiate(SingleCoin, fromPosition, Quaternion.identity) as ParticleSystem;
		nParticles.transform.parent = transform;
		
		// SpeedBased makes speed a rate in units per second rather than a duration. The delay is a
		// random value below delayFactor divided by 13, so the defaults give a delay of up to
		// about 0.38 s.
		HOTween.To(nParticles.transform, speed, new TweenParms()
		                                        .Delay( UnityEngine.Random.Range(0.0f, delayFactor )/13f )
							 					.Prop("position", targetPosition)
							 					.Ease(EaseType.EaseInOutSine)
							 					.SpeedBased()
							 					.OnComplete(delegate(TweenEvent ip_callbackData) {
				if( reachedTarget != null )
					reachedTarget();

                // Emission is stopped on the system found under the first child, and that is the
                // system Update watches. The spawned root's object is what Update destroys once
                // the watched count reaches zero.
                ParticleSystem doomed = nParticles.transform.GetChild(0).GetComponentInChildren<ParticleSystem>();
                doomed.Stop();

		        m_DyingParticles.Add( new dyingParticles { owner = nParticles.gameObject, doomed = doomed });
		        
                Destroy(nParticles);
			}));
	}

    /// <summary>
    /// Spawns a copy of the given prefab at start and tweens it to end at speed units per second.
    /// With waitForEmpty the system stops emitting and stays until Update sees its last particle
    /// die; otherwise its whole object is destroyed on arrival.
    /// </summary>
    private void fireParticle( Vector3 start, Vector3 end, float speed, Action onComplete, ParticleSystem particles, bool waitForEmpty ) {
        ParticleSystem nParticles = GameObject.Instantiate(particles, start, Quaternion.identity) as ParticleSystem;
        nParticles.transform.parent = transform;

        HOTween.To(nParticles.transform, speed, new TweenParms()
                                                .Prop("position", end)
                                                .Ease(EaseType.EaseInOutSine)
                                                .SpeedBased()
                                                .OnComplete(delegate(TweenEvent ip_callbackData) {
            if (onComplete != null)
                onComplete();

            if( waitForEmpty ) {
                nParticles.Stop();

                m_DyingParticles.Add( new dyingParticles { owner = nParticles.gameObject, doomed = nParticles });
            }
            else {
                Destroy(nParticles.gameObject);
            }
        }));
    }

	public void FireCoins( Vector3 worldPosition, int count, Action reachedTarget )
	{
        Vector3 targetPosition = targetGoldLabel.position - new Vector3( 0, 0, 2.0f );

        // Spawn multiple small coins
        for( int i=0; i<count; ++i ) {
            Vector3 from = tk2dCamera.WorldToScreenPoint( worldPosition );
            Vector3 fromPosition = NGUICamera.ScreenToWorldPoint( from );

            // Each small coin starts up to 0.1 units off in x and y, so the group spreads out
            // instead of stacking on one point.
            fromPosition -= new Vector3( UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 2.0f );

            // Speed is 13.1 plus or minus 0.3, so coins arrive at slightly different times.
            // reachedTarget goes to every coin and to the trail, so it runs count + 1 times: for
            // count 5 it fires six times, and for count 0 only once.
            fireParticle(fromPosition, targetPosition, 13.1f + UnityEngine.Random.Range(-0.3f,0.3f), reachedTarget, MultiPartCoin, false);
        }

        // Spawn a single sphere of gold
        Vector3 ctFrom = tk2dCamera.WorldToScreenPoint(worldPosition);
        Vector3 ctFromPosition = NGUICamera.ScreenToWorldPoint(ctFrom);

        ctFromPosition -= new Vector3(0, 0, 2.0f);

        // Of all the effects, only the trail is kept alive until its particles have faded.
        fireParticle(ctFromPosition, targetPosition, 13.1f + UnityEngine.Random.Range(-0.3f, 0.3f), reachedTarget, CoinTrail, true);
    }

    //---------------------------------------------------------------
	void Update ()
	{
		// A coin has just died, so destroy the parent object for it
        foreach (dyingParticles pSystem in m_DyingParticles) {
            // particleCount reaches zero only after Stop has been called and the remaining
            // particles have expired.
            if( pSystem.doomed.particleCount == 0 ) {
                Destroy(pSystem.owner);
                m_DeadParticles.Add(pSystem);
            }
        }

        // Delete dead particle systems
        foreach (dyingParticles pSystem in m_DeadParticles) {
            m_DyingParticles.Remove(pSystem);
        }

        m_DeadParticles.Clear();
    }
    //---------------------------------------------------------------

} // class
