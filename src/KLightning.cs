/*
 * Draws a jagged bolt with a LineRenderer from this object to a target transform or a fixed
 * position. Segments are spaced evenly along the straight path, and each inner vertex is pushed
 * sideways at random. A root bolt also spawns one shorter non-root branch from vertex 2. Pressing
 * Space redraws the bolt.
 */
using UnityEngine;
using System.Collections;

public class KLightning : MonoBehaviour
{
	private LineRenderer		m_lineRenderer;
	private Transform			m_tm;
	private Vector3				m_direction;

	public Transform			m_tmTaget;
	public bool					m_root				=	true;
	public Vector3	 			m_targetPos 		=	Vector3.zero;
	public int 					m_numSegments 		=	12;
	public float 				m_range 			=	0.15f;
	public float 				m_startWidth 		=	0.5f;
	public float 				m_endWidth 			=	0.01f;

	void Awake()
	{
		m_tm = gameObject.transform;

		m_lineRenderer = gameObject.AddComponent<LineRenderer>();
		m_lineRenderer.material = Resources.Load("material/lighting_0001") as Material;
		m_lineRenderer.SetWidth(m_startWidth, m_endWidth);
	}

	private void Init(int numSegments, float startWidth, float endWidth) 
    {
		m_numSegments 	= numSegments;
		m_lineRenderer.SetWidth(startWidth, endWidth);
    }

	private void Clear()
	{
        NGUITools.DestroyChildren(m_tm);
	}

	private void CreateLighting() 
	{
		// Destroys the branches from the previous draw so that they do not pile up.
		Clear();

		// A set target transform overrides m_targetPos; without one, the stored position is used,
		// which child bolts rely on.
		if(null != m_tmTaget)
		{
			m_targetPos	=	m_tmTaget.position;
		}

		float distance 	= Vector3.Distance(m_targetPos, m_tm.position);
		float distanceBetweenSection = distance / m_numSegments;

		//--- Ray
		m_direction = m_targetPos - m_tm.position;
		m_direction.Normalize();
		Quaternion	rotation	=	Quaternion.LookRotation(m_direction);
		m_tm.rotation			=	rotation;

		//--- Lighting
		Vector3 vPrevPos = m_tm.position;
		m_lineRenderer.SetVertexCount(m_numSegments);
		// Only inner vertices get jitter, because the endpoints are set exactly after the loop;
		// with 12 segments and distance 11, vertex i lies 11/12 * i along the ray.
		for(int i = 1; i < m_numSegments - 1; ++i) 
		{
			Vector3 currPos = m_tm.position + m_direction * distanceBetweenSection * i;
			currPos += m_tm.right * Random.Range(-m_range, m_range);
			m_lineRenderer.SetPosition(i, currPos);

			if(m_root && i == 2)
			{
				Vector3 vSub = (currPos - vPrevPos).normalized;
				float fRatio = ((float)i / (float)m_numSegments);
				// The branch is 20% of the bolt's length, points along this object's right axis,
				// and starts at width lerp(0.2, 0.01, 2/12), about 0.168.
				CreateChildLighting(currPos, m_tm.right, distance * 0.2f, Mathf.Lerp(0.2f, 0.01f, fRatio));
			}

			vPrevPos = currPos;
		}

		m_lineRenderer.SetPosition(0, m_tm.position);
		m_lineRenderer.SetPosition(m_numSegments - 1, m_targetPos);
	}

	private void CreateChildLighting(Vector3 pos, Vector3 dir, float maxDistance, float startWidth)
	{
		GameObject nodeChild	=	new GameObject("child");
		nodeChild.transform.parent		=	m_tm;
		nodeChild.transform.rotation	=	Quaternion.LookRotation(dir);
		nodeChild.transform.position	=	pos;

		KLightning		childLighting	=	nodeChild.AddComponent<KLightning>();
		childLighting.m_root			=	false;

		int nRndNumSegments				=	Random.Range(3, 7);
		
		// Three vertices give the branch a start point, one jittered middle point and an end
		// point.
		childLighting.Init(3, startWidth, 0.01f);
		childLighting.m_range			=	0.3f;
		childLighting.m_targetPos		=	pos + dir * maxDistance;
		childLighting.CreateLighting();
	}

	void Update() 
	{
		if (Input.GetKeyDown (KeyCode.Space))
		{
			CreateLighting();
		}
	}

	private IEnumerator CoLightning() {
		while (true) {
			CreateLighting();
			yield return new WaitForSeconds(0.05f);
		}
	}
}
