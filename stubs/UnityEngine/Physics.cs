// Stand-in for the Unity engine: colliders as axis-aligned boxes, raycasts and the character controller.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The box ignores the object's rotation, unlike a Unity BoxCollider, which turns with its
        /// transform.
        /// </summary>
        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
        internal bool live => enabled && gameObject.activeSelf;

        internal bool Overlaps(Collider other) =>
            min.x <= other.max.x && other.min.x <= max.x &&
            min.y <= other.max.y && other.min.y <= max.y &&
            min.z <= other.max.z && other.min.z <= max.z;
    }

    public class BoxCollider : Collider { }

    public class ControllerColliderHit
    {
        public Collider collider;
    }

    public class CharacterController : Collider
    {
        /// <summary>Moves the object, then tells it of each collider of other objects that its box now overlaps.</summary>
        public void Move(Vector3 motion)
        {
            // The move is never blocked, unlike Unity, where a CharacterController stops at
            // colliders and slides along them; here it passes straight through and then reports
            // each overlap at its end point.
            transform.position += motion;
            foreach (var component in Engine.components.ToArray())
                if (component is Collider other && other.gameObject != gameObject && other.live && Overlaps(other))
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other });
        }
    }

    public class WheelCollider : Component
    {
        public float steerAngle, motorTorque, brakeTorque, rpm;
    }

    public struct WheelHit { }

    public class Collision { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 centerOfMass;
        public RigidbodyInterpolation interpolation;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        /// <summary>The nearest live collider whose box the ray enters within the distance; a box holding the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            var ray = new Ray(origin, direction);
            hit = new RaycastHit { distance = maxDistance };
            foreach (var component in Engine.components)
                if (component is Collider box && box.live && Enters(ray, box, out float distance) && distance <= hit.distance)
                    hit = new RaycastHit { collider = box, distance = distance };
            return hit.collider != null;
        }

        static bool Enters(Ray ray, Collider box, out float entry)
        {
            entry = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            return Slab(ray.origin.x, ray.direction.x, box.min.x, box.max.x, ref entry, ref exit)
                && Slab(ray.origin.y, ray.direction.y, box.min.y, box.max.y, ref entry, ref exit)
                && Slab(ray.origin.z, ray.direction.z, box.min.z, box.max.z, ref entry, ref exit)
                && entry > 0 && entry <= exit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float entry, ref float exit)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            entry = Math.Max(entry, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return true;
        }
    }
}
