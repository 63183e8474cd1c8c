/*
 * Test script: when F1 is pressed, it sets this object's Rigidbody velocity to 7 units per second
 * along world +Z. The object needs a Rigidbody.
 */
using UnityEngine;

public class KTestMissile : MonoBehaviour {

    public KTestMissile()
    {

    }

	void Start ()
    {
	    
	}

    void Update()
    {
        if( Input.GetKeyDown(KeyCode.F1) )
        {
            Vector3 velocity = new Vector3(0.0f, 0.0f, 1.0f);
            velocity.Normalize();
            velocity *= 7.0f;

            Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
            rigidbody.velocity = velocity;
        }
    }
}
