/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

public class KDestroyWall : MonoBehaviour
{
    public KDestroyWall()
    {

    }

    void Start()
    {

    }

    void Update()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
