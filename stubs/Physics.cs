// Stand-in for the game engine's physics (UnityEngine): rigid bodies moved by gravity, forces and
// drag; sphere and axis-aligned box colliders; contacts found along the path a body moved in a step;
// ray, line and sphere queries. No collision response: nothing is pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public sealed class Rigidbody : Component
    {
        public float mass = 1, drag = 0, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 velocity, centerOfMass;
        internal Vector3 angularVelocity;

        // Forces and torques on a kinematic body do nothing.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode.VelocityChange ? force : force * Time.deltaTime / mass;
        }
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
        public void AddRelativeForce(float x, float y, float z) => AddRelativeForce(new Vector3(x, y, z));
        public void AddRelativeTorque(Vector3 torque)
        {
            if (isKinematic) return;
            float inertia = GetComponent<SphereCollider>() is SphereCollider s ? mass * s.radius * s.radius * 0.4f : mass;
            angularVelocity += transform.rotation * torque * Time.deltaTime / inertia;
        }
        public void AddExplosionForce(float power, Vector3 position, float radius, float upwardsModifier)
        {
            float distance = Vector3.Distance(transform.position, position);
            if (distance > radius) return;
            Vector3 push = (transform.position - (position - Vector3.up * upwardsModifier)).normalized;
            AddForce(push * power * (1 - distance / radius));
        }
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        bool Frozen(RigidbodyConstraints c) => (constraints & c) != 0;

        internal void Step(float dt)
        {
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Mathf.Max(0, 1 - drag * dt);
            angularVelocity *= Mathf.Max(0, 1 - angularDrag * dt);
            if (Frozen(RigidbodyConstraints.FreezePositionX)) velocity.x = 0;
            if (Frozen(RigidbodyConstraints.FreezePositionY)) velocity.y = 0;
            if (Frozen(RigidbodyConstraints.FreezePositionZ)) velocity.z = 0;
            if (Frozen(RigidbodyConstraints.FreezeRotationX)) angularVelocity.x = 0;
            if (Frozen(RigidbodyConstraints.FreezeRotationY)) angularVelocity.y = 0;
            if (Frozen(RigidbodyConstraints.FreezeRotationZ)) angularVelocity.z = 0;
            transform.position += velocity * dt;
            float spin = angularVelocity.magnitude;
            if (spin > 0) transform.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public abstract class Collider : Component
    {
        /// <summary>
        /// The centre is the transform's position. Unity would add a sphere or box collider's
        /// center offset, which these classes lack.
        /// </summary>
        internal Vector3 WorldCenter => transform.position;
        /// <summary>
        /// Sizes come from the collider fields alone: a sphere's radius and a box's size ignore the
        /// transform's scale, and a box never turns with its transform. In Unity, colliders scale
        /// with the object's lossy scale, and a box collider rotates with it.
        /// </summary>
        internal abstract Vector3 HalfSize { get; }
        internal float Radius => this is SphereCollider s ? s.radius : -1;

        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t is not null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }

        // Nearest point of this collider to p.
        internal Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = WorldCenter;
            if (Radius >= 0) return (p - c).sqrMagnitude <= Radius * Radius ? p : c + (p - c).normalized * Radius;
            Vector3 h = HalfSize;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize => new Vector3(radius, radius, radius);
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize => size * 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public sealed class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static readonly Dictionary<Collider, Vector3> lastCenters = new Dictionary<Collider, Vector3>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { lastCenters.Clear(); touching.Clear(); }

        static List<Collider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => !c.destroyed).ToList();

        internal static void Step(float dt)
        {
            foreach (var c in Colliders()) lastCenters.TryAdd(c, c.WorldCenter); // a new body moves from where it was made
            foreach (var rb in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
                if (!rb.destroyed && !rb.isKinematic) rb.Step(dt);

            var colliders = Colliders();
            var now = colliders.ToDictionary(c => c, c => c.WorldCenter);
            var began = new List<(Collider, Collider, Vector3)>();
            var ended = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.Body, rb = b.Body;
                    if (a.gameObject == b.gameObject || (ra is not null && ra == rb)) continue;
                    // Only pairs with no body on either side are skipped. A kinematic body against
                    // a static collider or another kinematic body still gets OnCollisionEnter and
                    // OnCollisionExit here, whereas Unity sends collision messages only when at
                    // least one side has a non-kinematic rigidbody.
                    if (ra is null && rb is null) continue;
                    if (ra is null || (ra.isKinematic && rb is not null && !rb.isKinematic)) { (a, b) = (b, a); (ra, rb) = (rb, ra); } // a moves
                    Vector3 aNow = now[a], bNow = now[b];
                    Vector3 aWas = lastCenters.TryGetValue(a, out var pa) ? pa : aNow;
                    Vector3 bWas = lastCenters.TryGetValue(b, out var pb) ? pb : bNow;
                    // a's path relative to b, with b where it is now
                    bool touches = Sweep(aWas - bWas + bNow, aNow, a, b, out Vector3 at);
                    var key = (colliders[i], colliders[j]);
                    if (touches && touching.Add(key)) began.Add((a, b, b.ClosestPoint(at)));
                    else if (!touches && touching.Remove(key)) ended.Add((a, b));
                }
            touching.RemoveWhere(k => !now.ContainsKey(k.Item1) || !now.ContainsKey(k.Item2));
            lastCenters.Clear();
            foreach (var kv in now) lastCenters[kv.Key] = kv.Value;

            foreach (var (a, b, point) in began)
            {
                Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = point } } });
                Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = point } } });
            }
            foreach (var (a, b) in ended)
            {
                Engine.Send(a.gameObject, "OnCollisionExit", new Collision { collider = b, contacts = new ContactPoint[0] });
                Engine.Send(b.gameObject, "OnCollisionExit", new Collision { collider = a, contacts = new ContactPoint[0] });
            }
        }

        // Does a, its centre moving from p0 to p1, touch b? at: where a's centre was when it did.
        static bool Sweep(Vector3 p0, Vector3 p1, Collider a, Collider b, out Vector3 at)
        {
            Vector3 c = b.WorldCenter, d = p1 - p0;
            at = p1;
            if (a.Radius >= 0 && b.Radius >= 0)
            {
                float len2 = d.sqrMagnitude;
                float t = len2 > 0 ? Mathf.Clamp01(Vector3.Dot(c - p0, d) / len2) : 0;
                at = p0 + d * t;
                return (at - c).magnitude <= a.Radius + b.Radius;
            }
            Vector3 h = a.HalfSize + b.HalfSize;
            if (!Slab(p0, d, c - h, c + h, out float enter, out float exit) || exit < 0 || enter > 1) return false;
            at = p0 + d * Mathf.Max(enter, 0);
            return true;
        }

        // Entry and exit of the line p + d t through an axis-aligned box.
        static bool Slab(Vector3 p, Vector3 d, Vector3 min, Vector3 max, out float enter, out float exit)
        {
            enter = float.NegativeInfinity; exit = float.PositiveInfinity;
            float[] ps = { p.x, p.y, p.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(ds[i]) < 1e-9f)
                {
                    if (ps[i] < mins[i] || ps[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - ps[i]) / ds[i], t2 = (maxs[i] - ps[i]) / ds[i];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter <= exit;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var col in Colliders())
            {
                Vector3 c = col.WorldCenter;
                float t;
                if (col.Radius >= 0)
                {
                    Vector3 oc = origin - c;
                    float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - col.Radius * col.Radius, disc = b * b - q;
                    if (q <= 0 || disc < 0) continue;
                    t = -b - Mathf.Sqrt(disc);
                }
                else
                {
                    Vector3 h = col.HalfSize;
                    if (!Slab(origin, d, c - h, c + h, out float enter, out float exit) || enter < 0) continue;
                    t = enter;
                }
                if (t < 0 || t > best) continue;
                best = t; found = true;
                hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = col };
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => (c.ClosestPoint(position) - position).magnitude <= radius).ToArray();
    }
}
