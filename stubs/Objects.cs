// Stand-in for Unity's objects and components (UnityEngine): only the members that the game's scripts
// call and the few that the example needs to build scenes. What a player would see or hear is printed
// through Engine.Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        public string name;

        public static Object Instantiate(Object original)
        {
            // The cast to GameObject makes this stub throw InvalidCastException when given a
            // component, unlike Unity, which clones that component's whole object and returns the
            // matching component of the copy.
            GameObject clone = Engine.Clone((GameObject)original);
            Engine.Print("spawned " + clone.name);
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Print("spawned " + clone.name + " at " + position);
            return clone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self = true, prefab, destroyed;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool active
        {
            get { return self; }
            set { if (self != value) { self = value; Engine.Print((value ? "shown " : "hidden ") + name); } }
        }

        /// <summary>Live: not a prefab, not destroyed, and active along with every parent.</summary>
        public bool activeInHierarchy
        {
            get { return !prefab && !destroyed && self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }
        internal Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }
        public T GetComponent<T>() where T : Component { return (T)components.FirstOrDefault(c => c is T); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public static GameObject Find(string name) { return Engine.Live.FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live.FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live.Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Animation animation { get { return gameObject.animation; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public Camera camera { get { return gameObject.camera; } }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return up; }
            // Only the links change and the local position, rotation and scale are kept, so the
            // object's world pose jumps with the new parent, unlike Unity, where setting parent
            // keeps the world pose and rewrites the local values.
            set { if (up != null) up.children.Remove(this); up = value; if (value != null) value.children.Add(this); }
        }

        public Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }

        public Quaternion rotation
        {
            get { return up == null ? localRotation : up.rotation * localRotation; }
            set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
        }

        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition); }
            set
            {
                if (up == null) { localPosition = value; return; }
                Vector3 v = Quaternion.Inverse(up.rotation) * (value - up.position), s = up.lossyScale;
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) Rotate(eulers.x, eulers.y, eulers.z);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }

        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public void StartCoroutine_Auto(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1;
        internal Vector3 force;
        public void AddForce(Vector3 f) { force = force + f; }
    }

    /// <summary>A box of the given size, scaled with its object; bounds are its world box.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        public Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 h = Vector3.Scale(transform.lossyScale, size) / 2, e = Vector3.zero;
                foreach (Vector3 axis in new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) })
                {
                    Vector3 a = r * axis;
                    e = e + new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
                }
                return new Bounds(transform.position, e * 2);
            }
        }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        Material shown;
        public Material material
        {
            // Returns the very material last assigned, unlike Unity, where reading
            // renderer.material gives this renderer its own copy of a shared material.
            get { return shown; }
            set { shown = value; if (gameObject.activeInHierarchy) Engine.Print("material " + gameObject.name + ": " + value.name); }
        }
    }

    /// <summary>Clips are known by name; clip is the one that Play() plays.</summary>
    public class Animation : Component
    {
        public string clip, last;
        public void Play() { Play(clip); }
        public void Play(string animation) { Show(animation, ""); }
        public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Show(animation, " (cross-fade " + fadeLength + " s, " + queue + ")"); }
        public void PlayQueued(string animation, QueueMode queue) { Show(animation, " (queued, " + queue + ")"); }
        void Show(string animation, string how) { last = animation; Engine.Print("animation " + gameObject.name + ": " + animation + how); }
    }

    public class AudioSource : Component
    {
        public void Play() { Engine.Print("sound " + gameObject.name); }
    }

    public class Camera : Component
    {
        /// <summary>
        /// aspect stays at a fixed 1.5 in this stub, unlike Unity, which takes it from the screen
        /// or render target the camera draws to.
        /// </summary>
        public float fieldOfView = 60, aspect = 1.5f, nearClipPlane = 0.3f, farClipPlane = 1000;
        Matrix4x4? custom;

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (custom.HasValue) return custom.Value;
                var p = new Matrix4x4();
                float f = 1 / (float)Math.Tan(fieldOfView * Math.PI / 360), n = nearClipPlane, far = farClipPlane;
                p[0, 0] = f / aspect;
                p[1, 1] = f;
                p[2, 2] = (far + n) / (n - far);
                p[2, 3] = 2 * far * n / (n - far);
                p[3, 2] = -1;
                return p;
            }
            set { custom = value; }
        }

        /// <summary>World to camera space, which looks down -z.</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                var world = System.Numerics.Matrix4x4.CreateFromQuaternion(transform.rotation.Num) * System.Numerics.Matrix4x4.CreateTranslation(transform.position.Num);
                var view = new Matrix4x4();
                System.Numerics.Matrix4x4.Invert(world, out view.t);
                for (int j = 0; j < 4; j++) view[2, j] = -view[2, j];
                return view;
            }
        }
    }
}
