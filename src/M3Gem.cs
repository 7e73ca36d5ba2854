using Holoville.HOTween;
using Match3;
using PathologicalGames;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A board piece driven by coroutines: GemRunner keeps it idle until it is no longer alive, then
/// plays the dying routine and returns it to the "Gems" pool. The behaviour component decides how
/// it matches, clicks and lands.
/// </summary>
public class M3Gem : MonoBehaviour, IGemBehaviour
{
	/// <summary>
	/// Set to true by M3GemList.PreUpdate. The fall and death routines stop advancing while it is
	/// false, so a freshly spawned gem stays still until the list has run once.
	/// </summary>
	public bool runUpdate;
	public int GemID;
	public int GemChance = 100;
	public int PowerLevel;
	public enum eStatus {
		ALIVE,
		DEAD,
		DYING,
	};
	public enum eActionStatus {
		PRESTART,
		IDLE,
		SWAPPING,
		FALLING,
	};

	// on spawned, restart the life cycle
	void OnSpawned() {
		// Pooled gems are reused, so every per-life field has to be reset here. If it were not, a
		// respawned gem would start out DEAD or already activated.
		runUpdate = false;
		fadeTween = null;
		m_ActionStatus = eActionStatus.PRESTART;
		Status = eStatus.ALIVE;
		transform.localScale = Vector3.one;
		m_Activated = false;
	}

	// update the transform to match the grid based location
	void updateTransform()
	{
		// Z is fixed at -1 so gems draw in front of the board. With a tile size of 1, grid (2,3)
		// plus an offset of (0,-0.4) lands at (2, 2.6).
		this.transform.localPosition = new Vector3(m_GridPosition.x * M3GameLevel.kTileSize.x + m_OffsetPosition.x, m_GridPosition.y * M3GameLevel.kTileSize.y + m_OffsetPosition.y, -1);
	}

	Vector2 OffsetPosition {
		get {
			return m_OffsetPosition;
		} set {
			m_OffsetPosition = value;
			updateTransform();
		}
	}

	public Vector2 GridPosition {
		get {
			return m_GridPosition;
		} set {
			m_GridPosition = value;
			updateTransform();
		}
	}

	/// <summary>
	/// This only acts on an ALIVE gem, so a repeated kill never reports collect goals twice. The
	/// actual removal happens later, when aliveRunner sees that the gem is no longer alive.
	/// </summary>
	public void Kill() {
		if (Status == eStatus.ALIVE) {
			Status = eStatus.DYING;

			var level = NGUITools.FindInParents<M3GameLevel>(gameObject);

			if (level != null) {
				level.UpdateCollectGoals(this);	
			}
		}
	}

