// Stand-in for A* Pathfinding Project's AIPath/Seeker (A* Pathfinding plug-in): no path search; the agent heads straight at its target.
using UnityEngine;

public class Seeker : MonoBehaviour
{
}

[RequireComponent(typeof(Seeker))]
public class AIPath : MonoBehaviour
{
    public Transform target;
    public bool canSearch = true;
    public bool canMove = true;
    public float speed = 3f;
    public float turningSpeed = 5f;
    public float slowdownDistance = 0.6f;
    public float pickNextWaypointDist = 2f;
    public float endReachedDistance = 0.2f;

    protected Transform tr;
    protected CharacterController controller;
    protected Seeker seeker;
    protected Vector3 targetDirection;
    protected bool targetReached;

    protected virtual void Awake()
    {
        tr = transform;
        seeker = GetComponent<Seeker>();
        controller = GetComponent<CharacterController>();
    }

    public virtual void SearchPath()
    {
        targetReached = false;
    }

    public virtual Vector3 GetFeetPosition()
    {
        return tr.position;
    }

    public virtual void OnTargetReached()
    {
    }

    // Velocity straight at the target on the ground plane; zero once within endReachedDistance.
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
        if (dist <= endReachedDistance)
        {
            if (!targetReached)
            {
                targetReached = true;
                OnTargetReached();
            }
            return Vector3.zero;
        }

        float slowdown = slowdownDistance > 0f ? Mathf.Clamp01(dist / slowdownDistance) : 1f;
        return dir.normalized * speed * slowdown;
    }

    protected virtual void RotateTowards(Vector3 dir)
    {
        if (dir == Vector3.zero)
            return;
        Quaternion look = Quaternion.LookRotation(dir);
        Quaternion rot = Quaternion.Lerp(tr.rotation, look, Mathf.Clamp01(turningSpeed * Time.deltaTime));
        Vector3 euler = rot.eulerAngles;
        tr.rotation = Quaternion.Euler(0f, euler.y, 0f);
    }
}
