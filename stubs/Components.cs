// Stand-in for UnityEngine's built-in components: Camera, the plain physics (box Collider, Rigidbody,
// ConstantForce, Physics.Raycast and contacts; no rigid-body dynamics, no gravity), Light,
// AudioSource, Animator, Renderer and Material. See shared/DESIGN.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                {
                    Camera c = o.tag == "MainCamera" && o.activeInHierarchy ? o.GetComponent<Camera>() : null;
                    if (c != null && c.enabled)
                        return c;
                }
                return null;
            }
        }

        static float Aspect { get { return (float)Screen.width / Screen.height; } }

        float TanHalfFov { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            Transform t = transform;
            if (orthographic)
                return new Ray(t.position + t.right * (nx * orthographicSize * Aspect) + t.up * (ny * orthographicSize), t.forward);
            return new Ray(t.position, t.forward + t.right * (nx * TanHalfFov * Aspect) + t.up * (ny * TanHalfFov));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float sx = orthographic ? l.x / (orthographicSize * Aspect) : l.x / (l.z * TanHalfFov * Aspect);
            float sy = orthographic ? l.y / orthographicSize : l.y / (l.z * TanHalfFov);
            return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, l.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>An axis-aligned box: size and centre offset; rotation is ignored.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        public bool isTrigger;

        internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }

        /// <summary>Its own or an ancestor's body.</summary>
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody b = t.GetComponent<Rigidbody>();
                    if (b != null)
                        return b;
                }
                return null;
            }
        }
    }

    public class Rigidbody : Component
    {
        bool kinematic;
        public float mass = 1f;
        public Vector3 velocity;

        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                    velocity = Vector3.zero;
            }
        }

        /// <summary>
        /// Here the velocity changes at once, by force divided by mass times Time.deltaTime. Unity
        /// applies a ForceMode.Force push at the next physics step, using the fixed time step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            if (!kinematic)
                velocity += force / mass * Time.deltaTime;
        }
    }

    /// <summary>A force added every frame.</summary>
    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject o in Engine.objects)
            {
                Collider c = o.activeInHierarchy ? o.GetComponent<Collider>() : null;
                if (c != null && c.enabled)
                    list.Add(c);
            }
            return list;
        }

        /// <summary>The nearest enabled collider of an active object.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                // Here a ray that starts inside a box hits it at distance 0, whereas Unity's
                // Physics.Raycast does not report colliders that contain the ray's origin.
                float near = 0f, far = best;
                Vector3 min = c.Min, max = c.Max;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i])
                            near = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * near };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Moving(Rigidbody b) { return b != null && !b.isKinematic; }

        /// <summary>Moves the bodies, then sends the contacts that began this step.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            HashSet<Rigidbody> bodies = new HashSet<Rigidbody>();
            foreach (Collider c in all)
                if (Moving(c.Body))
                    bodies.Add(c.Body);
            // No gravity acts here: only ConstantForce and existing velocity move a body. Unity
            // also adds Physics.gravity to non-kinematic bodies that use gravity.
            foreach (Rigidbody b in bodies)
            {
                ConstantForce f = b.GetComponent<ConstantForce>();
                if (f != null && f.enabled)
                    b.AddForce(f.force);
                b.transform.position += b.velocity * Time.deltaTime;
            }

            List<(Collider, Collider)> began = new List<(Collider, Collider)>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ba = a.Body, bb = b.Body;
                    if ((!Moving(ba) && !Moving(bb)) || (ba != null && ReferenceEquals(ba, bb)))
                        continue;
                    Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
                    if (amin.x >= bmax.x || bmin.x >= amax.x || amin.y >= bmax.y || bmin.y >= amax.y || amin.z >= bmax.z || bmin.z >= amax.z)
                        continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                        began.Add((a, b));
                }
            contacts.Clear();
            contacts.UnionWith(now);

            foreach ((Collider a, Collider b) in began)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                    Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                    continue;
                }
                // The slower of two moving bodies takes the faster one's velocity.
                Rigidbody ba = a.Body, bb = b.Body;
                if (Moving(ba) && Moving(bb))
                {
                    if (ba.velocity.magnitude < bb.velocity.magnitude)
                        ba.velocity = bb.velocity;
                    else
                        bb.velocity = ba.velocity;
                }
                Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            }
        }
    }

    public class Light : Behaviour
    {
        float value = 1f;

        public float intensity
        {
            get { return value; }
            set
            {
                // Here a changed intensity prints a line outside building, whereas Unity's Light
                // only stores the value.
                if (value != this.value && !Engine.building)
                    Engine.Print("light: " + name + " " + value);
                this.value = value;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Play only prints the object's name here, whereas Unity's AudioSource plays its clip.
        /// </summary>
        public void Play() { Engine.Print("sound: " + name); }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// SetTrigger only prints here, whereas Unity's Animator sets the trigger parameter of its
        /// state machine.
        /// </summary>
        public void SetTrigger(string name) { Engine.Print("animation: " + this.name + " " + name); }
    }

    public class Material
    {
        public string name;
        public Color color = Color.white;

        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        bool instanced;

        /// <summary>Per-object copies named "NAME (Instance)" on first use, as Unity makes them.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    instanced = true;
                    shared = Array.ConvertAll(shared, m => new Material(m.name + " (Instance)") { color = m.color });
                }
                return shared;
            }
            set { shared = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