	// Returns the gem to the pool and sets its state accordingly
	public void Deactivate() {
		// This can be reached from both Refresh and GemRunner. The guard keeps the gem from being
		// despawned twice.
		if (Status == eStatus.DEAD) {
			Debug.Log("Dupli-Dead");
			return;
		}

		Status = eStatus.DEAD;
		if (fadeTween != null) {
			fadeTween.Kill();
		}
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite != null)
		{
			// The colour is set to fully transparent black, so a gem left in the pool is invisible
			// until Activate or FadeIn sets its colour again.
			sprite.color = new Color(0, 0, 0, 0);
		}
		else
		{
			gemRenderer.material.color = new Color(0, 0, 0, 0);
		}
		StopAllCoroutines();
		// This is checked before despawning because a gem created without going through the pool
		// would otherwise be handed to Despawn.
		if (PoolManager.Pools["Gems"].IsSpawned(transform)) {
			PoolManager.Pools["Gems"].Despawn(transform);
		}
	}

	public void Hide() {
	}

	// Grid position based setter
	public void SetGridPosition(int x, int y) {
		GridPosition = new Vector2(x, y);
	}

	/// <see cref="IGemBehaviour.EndLevelSequence"/>
	public void EndLevelSequence() {
		FadeOut(0, 1);
	}

	/// <summary>
	/// Activates the gem, and sets it up in play.
	/// </summary>
	/// <param name="grid">The grid within which to activate the gem.</param>
	/// <param name="list">The gem list to track the gem within (if any)</param>
	public void Activate(M3Grid grid, M3GemList list) {
		// Setting this first stops onPrePreGenerateLevel from activating the gem a second time.
		m_Activated = true;
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite != null)
		{
			// The gem starts out transparent, and a FadeIn call has to make it visible.
			sprite.color = new Color(1, 1, 1, 0);
		}
		else
		{
			gemRenderer.material.color = new Color(1, 1, 1, 0);
		}
		// The grid slot is claimed at once so the matching in Refresh can see this gem.
		grid.SetGem(this, (int)(m_GridPosition).x, (int)(m_GridPosition).y);
		if (list != null) {
			list.AddGem(this);
		}
		m_ActionStatus = eActionStatus.PRESTART;
		StartCoroutine(GemRunner(grid));
	}

	/// <summary>
	/// Gets the status of this instance.
	/// </summary>
	public eStatus Status {
		get;
		protected set;
	}

	/// <see cref="IGemBehaviour.IsAlive"/>
	public bool IsAlive {
		get {
			return Status == eStatus.ALIVE;
		}
	}

	/// <see cref="IGemBehaviour.Locked"/>
	public bool Locked {
		get;
		protected set;
	}

	/// <see cref="IGemBehaviour.Swapping"/>
	public bool Swapping {
		get;
		set;
	}

	public bool IsFalling {
		get {
			return m_ActionStatus == eActionStatus.FALLING;
		}
	}

	/// <see cref="IGemBehaviour.CanMatch"/>
	public bool CanMatch {
		get {
			if (m_MyBehaviour == null) {
				return true;
			}
			return m_MyBehaviour.canMatch();
		}
	}

	public bool doCompleteMatch(M3Grid grid) {
		if (m_MyBehaviour == null) {
			return false;
		}
		return m_MyBehaviour.completeMatch(this, grid);
	}

	/// <see cref="IGemBehaviour.doDoubleClick"/>
	public void doDoubleClick(M3Grid grid) {
		if (m_MyBehaviour == null) {
			return;
		}
		m_MyBehaviour.onDoubleClick(this, grid);
	}

	/// <see cref="IGemBehaviour.doClick"/>
	public bool doClick(M3Grid grid) {
		if(m_MyBehaviour == null)
		{
			return false;
		}
		return m_MyBehaviour.onClick(this, grid);
	}

	/// <see cref="IGemBehaviour.IsMatchable"/>
	public bool IsMatchable {
		// A gem can match only while it is alive, not falling, permitted by its behaviour, and
		// idle. PRESTART and SWAPPING do not count.
		get {
			if (!CanMatch) {
				return false;
			}
			if (IsFalling) {
				return false;
			}
			if (!IsAlive) {
				return false;
			}
			return m_ActionStatus == eActionStatus.IDLE;
		}
	}

	/// <see cref="IGemBehaviour.Swapable"/>
	public bool Swapable {
		get {
			if (Status != eStatus.ALIVE) {
				return false;
			}
			if (m_ActionStatus != eActionStatus.IDLE) {
				return false;
			}
			if (Locked) {
				return false;
			}
			return true;
		}
	}

	/// <see cref="IGemBehaviour.PlaceOnGrid"/>
	public void PlaceOnGrid(M3Grid grid) {
		// While a gem falls, its GridPosition is still the cell above. It is registered one row
		// lower so that nothing else drops into the cell it is heading for.
		if (m_ActionStatus == eActionStatus.FALLING) {
			grid.SetGem(this, (int)(GridPosition).x, (int)(GridPosition).y - 1);
		} else {
			grid.SetGem(this, (int)(GridPosition).x, (int)(GridPosition).y);
		}
	}

	/// <see cref="IGemBehaviour.PlaceOnGridAt"/>
	public void PlaceOnGridAt(M3Grid grid, Vector2 Pos) {
			grid.SetGem(this, (int)(Pos).x, (int)(Pos).y);
	}

	/// <see cref="IGemBehaviour.SetSwapPosition"/>
	/// <description>
	/// Sets the swap position, which is a combination of the grid position and a local offset.
	/// </description>
	public void SetSwapPosition(float progress, Vector2 dir) {
		// progress is expected to run from 0 to 1. A progress of 0.5 with dir (1,0) shifts the gem
		// half a tile to the right.
		OffsetPosition = new Vector2(dir.x * M3GameLevel.kTileSize.x, dir.y * M3GameLevel.kTileSize.y) * progress;
	}

	/// <see cref="IGemBehaviour.DoUpdate"/>
	public void DoUpdate(float deltaT, M3Grid grid) {

	}
	

	/// <summary>
	/// A gem falls only when the cell below is free and its own cell is neither locked nor rocked.
	/// Otherwise this returns zero, which means it has landed.
	/// </summary>
	Vector2 getFallDirection(M3Grid grid) {
		if (grid.IsFree((int)GridPosition.x, (int)GridPosition.y - 1) && !grid.IsLocked((int)GridPosition.x, (int)GridPosition.y)
			&& !grid.IsRocked((int)GridPosition.x, (int)GridPosition.y)) {
			// Indicate a fall from the current position down
			return new Vector2(0, -1);
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Manages gems which are falling
	/// </summary>
	/// <returns>IEnumerator for the routine.</returns>
	/// <param name="grid">The grid within which the gem is falling.</param>
	IEnumerator fallRunner(M3Grid grid) {
		m_ActionStatus = eActionStatus.FALLING;
		// Speed starts at 3 units per second, grows by 5.5 each second, and stops at 4.5. From
		// rest it reaches the cap after about 0.27 seconds.
		float fallSpeed = 3.0f;
		Vector2 fallDirection = getFallDirection(grid);
		while (IsAlive) {
			if (runUpdate) {
				// update the gravity acceleration for the falling gem
				fallSpeed = Mathf.Min(fallSpeed + 5.5f * Time.deltaTime, 4.5f);

				OffsetPosition = OffsetPosition + fallDirection * fallSpeed * Time.deltaTime;

				// Only the y axis is checked because a fall direction is only ever (0,-1) or zero.
				if (Mathf.Abs(OffsetPosition.y) > M3GameLevel.kTileSize.y) {
					// crosses the boundary, reset the offset and reassign the grid position
					OffsetPosition = OffsetPosition - new Vector2(M3GameLevel.kTileSize.x * fallDirection.x, M3GameLevel.kTileSize.y * fallDirection.y);
					// The remaining offset is carried over, so a frame that passes a tile boundary
					// does not lose distance.
					GridPosition = GridPosition + fallDirection;

					
					fallDirection = getFallDirection(grid);
					if (fallDirection == Vector2.zero) {
						// gem has landed, finish the routine
						if (m_MyBehaviour != null)
							m_MyBehaviour.onLanded(this, grid);
						break;
					}
				}
			}
			yield return null;
		}

		// This also runs when the gem dies in mid-fall, so the offset is always cleared before the
		// death routine starts.
		m_ActionStatus = eActionStatus.IDLE;
		OffsetPosition = Vector2.zero;
		GARNORENAudio.FX.PlayWithCooldownAndPitchVarVol("INGAME_GemLand", 0.1f, 2.0f, 0.5f, 0.5f);
	}

	/// <summary>
	/// Basic gem life cycle routine.
	/// </summary>
	/// <returns>IEnumerator for the routine.</returns>
	/// <param name="grid">The grid of gems.</param>
	IEnumerator aliveRunner(M3Grid grid) {
		while (IsAlive) {
			// This is used as an if statement that can break out early. Each frame it does at most
			// one check or fall, and nothing happens until runUpdate is set.
			while (runUpdate) {
				// Locked has to be refreshed every frame, because Swapable reads it.
				Locked = grid.IsLocked((int)GridPosition.x, (int)GridPosition.y) || grid.IsRocked((int)GridPosition.x, (int)GridPosition.y);
				if (m_ActionStatus == eActionStatus.SWAPPING) {
					break;
				}
				if (Locked) {
					break;
				}
				// A masked cell may fall even when it is locked. An unlocked cell may always fall.
				if (getFallDirection(grid) != Vector2.zero && (grid.IsMasked((int)GridPosition.x, (int)GridPosition.y) || !grid.IsLocked((int)GridPosition.x, (int)GridPosition.y))) {
					// if can fall, initiate fall routine
					yield return StartCoroutine(fallRunner(grid));
				}
			
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Basic gem destruction routine
	/// </summary>
	/// <returns>IEnumerator for the routine.</returns>
	/// <param name="grid">The grid the gem is being detroyed within</param>
	IEnumerator dyingRunner(M3Grid grid) {
		Status = eStatus.DYING;

		float waitTime = 0.0f;
		HOTween.To(transform, 0.1f, new TweenParms().Prop("localScale",Vector3.zero).Ease(EaseType.EaseInExpo));

		FadeOut(0f, 0.08f);

		ParticleSystem matchParticle =  PoolManager.Pools["Particles"].prefabs["Gemmatch"].GetComponent<ParticleSystem>();
		PoolManager.Pools["Particles"].Spawn(matchParticle, transform.position + new Vector3(0, 0, 1.5f), Quaternion.identity);

		// The wait lasts 0.2 seconds of update time, so the shrink and fade have finished before
		// Deactivate clears the sprite.
		while (waitTime < 0.2f) {
			if (runUpdate) {
				waitTime += Time.deltaTime;
			}
			yield return null;
		}
	}

	/// <see cref="IGemBehaviour.GemRunner"/>
	/// <description>
	/// Controls the life cycle
	/// <example><code>
	/// m_ActionStatus = eActionstatus.PRESTART		-> defeshes it's value to idle
	/// </code></example>
	/// </description>
	/// <param name="grid">The grid within which to run the gem lifecycle.</param>
	public IEnumerator GemRunner(M3Grid grid) {
		// The one-frame wait keeps the gem in PRESTART, so it cannot match or swap in the frame it
		// is activated.
		yield return null;
		m_ActionStatus = eActionStatus.IDLE;
		// management per status
		yield return StartCoroutine(aliveRunner(grid));
		yield return StartCoroutine(dyingRunner(grid));
		Deactivate();
		yield return null;
	}

	/// <summary>
	/// Performs a default fade in with pre-set values
	/// </summary>
	public void FadeIn() {
		FadeIn(0, 0.5f);
	}

	/// <summary>
	/// Odd visual effect, full scale up and down!
	/// </summary>
	public void PulseGem() {
		// The gem scales to 1.4 and back in three yoyo cycles, which is six loops of 0.2 seconds,
		// 1.2 seconds in total.
		HOTween.To(transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1.4f, 1.4f, 1.4f)).Ease(EaseType.EaseOutSine).Loops(6, LoopType.YoyoInverse));
	}

	/// <summary>
	/// Fade out the current gem
	/// </summary>
	/// <param name="delay">Delay before fading.</param>
	/// <param name="fadeTime">Time to fade over.</param>
	public void FadeOut(float delay, float fadeTime) {
		// added line to kill the current transition if it is active, saves headache and screws if things fiddle with this in other code
		if (fadeTween != null) {
			// Only one fade can run at a time. A new fade replaces the old one so that two tweens
			// never fight over the colour.
			fadeTween.Kill();
		}
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite != null)
		{
			fadeTween = HOTween.To(sprite, fadeTime, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Delay(delay).Ease(EaseType.EaseOutSine));
		}
		else
		{
			fadeTween = HOTween.To(gemRenderer.material, fadeTime, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Delay(delay).Ease(EaseType.EaseOutSine));
		}
	}

	/// <summary>
	/// Default fade in
	/// </summary>
	/// <param name="delay">Delay before fading</param>
	/// <param name="fadeTime">Time to fade over</param>
	public void FadeIn(float delay, float fadeTime) {
		// added line to kill the current transition if it is active, saves headache and screws if things fiddle with this in other code
		if (fadeTween != null) {
			fadeTween.Kill();
		}
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite != null)
		{
			// The alpha is forced to 0 first, so the fade starts from invisible whatever colour
			// the sprite has now.
			sprite.color = new Color(1, 1, 1, 0);
			fadeTween = HOTween.To(sprite, fadeTime, new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Delay(delay).Ease(EaseType.EaseOutSine));       
		}
		else
		{
			fadeTween = HOTween.To(gemRenderer.material, fadeTime, new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Delay(delay).Ease(EaseType.EaseOutSine));  
		}
	}

	/// <summary>
	/// Sets the position to track the gem in.
	/// </summary>
	/// <private>
	/// <see cref="GridPosition"/>
	/// </private>
	private Vector2 m_GridPosition;

	/// <summary>
	/// Sets the offset position to manage slection, falling, swaping, etc.
	/// </summary>
	/// <private>
	/// <see cref="OffsetPosition"/>
	/// </private>
	private Vector2 m_OffsetPosition;

	/// <summary>
	/// The fade transition, usually spawn-in or death
	/// </summary>
	private Tweener fadeTween;

	// attached script to define what makes this one oriented for the */<see cref="M3GameLevel"/> goals
	public M3GemBehvaiour m_MyBehaviour;

	/// <summary>
	/// Renderer used when no tk2dSprite is attached
	/// </summary>
	public Renderer gemRenderer;

	/// <summary>
	/// My current status
	/// </summary>
	public eActionStatus m_ActionStatus;

	bool m_Activated;

	void Awake() {
		// This may be null. Every use in this class checks for that except fallRunner, which calls
		// onLanded without a check.
		m_MyBehaviour = base.GetComponent<M3GemBehvaiour>();
	}

	/// <summary>
	/// This activates gems placed in the level by hand. Their grid cell is taken from their local
	/// position.
	/// </summary>
	void onPrePreGenerateLevel(GameObject levelObject)
	{
		if(!m_Activated)
		{
			var gLevel = levelObject.GetComponent<M3GameLevel>();
			var gPos = M3GameLevel.LocalposToGrid(transform.localPosition);
			SetGridPosition((int)gPos.x, (int)gPos.y);
			Activate(gLevel.Grid, gLevel.Gems);
		}
	}

	void onGenerateLevel(GameObject levelObject)
	{
		// The delay grows by 0.05 seconds per column and per row, which makes a diagonal wave.
		// Cell (4,6) starts after 0.5 + 0.2 + 0.3 = 1.0 seconds.
		FadeIn((GridPosition.x / 20f) + (GridPosition.y / 20f) + 0.5f, 1);
	}
}
