// Stand-in for A* Pathfinding Project's AIPath/Seeker (A* Pathfinding plug-in): no path search; the agent heads straight at its target.
using UnityEngine;

public class Seeker : MonoBehaviour
{
}

public class AIPath : MonoBehaviour
{
    const float EndReachedDistance = 0.2f;

    public Transform target;
    /// <summary>
    /// canSearch and pickNextWaypointDist go unread here; the real AIPath uses them to search again
    /// and to pick waypoints.
    /// </summary>
    public bool canSearch = true;
    public bool canMove = true;
    public float speed = 3f;
    public float turningSpeed = 5f;
    public float slowdownDistance = 0.6f;
    public float pickNextWaypointDist = 2f;

    protected Transform tr;
    protected CharacterController controller;
    protected Vector3 targetDirection;

    void Awake()
    {
        tr = transform;
        controller = GetComponent<CharacterController>();
    }

    // The path is the straight line to the target, so there is nothing to search.
    public void SearchPath()
    {
    }

    public virtual Vector3 GetFeetPosition()
    {
        return tr.position;
    }

    // Velocity straight at the target on the ground plane; zero once within EndReachedDistance.
    protected Vector3 CalculateVelocity(Vector3 currentPosition)
    {
        if (target == null)
        {
            targetDirection = Vector3.zero;
            return Vector3.zero;
        }

        Vector3 dir = target.position - currentPosition;
        dir.y = 0f;
        targetDirection = dir;
        float dist = dir.magnitude;
        if (dist <= EndReachedDistance)
            return Vector3.zero;

        float slowdown = slowdownDistance > 0f ? Mathf.Clamp01(dist / slowdownDistance) : 1f;
        return dir.normalized * speed * slowdown;
    }

    protected void RotateTowards(Vector3 dir)
    {
        if (dir == Vector3.zero)
            return;
        Quaternion look = Quaternion.LookRotation(dir);
        Quaternion rot = Quaternion.Lerp(tr.rotation, look, Mathf.Clamp01(turningSpeed * Time.deltaTime));
        Vector3 euler = rot.eulerAngles;
        tr.rotation = Quaternion.Euler(0f, euler.y, 0f);
    }
}
