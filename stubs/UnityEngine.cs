// Stand-in for the Unity engine: only the members the game's scripts call, doing the plain work their
// names say. Host.RunFrame is the one call with which a host program plays Unity's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool mDestroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unlike Unity, which copies any Object, this stub casts the original to GameObject, so
        /// passing a component throws; it also calls Awake on every component of the clone whether
        /// or not the clone is active.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = (GameObject)original;
            GameObject clone = Clone(source, null);
            clone.name = source.name + "(Clone)";
            clone.CallAwake();
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject clone = new GameObject(source.name);
            clone.SetActive(source.activeSelf);
            clone.layer = source.layer;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.parent = parent;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform)
                    continue;
                // MemberwiseClone copies fields shallowly, so a list or other reference field is
                // shared by clone and source, unlike Unity, which gives the clone its own copy of
                // serialized fields.
                Component copy = (Component)c.MemberwiseClone();
                copy.mGameObject = clone;
                clone.mComponents.Add(copy);
            }
            foreach (Transform child in source.transform.mChildren.ToArray())
                Clone(child.gameObject, clone.transform);
            return clone;
        }

        /// <summary>
        /// Destruction here takes effect at once, while Unity defers it until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.mComponents.Remove(c);
                c.mDestroyed = true;
                return;
            }
            go.transform.parent = null;
            foreach (Transform child in go.transform.mChildren.ToArray())
                Destroy(child.gameObject);
            foreach (Component c in go.mComponents)
                c.mDestroyed = true;
            go.mDestroyed = true;
            Host.mObjects.Remove(go);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(new Host.Coroutine { mOwner = this, mRoutine = routine });
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        readonly Transform mTransform;
        bool mActive = true;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            Host.mObjects.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return mActive; } }
        /// <summary>
        /// Only the flag changes here, unlike Unity, which calls OnEnable on the object's
        /// behaviours when it is activated.
        /// </summary>
        public void SetActive(bool value) { mActive = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.mGameObject = this;
            mComponents.Add(c);
            // Awake runs here even on an inactive object, and Start is never called, while Unity
            // runs both only for active objects.
            Host.Invoke(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in mComponents)
            {
                T t = c as T;
                if (t != null)
                    return t;
            }
            return null;
        }

        internal void CallAwake()
        {
            foreach (Component c in mComponents.ToArray())
                Host.Invoke(c, "Awake");
            foreach (Transform child in mTransform.mChildren.ToArray())
                child.gameObject.CallAwake();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> mChildren = new List<Transform>();
        Transform mParent;

        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition = Vector3.zero;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (ReferenceEquals(mParent, null) == false)
                    mParent.mChildren.Remove(this);
                mParent = value;
                if (ReferenceEquals(value, null) == false)
                    value.mChildren.Add(this);
            }
        }

        /// <summary>
        /// Only direct children match, by exact name, while Unity's lookup also takes a
        /// slash-separated path.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in mChildren)
            {
                if (child.name == name)
                    return child;
            }
            return null;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float orthographicSize = 1;
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> mLoaded = new Dictionary<string, GameObject>();

        /// <summary>
        /// A prefab asset is the text file Resources/&lt;path&gt;.prefab beside the program, one component
        /// type name a line. The asset stays out of the scene: only its clones are updated.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject asset;
            if (mLoaded.TryGetValue(path, out asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file))
                return null;
            asset = new GameObject(Path.GetFileName(path));
            Host.mObjects.Remove(asset);
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0)
                    continue;
                Type type = typeof(Object).Assembly.GetType(line.Trim(), true);
                Component c = (Component)Activator.CreateInstance(type);
                c.mGameObject = asset;
                asset.mComponents.Add(c);
            }
            mLoaded[path] = asset;
            return asset;
        }

        public static void UnloadUnusedAssets()
        {
            mLoaded.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Plays the engine's frame loop for a host program: the scene's objects, the coroutines and the clock.
    /// </summary>
    public static class Host
    {
        internal class Coroutine
        {
            public MonoBehaviour mOwner;
            public IEnumerator mRoutine;
            public float mResumeAt;
        }

        internal static readonly List<GameObject> mObjects = new List<GameObject>();
        static readonly List<Coroutine> mCoroutines = new List<Coroutine>();

        /// <summary>Advances the clock, calls Update on each MonoBehaviour of an active object, then steps the coroutines that are due.</summary>
        public static void RunFrame(float deltaTime = 0.02f)
        {
            Time.time += deltaTime;
            foreach (GameObject go in mObjects.ToArray())
            {
                // Only the object's own flag is checked, so an active child of an inactive parent
                // still gets Update, unlike Unity, which goes by the whole hierarchy.
                if (go.mDestroyed || !go.activeSelf)
                    continue;
                foreach (Component c in go.mComponents.ToArray())
                {
                    if (c is MonoBehaviour && !c.mDestroyed)
                        Invoke(c, "Update");
                }
            }
            foreach (Coroutine co in mCoroutines.ToArray())
            {
                if (co.mOwner == null)
                    mCoroutines.Remove(co);
                else if (Time.time >= co.mResumeAt)
                {
                    mCoroutines.Remove(co);
                    Step(co);
                }
            }
        }

        /// <summary>Destroys every object of the scene and drops its coroutines, so a new scene starts clean.</summary>
        public static void Clear()
        {
            foreach (GameObject go in mObjects.ToArray())
                Object.Destroy(go);
            mObjects.Clear();
            mCoroutines.Clear();
        }

        internal static void Step(Coroutine co)
        {
            if (!co.mRoutine.MoveNext())
                return;
            WaitForSeconds wait = co.mRoutine.Current as WaitForSeconds;
            co.mResumeAt = Time.time + (wait != null ? wait.mSeconds : 0);
            mCoroutines.Add(co);
        }

        internal static void Invoke(Component c, string message)
        {
            MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(c, null);
        }
    }
}
