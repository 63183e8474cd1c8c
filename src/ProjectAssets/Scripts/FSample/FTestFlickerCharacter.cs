/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class FTestFlickerCharacter : MonoBehaviour
{
	void Start()
	{
		
	}
	
	void Update()
	{
        
    }
}
