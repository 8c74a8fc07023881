// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and MonoBehaviour.
// Not Unity: only what the game's scripts and the host's part call. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// Only a GameObject can be destroyed here, because any other Object fails the cast, while
        /// Unity's Destroy also removes a single component or an asset.
        /// </summary>
        public static void Destroy(Object obj, float t) => Host.Destroy((GameObject)obj, t);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep, destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            // Awake and OnEnable are not called here, while Unity calls them as soon as the
            // component is added; Start comes from the next Host.Frame.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Host.Call(b, methodName, value);
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components = components.Select(c => c.Clone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform = copy.GetComponent<Transform>();
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.Attach(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        /// <summary>
        /// The copy is shallow, so fields that point at other objects keep pointing at the
        /// originals, while Unity's Instantiate points references inside the copied hierarchy at
        /// the copies.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, while Unity returns a Coroutine that can be yielded on or stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public void StartCoroutine(string methodName, object value = null) =>
            StartCoroutine((IEnumerator)Host.Call(this, methodName, value));

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 v = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) break;
            return t;
        }

        // Keeps the world position and rotation, as Unity's SetParent does by default.
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Attach(p);
            position = pos;
            rotation = rot;
        }

        internal void Attach(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void Translate(Vector3 translation) => position = position + rotation * translation;

        internal override Component Clone()
        {
            Transform copy = (Transform)base.Clone();
            copy.children = new List<Transform>();
            copy.parent = null;
            return copy;
        }
    }

    // Every object's transform is a RectTransform, as a UI object's is.
    public class RectTransform : Transform { }
}
