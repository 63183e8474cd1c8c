/*
 * Stateless Unity helpers for color conversion, child lookup and reparenting, flat XZ distance and
 * direction, blending, ray hit tests on triangles and quads, sphere overlap and heading angles.
 * AttachNode relies on GetTransformByName, IntersectRectangle on IntersectTriangle, and ContAngle
 * on AngleDir.
 */
using UnityEngine;

public class FUtil : MonoBehaviour
{
    public static Color ConvertColor(float r, float g, float b)
    {
        // Maps 0–255 channels to 0–1, so (255, 128, 0) becomes about (1, 0.502, 0); the
        // three-argument Color constructor leaves alpha at 1.
        r /= 255.0f;
        g /= 255.0f;
        b /= 255.0f;

        return new Color(r, g, b);
    }

    public static Transform GetTransformByName(Transform current, string name)
    {
        // Pre-order depth-first search: this node is tested before its children, the first match
        // in child order wins, and null means no node in the subtree has the name.
        if (current.name == name)
        {
            return current;
        }

        for (int i = 0; i < current.childCount; ++i)
        {
            Transform child = GetTransformByName(current.GetChild(i), name);
            if (child != null)
            {
                return child;
            }
        }

        return null;
    }

	public static void AttachNode(string nodeName, GameObject parent, GameObject child)
	{		
		var node = GetTransformByName(parent.transform, nodeName);
		// Setting parent keeps the world pose, so the next two lines snap the child onto the
		// node's origin and axes; an unmatched name gives a null node, which moves the child to
		// the scene root.
		child.transform.parent = node;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
	}

    public static void AttachNode(GameObject parent, GameObject child)
    {
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
    }

    public static float GetDistance(Vector3 pos1, Vector3 pos2)
    {
        // Height is dropped, so (0,0,0) and (3,10,4) are 5 apart.
        pos1.y = 0.0f;
        pos2.y = 0.0f;

        return Vector3.Distance(pos1, pos2);
    }

	public static float Linear(float v0, float v1, float t)
	{
		// Unclamped: t = 0.25 between 10 and 20 gives 12.5, and t outside 0..1 extrapolates.
		return v0 * (1f - t) + v1 * t;
	}

    public static bool IntersectTriangle(Vector3 orig, Vector3 dir, Vector3 v0, Vector3 v1, Vector3 v2)
    {
        Vector3 a0 = v1 - v0;
        Vector3 a1 = v2 - v0;
        Vector3 normal = Vector3.Cross(a0, a1);
        normal.Normalize();

        float D = Vector3.Dot(v0, normal);
        float t = -(Vector3.Dot(orig, normal) - D) / Vector3.Dot(normal, dir);

        Vector3 pos = orig + t * dir;

        Vector3 e0 = v1 - v0;
        Vector3 e1 = v2 - v1;
        Vector3 e2 = v2 - v0;

        Vector3 c0 = Vector3.Cross(normal, e0);
        Vector3 c1 = Vector3.Cross(normal, e1);
        Vector3 c2 = Vector3.Cross(normal, e2);

        Vector3 v = pos - v0;
        // Each edge test checks that pos lies on the same side of the edge as the opposite vertex;
        // a negative product rejects, while a point exactly on an edge gives zero and passes.
        float res = Vector3.Dot(c0, e2) * Vector3.Dot(c0, v);
        if (res < 0)
        {
            return false;
        }


        v = pos - v1;
        res = Vector3.Dot(c1, -e0) * Vector3.Dot(c1, v);
        if (res < 0)
        {
            return false;
        }


        v = pos - v0;
        res = Vector3.Dot(c2, e0) * Vector3.Dot(c2, v);
        if (res < 0)
        {
            return false;
        }

        return true;
    }

    public static bool IntersectRectangle(Vector3 orig, Vector3 dir, Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        // The quad is split along the v1–v2 diagonal, so v0 and v3 must be opposite corners; the
        // second triangle is tested only if the first misses.
        if (IntersectTriangle(orig, dir, v0, v1, v2) ||
            IntersectTriangle(orig, dir, v2, v1, v3))
        {
            return true;
        }

        return false;
    }

    public static bool IsCollisionSphere(Vector3 pos1, Vector3 pos2, float radius)
    {
        float dist = Vector3.Distance(pos1, pos2);
        if (dist <= radius)
        {
            return true;
        }

        return false;
    }

    public static float ContAngle(Vector3 fwd, Vector3 targetDir)
    {
        float dot = Vector3.Angle(fwd, targetDir);
        // Vector3.Angle only spans 0–180, so a target where AngleDir gives -1 becomes 360 minus
        // the angle: fwd (0,0,1) and target (-1,0,0) turn 90 into 270.
        if (AngleDir(fwd, targetDir, Vector3.up) == -1)
        {
            dot = 360.0f - dot;

            // A near-zero angle that became almost 360 wraps back to about 0.
            if (dot > 359.9999f)
            {
                dot -= 360.0f;
            }

            return dot;
        }

        return dot;
    }

    public static int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        // In Unity's left-handed axes, with up = Vector3.up a target to the right of fwd gives 1,
        // to the left -1, and straight ahead or behind 0.
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0)
        {
            return 1;
        }
        else if (dir < 0.0)
        {
            return -1;
        }
        else {
            return 0;
        }
    }

    public static Vector3 GetDirection2D(Vector3 pos1, Vector3 pos2)
    {
        pos1.y = 0.0f;
        pos2.y = 0.0f;

        Vector3 dir = pos1 - pos2;
        return dir;
    }
}
