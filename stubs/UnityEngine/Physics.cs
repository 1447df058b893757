// Stand-in for the Unity engine (UnityEngine): colliders taken as spheres around their centres, the trigger pass
// (OnTriggerEnter/Stay/Exit when either of an overlapping pair is a trigger), Physics.Raycast, LayerMask names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public bool isTrigger { get; set; }

        public Vector3 center { get; set; }

        internal virtual float Radius
        {
            get { return 0.5f; }
        }

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override float Radius
        {
            get { return radius; }
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>
        /// Height is ignored, so the capsule counts as a sphere of radius, whereas Unity's capsule
        /// extends along its height.
        /// </summary>
        internal override float Radius
        {
            get { return radius; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Radius
        {
            // A box counts as the sphere of half its largest side. For example, size (2, 1, 1)
            // gives radius 1, which sticks out past the thinner faces and misses the corners
            // (about 1.22 out), whereas Unity tests the box itself.
            get { return Mathf.Max(size.x, Mathf.Max(size.y, size.z)) / 2f; }
        }
    }

    public class Rigidbody : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public struct LayerMask
    {
        // The layer names the game uses, at fixed numbers.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Enemy", "PlayerCorpse", "EnemyCorpse", "Ground", "Obstacle" };

        public int value { get; set; }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = -5;
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static IEnumerable<Collider> Active()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.isEnabled);
        }

        internal static void TriggerPass()
        {
            Collider[] all = Active().ToArray();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // No Rigidbody is required here, whereas Unity sends trigger messages only
                    // when one of the pair also has a Rigidbody.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject)
                        continue;
                    if (Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.WorldRadius + b.WorldRadius)
                        now.Add(a.GetHashCode() < b.GetHashCode() ? Tuple.Create(a, b) : Tuple.Create(b, a));
                }
            }
            foreach (Tuple<Collider, Collider> pair in touching.ToArray())
            {
                if (now.Contains(pair))
                    continue;
                touching.Remove(pair);
                Notify(pair, "OnTriggerExit");
            }
            foreach (Tuple<Collider, Collider> pair in now)
                Notify(pair, touching.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay");
        }

        static void Notify(Tuple<Collider, Collider> pair, string message)
        {
            if (pair.Item1 && pair.Item2)
            {
                pair.Item1.gameObject.SendMessage(message, pair.Item2);
                if (pair.Item1 && pair.Item2)
                    pair.Item2.gameObject.SendMessage(message, pair.Item1);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Vector3 m = origin - c.WorldCenter;
                float r = c.WorldRadius;
                float b = Vector3.Dot(m, d);
                float disc = b * b - (Vector3.Dot(m, m) - r * r);
                if (disc < 0f)
                    continue;
                float t = -b - Mathf.Sqrt(disc);
                // An origin inside the sphere counts as a hit at distance 0 here, whereas Unity's
                // Raycast does not detect a collider the ray starts inside.
                if (t < 0f)
                    t = 0f;
                if (t > maxDistance || t >= best || -b + Mathf.Sqrt(disc) < 0f)
                    continue;
                best = t;
                hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }
    }
}
