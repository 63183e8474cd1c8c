// Stand-in for UnityEngine physics types (Unity engine): Collider, BoxCollider, CharacterController, Rigidbody,
// Physics.Raycast, RaycastHit, LayerMask. No simulation: raycasts hit nothing, a character controller moves its transform.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
    }

    [Flags]
    public enum CollisionFlags
    {
        Below = 4,
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float slopeLimit = 45f;

        // Always grounded: the ground stops the downward part (gravity) of a motion.
        public CollisionFlags Move(Vector3 motion)
        {
            if (motion.y < 0f) motion.y = 0f;
            transform.position += motion;
            return CollisionFlags.Below;
        }

        // speed in units per second; gravity keeps it on the ground, so the vertical part is dropped.
        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0f;
            transform.position += speed * Time.deltaTime;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
    }

    public struct LayerMask
    {
        // Unity's built-in layers the scripts use, then the project's own from layer 8.
        static readonly string[] s_names = { "Default", null, null, null, null, "UI", null, null, "UNIT", "IGNORE", "RTT", "BG", "UI_BG", "UI_EX", "WALL" };

        public static int NameToLayer(string layerName) => Array.IndexOf(s_names, layerName);
    }
}
