/*
 * Caches its transform for callers to rotate, exposes a pivot to stretch, and destroys itself
 * after half a second.
 */
using System.Collections;
using UnityEngine;

public class KChainLightningLine : MonoBehaviour
{
	[HideInInspector]
	public Transform tm;
	[HideInInspector]
	public int index;
	
	public Transform	pivot;
	
	private void Awake()
	{
		tm = gameObject.GetComponent <Transform>();
	}

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		
		Destroy(gameObject);
	}
}
