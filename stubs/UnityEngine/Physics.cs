// Stand-in for the Unity engine: physics data (rigidbodies, colliders, joints) and box raycasts.
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        // Tests enabled BoxColliders of active objects as axis-aligned world boxes (rotation ignored);
        // boxes containing the origin are skipped; the nearest hit wins.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 origin = ray.origin, dir = ray.direction.normalized;
            if (dir == Vector3.zero)
            {
                return false;
            }
            bool found = false;
            float best = Mathf.Infinity;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled)
                {
                    continue;
                }
                Vector3 scale = box.transform.lossyScale;
                Vector3 centre = box.transform.TransformPoint(box.center);
                Vector3 extents = Vector3.Scale(box.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) * 0.5f;
                if (HitBox(origin, dir, centre - extents, centre + extents, out float distance) && distance <= best)
                {
                    best = distance;
                    found = true;
                    hitInfo = new RaycastHit { point = origin + dir * distance, distance = distance, collider = box };
                }
            }
            return found;
        }

        private static bool HitBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float distance)
        {
            distance = 0f;
            int axis = -1;
            if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z)
            {
                return false;
            }
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    axis = i;
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return axis >= 0 && near >= 0f && near <= far;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        // Kinematic bodies ignore forces, as in Unity.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The velocity changes at once in this stub, whereas Unity accumulates the force and
            // applies it only during the next physics step, so in Unity reading velocity right
            // after AddForce still shows the old value.
            if (!isKinematic) velocity += Change(force, mode);
        }

        private Vector3 Change(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Impulse => f / mass,
            ForceMode.VelocityChange => f,
            ForceMode.Acceleration => f * Time.fixedDeltaTime,
            _ => f / mass * Time.fixedDeltaTime
        };
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 anchor { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }

    public struct SoftJointLimit
    {
        public float limit { get; set; }
    }

    public class CharacterJoint : Joint
    {
        public SoftJointLimit lowTwistLimit { get; set; } = new SoftJointLimit { limit = -20f };
        public SoftJointLimit highTwistLimit { get; set; } = new SoftJointLimit { limit = 70f };
        public SoftJointLimit swing1Limit { get; set; } = new SoftJointLimit { limit = 40f };
        public SoftJointLimit swing2Limit { get; set; } = new SoftJointLimit { limit = 40f };
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider { }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
    }

    public class TerrainCollider : Collider
    {
        public TerrainData terrainData { get; set; }
    }

    /// <summary>
    /// Carries no data in this stub, unlike Unity's ContactPoint, which exposes the point, the
    /// normal and the colliders involved.
    /// </summary>
    public struct ContactPoint { }

    // Built by the host when it reports a collision.
    public class Collision
    {
        public Vector3 relativeVelocity { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }
}
