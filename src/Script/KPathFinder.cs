/*
 * Wraps the A* Pathfinding AIPath agent so its owner drives movement by calling Tick, since this
 * class's Update is empty. It moves a CharacterController along the path toward either a followed
 * Transform (SetMoveTarget) or a private target object placed at a point (SetMove). All instances
 * parent their target objects under one static root. Init must run before SetMove(Vector3) or
 * Tick, because it creates the target object and controller.
 */
using UnityEngine;
using Pathfinding;

using TypeDefine;

[RequireComponent(typeof(Seeker))]
public class KPathFinder : AIPath {

	/// <summary>
	/// One shared parent for every instance's target object, created by the first Init.
	/// </summary>
	static GameObject m_goRootTarget = null;
	GameObject m_goTarget = null;
	Transform m_tmTarget = null;
	
	/// <summary>
	/// Downward speed subtracted in the non-pathfinding SetMove; for example 20 * 0.02 s gives a
	/// drop of 0.4 per frame.
	/// </summary>
	float m_gravity = 20.0f;

	public override Vector3 GetFeetPosition()
	{
		// The agent measures path progress from the transform's position.
		return tr.position;
	}

	protected void Update()
	{
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// 경로 길찾기 에이전트 생성 및 캐릭터 물리 충돌을 활성화.
	/// </summary>
	//------------------------------------------------------------------------
	public bool Init()
	{
		if( null == m_goRootTarget )
		{
			m_goRootTarget = new GameObject("root_target");
		}
		m_goTarget = new GameObject("target");
		KUtil.AttachNode(m_goRootTarget, m_goTarget);
		m_tmTarget  = m_goTarget.transform;

		// 컨트롤러 생성
		if( null == controller )
		{
			// The controller is centred 1 unit up with radius 0.25. A slope limit of 90 lets it
			// climb any slope, and a slowdown distance of 0 keeps full speed right up to the
			// target.
			controller = this.gameObject.AddComponent<CharacterController>();
		}
		controller.center = new Vector3(0, 1.0f, 0);
		controller.radius = 0.25f;
		controller.slopeLimit = 90.0f;
		turningSpeed = 20.0f;
		slowdownDistance = 0;
		pickNextWaypointDist = 1.0f;	// WP 선택간격.

		return true;
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// 생성했던 경로 찾기 에이전트를 제거.
	/// </summary>
	//------------------------------------------------------------------------
	public void OnDestroy()
	{
		// Destroys only this instance's target object; the shared root stays.
		DestroyImmediate( m_goTarget );
	}


	//------------------------------------------------------------------------
	/// <summary>
	/// '경로찾기에이전트' 갱신 수행
	/// </summary>
	//------------------------------------------------------------------------
	public void Tick()
	{
		if( canMove )
		{
			// 이동처리를 수행
			Vector3 dir= CalculateVelocity(GetFeetPosition());
			// The agent turns toward its target direction, and SimpleMove applies the velocity
			// with gravity.
			RotateTowards(targetDirection);
			if( null != controller )
			{
				controller.SimpleMove(dir);
			}
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// 에이전트 이동 속도 변경
	/// </summary>
	//------------------------------------------------------------------------
	public void SetSpeed(float speed)
	{
		 this.speed = speed;
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// 대상 객체에게 위치를 이동
	/// </summary>
	//------------------------------------------------------------------------
	public void SetMoveTarget(Transform tm)
	{
		m_tmTarget = tm;

		canSearch = true;
		canMove   = true;
		target = m_tmTarget;
		SearchPath();
	}


	//------------------------------------------------------------------------
	/// <summary>
	/// 목표 지점으로 이동
	/// </summary>
	//------------------------------------------------------------------------
	public void SetMove(Vector3 pos)
	{
		// Moves the private target object to the point and searches a path to it. This fails if
		// Init has not created m_goTarget.
		m_tmTarget = m_goTarget.transform;
		m_tmTarget.position = pos;

		canSearch = true;
		canMove   = true;
		target = m_tmTarget;
		SearchPath();
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// 이동을 중지
	/// </summary>
	//------------------------------------------------------------------------
	public void Stop()
	{
		canSearch = false;
		canMove = false;
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// 경로찾기시스템을 제외한 이동의 경우 
	/// </summary>
	//------------------------------------------------------------------------
	public void SetMove(Vector3 dir, float speed)
	{
		// Direct movement that bypasses pathfinding: it stops path searches but leaves canMove as
		// it is. Example: a unit direction, speed 4 and 0.02 s move 0.08 horizontally and drop
		// 0.4.
		canSearch = false;
		dir = dir * speed * KTime.deltaTime;
		dir.y -= m_gravity * KTime.deltaTime;
		controller.Move(dir);
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	지정된 구역 근처에 진입했는지 여부
	/// </summary>
	//------------------------------------------------------------------------
	public bool IsReachedByDistance(float dist)
	{
		if( null == m_tmTarget)
		{
			return false;
		}

		// Inclusive 3D distance test measured from this transform, including height; without a
		// target it always returns false.
		if(dist >= Vector3.Distance( m_tmTarget.position, this.transform.position) )
		{
			return true;
		}

		return false;
	}
	

}
