/*
 * Plays sound effects through SoundManager with a cooldown per effect name, so one effect cannot
 * replay until its timer runs out. The static FX class keeps one timer per name; each accepted
 * play resets it to the cooldown and GARNORENAudio's Update counts every timer down. The shorter
 * overloads default pitch and volume to 1 or add random pitch spread.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Extension and centralisation of the audio FX play-back system
/// </summary>

public class GARNORENAudio : MonoBehaviour
{
	/// <summary>
	/// manages all the sounds in the game internally
	/// </summary>

	public static class FX
	{
		private class playbackInfo
		{
			public float timer;
			
		}

		private static Dictionary<string, playbackInfo> cooldowns = new Dictionary<string, playbackInfo>();

		public static void PlayWithCooldown(string effect, float cooldown, float pitch, float volume)
		{
			// A play during the cooldown is dropped, not queued.
			if (cooldowns.ContainsKey(effect) && cooldowns[effect].timer > 0f)
			{
				return;
			}

			if (!cooldowns.ContainsKey(effect))
			{
				cooldowns[effect] = new playbackInfo();
			}

			cooldowns[effect].timer = cooldown;

			// The volume argument multiplies the global SFX volume, e.g. 0.5 at an SFX volume of
			// 0.8 plays at 0.4.
			SoundManager.PlaySFX(effect, false, 0f, volume * SoundManager.GetVolumeSFX(), pitch);
		}

		public static void PlayWithCooldown(string effect, float cooldown, float pitch)
		{
			PlayWithCooldown(effect, cooldown, pitch, 1.0f);
		}

		public static void PlayWithCooldown(string effect, float cooldown)
		{
			PlayWithCooldown(effect, cooldown, 1f);
		}

        public static void PlayWithCooldownAndPitchVarVol(string effect, float cooldown, float pitch, float pitchVar, float vol)
        {
            // pitchVar is the whole spread centred on pitch, e.g. pitch 1 and pitchVar 0.2 give a
            // pitch between 0.9 and 1.1.
            float halfVar = pitchVar / 2f;
            PlayWithCooldown(effect, cooldown, pitch + Random.Range(-halfVar, halfVar), vol);
        }

		public static void PlayWithCooldownAndPitchVar(string effect, float cooldown, float pitch, float pitchVar)
		{
			float halfVar = pitchVar / 2f;
			PlayWithCooldown(effect, cooldown, pitch + Random.Range(-halfVar, halfVar));
		}

		public static void PlayWithCooldownAndPitchVar(string effect, float cooldown, float pitchVar)
		{
			PlayWithCooldownAndPitchVar(effect, cooldown, 1f, pitchVar);

		}

		public static void UpdateCooldowns(float deltaT)
		{
			foreach (string key in cooldowns.Keys)
			{
				if (cooldowns[key].timer > 0f)
				{
					// Timers can go below zero; any value at or below 0 lets the effect play
					// again.
					cooldowns[key].timer -= deltaT;
				}
			}
		}
	}

	/// <summary>
	/// Every active component ticks all timers, so two components make cooldowns run out twice as
	/// fast.
	/// </summary>
	private void Update()
	{
		// Time.deltaTime is scaled, so cooldowns freeze while timeScale is 0. They only tick while
		// a GARNORENAudio component is updating.
		GARNORENAudio.FX.UpdateCooldowns(Time.deltaTime);
	}
}
