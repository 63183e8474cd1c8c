/*
 * Moves the object down by SPRING_HEIGHT over 0.2 seconds with iTween spring easing.
 */
using UnityEngine;

public class KSpring : MonoBehaviour 
{
	public static float SPRING_HEIGHT = 2f;

	public void Spring() 
	{
		Vector3 curPos	= gameObject.transform.position;
		curPos.y		-= SPRING_HEIGHT;
		
		iTween.MoveTo( gameObject, iTween.Hash( "position", curPos, "time", 0.2f,
		              "easetype", iTween.EaseType.spring ) );
	}
}
