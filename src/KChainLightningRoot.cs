/*
 * Draws a chain of lightning from this object through every unit held by the actor manager. Action
 * plays a sound and spawns one tail at each unit's position. It then places a line from this
 * object to the first tail, and from each tail to the next in list order. Each line is rotated in
 * the XY plane toward its end, and its pivot is offset and scaled in proportion to the distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KChainLightningRoot : MonoBehaviour 
{
	private const float			duration			=	15;
	private const float			delay				=	0.12f;
	private const float			positionOffset		=	0.48f;
	private const float			scaleOffset			=	0.4f;
	
	private Transform			tm;
	public AudioClip			sndLightning;
	
	public KChainLightningTail	tailPrefab;
	public KChainLightningLine	linePrefab;
	
	private void Awake()
	{
		tm = gameObject.GetComponent <Transform>();
	}
	
	/// <summary>
	/// Gives the angle in degrees of the XY direction from vStart to vEnd, measured from the x
	/// axis, with z ignored; from (0,0) to (0,2) it gives 90.
	/// </summary>
	public float GetAngle( Vector3 vStart, Vector3 vEnd )
	{
		Vector3 v = vEnd - vStart;
		return Mathf.Atan2( v.y, v.x ) * Mathf.Rad2Deg;
	}
	
	public void ConnectTailToTail( KChainLightningTail t1, KChainLightningTail t2 )
	{
		float dist = Vector2.Distance( t1.tm.position, t2.tm.position );
		float angle = GetAngle( t1.tm.position, t2.tm.position );
		
		KChainLightningLine line = Instantiate( linePrefab, t1.tm.position, Quaternion.identity ) as KChainLightningLine;
		
		line.tm.eulerAngles = new Vector3( 0, 0, angle );
		// The pivot sits at 0.48 of the distance along the rotated line and scales by 0.4 per
		// unit; with dist 5 it lands at x 2.4 with scale 2.
		line.pivot.transform.localPosition = new Vector3( positionOffset * dist, 0, 0 );
		line.pivot.transform.localScale = new Vector3( scaleOffset * dist, scaleOffset * dist, 1 );
	}
	
	public void Action()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx(sndLightning);
		
		List<KUnit>	unitList	=	new List<KUnit>();
		
		for(int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; i++)
		{
			KUnit unit					=	KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];
			unitList.Add(unit);
		}
		
		// With no units nothing is spawned, which keeps tails[0] below from being read on an empty
		// array.
		if(unitList.Count > 0)
		{
			int count = unitList.Count;
			
			KChainLightningTail[] tails = new KChainLightningTail[count];
			
			for(int i = 0; i < tails.Length; i++)
			{
				KChainLightningTail tail = (Instantiate(tailPrefab, unitList[i].TM.position, Quaternion.identity) as KChainLightningTail);
				tail.index = i + 1;
				tails[i] = tail;
			}
			
			float dist		=	Vector2.Distance(tm.position, tails[0].tm.position);
			float angle		=	GetAngle(tm.position, tails[0].tm.position);
			
			KChainLightningLine line = (Instantiate(linePrefab, tm.position, Quaternion.identity) as KChainLightningLine);
			
			line.tm.eulerAngles		=	new Vector3(0, 0, angle);
			
			line.pivot.transform.localPosition 	=	new Vector3(positionOffset * dist, 0, 0);
			line.pivot.transform.localScale 	=	new Vector3(scaleOffset * dist, scaleOffset * dist, 1);
			
			for(int i = 0; i < tails.Length - 1; i++)
			{
				ConnectTailToTail(tails[i], tails[i + 1]);
			}
		}
	}
	
	public IEnumerator ActionWithDelay()
	{		
		yield return null;
	}
}
