/*
 * Static helpers for colors, hierarchy search and attachment, overlap tests, percentages and day
 * numbers; the search helpers recurse over child or parent transforms.
 */
using UnityEngine;
using System;

public class KUtil : MonoBehaviour 
{
	// color 변경 script
	public static Color ConvertColor( float r, float g, float b )
	{
		// Maps 0–255 channels to Unity's 0–1 range: 255, 128, 0 becomes about 1, 0.502, 0.
		r /= 255;	g /= 255;	b /= 255;
		
		return new Color( r, g, b );
	}
	
	// 노드를 붙힌다
	public static void AttachNode( GameObject parent, GameObject child )
	{
		// Setting parent keeps the child's world position; the identity version below resets its
		// local position, rotation and scale instead.
		child.transform.parent = parent.transform;
	}
	public static void AttachNodeIdentity( GameObject parent, GameObject child )
	{
		child.transform.parent = parent.transform;
		
		child.transform.localPosition	= Vector3.zero;
		child.transform.localRotation	= Quaternion.identity;
		child.transform.localScale		= Vector3.one;
	}

	// 하위 gameObject name으로 찾기
	public static GameObject FindGameObjectByName( GameObject current, string name )
	{
		// Depth-first, testing current before its children, so the first match in that order wins;
		// null if none matches.
		if( current.name == name )
			return current;

		Transform tm = current.transform;
		int size = tm.childCount;
		for (int i = 0; i < size; i++)
		{
			GameObject child = FindGameObjectByName(tm.GetChild(i).gameObject, name);
			if (child != null)
				return child;
		}

		return null;
	}

	// 부모 gameObject name으로 찾기
	public static GameObject FindParentGameObjectByName( GameObject current, string name )
	{
		if( current.name == name )
			return current;
		
		Transform tm = current.transform;
		
		if( null != tm.parent )
		{
			GameObject child = FindParentGameObjectByName( tm.parent.gameObject, name );
			if( child != null )
				return child;
		}
		
		return null;
	}
	
	// 오브젝트 찾기
	public static T FindComponentByName<T>( GameObject GObj, string name ) where T : Component
	{
		GameObject obj = FindGameObjectByName( GObj, name );
		// The object must exist, because a null result from the search is not checked.
		T component = obj.GetComponent<T>();
		
		return component;
	}

	// 충돌
	public static bool IsCollisionBoxToBox( Rect rect1, Rect rect2 ) 
	{ 
		// Strict comparisons mean rectangles that only share an edge do not count as colliding.
		if (rect1.x < rect2.x + rect2.width && 
		    rect1.x + rect1.width > rect2.x && 
		    rect1.y < rect2.y + rect2.height && 
		    rect1.height + rect1.y > rect2.y) 
		{ 	
			return true;
		} 

		return false;
	} 
	// 충돌
	public static bool IsCollisionSphere( Vector3 pos1, Vector3 pos2, float radius1, float radius2 )
	{	
		// Squared lengths are compared to avoid a square root; spheres that just touch count as
		// colliding.
		float totalRadius = radius1 + radius2;
		
		// 거리계산
		if( (pos1 - pos2).sqrMagnitude <= totalRadius * totalRadius )
			return true;
		
		return false;
	}
	
	// 충돌
	public static bool IsInsideDistance( Vector3 pos1, Vector3 pos2, float distance )
	{
		// 거리계산
		if( (pos1 - pos2).sqrMagnitude <= distance * distance )
			return true;
		
		return false;
	}

	// 스프라이트 레이어 설정
	public static void SetLayer( GameObject go, int layer, bool child )
	{
		// A layer of -1 leaves each object's layer unchanged, but the method still recurses when
		// child is true.
		if( layer != -1 ) {
			go.layer = layer;
		}

		if( child ) {
			int size = go.transform.childCount;
			for( int i=0; i<size; ++i ) {
				SetLayer( go.transform.GetChild(i).gameObject, layer, child );
			}
		}
	}

	// 회전각구하기
	public static Quaternion GetRotationY( Vector3 pos1, Vector3 pos2 )
	{
		pos1.y = 0;
		pos2.y = 0;
		
		// Height is zeroed first, so the rotation turns only about Y and faces from pos2 toward
		// pos1.
		Vector3 tmp = pos1 - pos2;
		tmp.Normalize();		
		return Quaternion.LookRotation( tmp );
	}

	//100% 단위
	public static int GetValueToPercent( float value )
	{
		// Truncates toward zero: 0.456 gives 45.
		int percent = (int)( value * 100 );
		return percent;
	}

	public static int GetIncreasePercent( float value )
	{
		float calcPer = value - 1;
		// Rounds up the part above 1: 1.25 gives 25.
		int percent = Mathf.CeilToInt( calcPer * 100 );
		return percent;
	}

	public static int GetPercentValue( float origin, float percent )
	{
		int value = Mathf.CeilToInt( origin * percent * 0.01f );
		return value;
	}

	public static int GetPercentValueFloor( float origin, float percent )
	{
		float calcPer = 1 + percent * 0.01f;
		int value = Mathf.FloorToInt( origin * calcPer );
		return value;
	}

	public static int DateTimeToInt( DateTime theDate )
	{
		// Time of day is dropped; the base date gives 2, and each later day adds one.
		TimeSpan diff = theDate.Date - new DateTime(1900, 1, 1);
		return (int)diff.TotalDays + 2;
	}

	public static bool IsZero( Vector3 vec )
	{
		// Exact equality, so tiny nonzero components do not count as zero.
		if( vec.x == 0.0f && vec.y == 0.0f && vec.z == 0.0f )
			return true;

		return false;
	}
}
