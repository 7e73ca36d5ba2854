/*
 * Runs one gem's per-frame state machine on a match-3 grid. GemUpdate branches on the life status,
 * and living gems branch again on the action status into idle, swap or fall handling. An idle gem
 * starts falling when the cell below it is free, and while falling it moves by a pixel offset
 * until it has travelled a full tile, then steps its grid position. Both position setters rebuild
 * the transform. Kill asks the attached view to hide, and the gem becomes DEAD only after that
 * view reports inactive.
 */
using UnityEngine;

namespace Match3
{
	public class GemBaseBehaviour : MonoBehaviour, IGemBehaviour
	{
		public int GemID;
		
		enum eActionStatus
		{
			IDLE,
			SWAPPING,
			FALLING
		}
		public enum eStatus
		{
			DEAD,
			ALIVE,
			DYING
		}
		
		public eStatus Status { get; protected set; }
		
		public bool Locked { get; set; }
		public bool Swapping { get; set; }
		public bool IsFalling {get { return (m_ActionStatus==eActionStatus.FALLING);}}
		
		/// <summary>
		/// Life status is not checked here, so a DYING gem that is not falling or locked still
		/// counts as matchable.
		/// </summary>
		public bool IsMatchable
		{
			get
			{
				if (IsFalling)
					return false;
				if (Locked)
					return false;
				return true;
			}
		}
		
		public bool Swapable
		{
			get
			{
				if (Status != eStatus.ALIVE)
					return false;
				if (m_ActionStatus != eActionStatus.IDLE)
					return false;
				if (Locked)
					return false;
				return true;
			}
		}
		
		// view controls
		Vector2 m_GridPosition;
		Vector2 m_OffsetPosition;
		Vector2 OffsetPosition
		{
			get
			{
				return m_OffsetPosition;
			}
			set
			{
				m_OffsetPosition = value;
				updateTransform();
			}
		}
		public Vector2 GridPosition
		{
			get
			{
				return m_GridPosition;
			}
			set
			{
				m_GridPosition = value;
				updateTransform();
			}
		}
		
		void updateTransform()
		{
			transform.localPosition = new Vector3(m_GridPosition.x * Match3Grid.kTileSize.x + m_OffsetPosition.x,m_GridPosition.y*Match3Grid.kTileSize.y + m_OffsetPosition.y,10);
		}
		
		public void PlaceOnGrid(Match3Grid grid)
		{
			// A falling gem is registered one row down, in the cell it is moving into.
			if (m_ActionStatus == eActionStatus.FALLING)
			{
				grid.SetGem((int)GridPosition.x,(int)GridPosition.y-1,this);
			}
			else
			{	
				grid.SetGem((int)GridPosition.x,(int)GridPosition.y,this);
			}
		}
		
		
		public void PlaceOnGridAt(Match3Grid grid,Vector2 Pos)
		{
			// used to add gems to a temporary grid
			grid.SetGem((int)Pos.x,(int)Pos.y,this);
		}
		
		
		Vector2 m_FallDirection;
		float m_FallSpeed;
		
		public void SetSwapPosition(float progress, Vector2 dir)
		{
			// progress scales a full-tile move along dir; progress 0.5 with dir (1,0) shifts the
			// gem half a tile right.
			OffsetPosition = new Vector2(dir.x * Match3Grid.kTileSize.x,dir.y*Match3Grid.kTileSize.y)*progress;	
		}
		
		public void Init()
		{
			Status = eStatus.ALIVE;
			m_ActionStatus = eActionStatus.IDLE;
			Show();
			// The field is set directly, so the transform is not rebuilt until the next position
			// setter runs.
			m_OffsetPosition = Vector2.zero;
			// Units per second; fallUpdate multiplies it by deltaT.
			m_FallSpeed = 450;
		}
		
		public void Kill()
		{
			// Only ALIVE gems start dying, so calling Kill again does nothing.
			if (Status == eStatus.ALIVE) 
			{
				Status = eStatus.DYING;
				m_View.Hide();
			}
		}
		
		void doDying()
		{
			// The view going inactive marks the end of its hide, which finishes the death.
			if (!m_View.IsActive())
				onDeath();
		}
		
		void onDeath()
		{
			Hide();
			Status = eStatus.DEAD;
		}
		
		
		public bool IsAlive { get { return Status != eStatus.DEAD; } }
		
		
		public void Show()
		{
			gameObject.SetActive(true);	
		}
		
		public void Hide()
		{
			gameObject.SetActive(false);	
		}

		GemBaseView m_View;
		
		eActionStatus m_ActionStatus;

		
		Vector2 getFallDirection(Match3Grid grid)
		{
			// Only the cell straight below is checked, so a gem can fall only downward.
			if (grid.IsFree((int)GridPosition.x,(int)GridPosition.y-1))
				return new Vector2(0,-1);
			return Vector2.zero;
		}
		
		void idleUpdate(float deltaT,Match3Grid grid)
		{
			if (Locked)
				return;
			
			m_FallDirection = getFallDirection(grid);
			if (m_FallDirection != Vector2.zero)
			{
				// The gem falls only if its own cell is masked or the grid does not report it
				// locked.
				if (grid.IsMasked((int)GridPosition.x,(int)GridPosition.y) || grid.IsLocked((int)GridPosition.x,(int)GridPosition.y)==false)
				{
					m_ActionStatus = eActionStatus.FALLING;	
				}
			}
		}

		void swapUpdate(float deltaT,Match3Grid grid)
		{
		}
		
		void fallUpdate(float deltaT,Match3Grid grid)
		{
			OffsetPosition += m_FallDirection * m_FallSpeed * deltaT;
			// Only the y offset is compared, because the fall direction is vertical.
			if (Mathf.Abs(OffsetPosition.y) > Match3Grid.kTileSize.y)
			{
				// Removing exactly one tile keeps the overshoot. At speed 450 and deltaT 0.1 the
				// gem moves 45 units per frame.
				OffsetPosition -= new Vector2(Match3Grid.kTileSize.x * m_FallDirection.x,Match3Grid.kTileSize.y*m_FallDirection.y);
				GridPosition+=m_FallDirection;
				
				m_FallDirection = getFallDirection(grid);
				
				if (m_FallDirection == Vector2.zero)
				{
					// Landed fires once, when no free cell remains below, just before the offset
					// snaps to zero.
					m_View.Landed();
					
					// end fall! - snap to position
					m_ActionStatus = eActionStatus.IDLE;
					OffsetPosition = Vector2.zero;
				}
			}
		}

		void aliveUpdate(float deltaT,Match3Grid grid)
		{
			switch(m_ActionStatus)
			{
			case eActionStatus.FALLING:
				fallUpdate(deltaT,grid);
				break;
			case eActionStatus.IDLE:
				idleUpdate(deltaT,grid);
				break;	
			case eActionStatus.SWAPPING:
				swapUpdate(deltaT,grid);
				break;
			}
			
		}

		public void GemUpdate(float deltaT,Match3Grid grid)
		{
			switch(Status)
			{
				case eStatus.ALIVE:
					aliveUpdate(deltaT,grid);
					break;
				case eStatus.DYING:
					doDying();
					break;
				case eStatus.DEAD:
					break;
			}
		}
		

		
		// Use this for initialization
		void Awake () {
			// Kill and doDying use this cached view, so Awake must run before either of them.
			m_View = GetComponent<GemBaseView>();
		}
		
		void Start () {
			
		}
		
		
		// Update is called once per frame
		void Update () {
		
		}
		
		
		void MouseOver()
		{
			
		}
	}
}
