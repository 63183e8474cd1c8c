/*
 * Marks one chain point, caches its transform for line placement, and destroys itself two seconds
 * after starting.
 */
using System.Collections;
using UnityEngine;

public class KChainLightningTail : MonoBehaviour
{
	[HideInInspector]
	public Transform tm;
	[HideInInspector]
	public int index;
	
	private void Awake()
	{
		tm = gameObject.GetComponent <Transform>();
	}
	
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
	}
}
