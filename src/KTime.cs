/*
 * Exposes Unity's frame delta time through one static property, which KParticle reads.
 */
using UnityEngine;

public class KTime : MonoBehaviour 
{
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
