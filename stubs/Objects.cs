// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, done plainly
// with no rendering. Only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag { get; set; } = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            // Any type other than RectTransform is appended, so a second Transform becomes an
            // extra component here, whereas Unity refuses it and returns null.
            if (c is RectTransform rt && components.Count > 0)
            {
                // A RectTransform takes the place of the plain Transform, with its parent and children.
                var old = transform;
                rt.localPosition = old.localPosition;
                rt.localRotation = old.localRotation;
                rt.parentT = old.parentT;
                if (rt.parentT != null) rt.parentT.children[rt.parentT.children.IndexOf(old)] = rt;
                rt.children = old.children;
                foreach (var child in rt.children) child.parentT = rt;
                components[0] = rt;
            }
            else components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// The walk includes inactive objects, whereas Unity's GetComponentInParent without
        /// includeInactive skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentT)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// The name must match whole, unlike Unity, which reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls nothing, whereas Unity runs OnEnable or OnDisable when
        /// enabled changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        internal void Attach(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get => parentT;
            set { var p = position; var r = rotation; Attach(value); position = p; rotation = r; }
        }

        public Vector3 position
        {
            // No scale is kept, so the world position is the parent's position plus the
            // parent-rotated local position; Unity's also multiplies by the parents' scale.
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children with exactly this name match; Unity's Find also follows '/' paths.
        /// </summary>
        public Transform FindChild(string n) => children.FirstOrDefault(c => c.name == n);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var forward = worldPosition - position;
            if (forward.magnitude > 1e-5f) rotation = Quaternion.LookRotation(forward, worldUp);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        Vector2 parentSize => parentT is RectTransform p ? new Vector2(p.rect.width, p.rect.height) : new Vector2(0, 0);

        /// <summary>The size is the parent's between the anchors plus sizeDelta; the pivot is the centre.</summary>
        public Rect rect
        {
            get
            {
                var s = parentSize;
                float w = (anchorMax.x - anchorMin.x) * s.x + sizeDelta.x, h = (anchorMax.y - anchorMin.y) * s.y + sizeDelta.y;
                return new Rect(-w / 2, -h / 2, w, h);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var s = parentSize;
            if (axis == Axis.Horizontal) sizeDelta.x = size - (anchorMax.x - anchorMin.x) * s.x;
            else sizeDelta.y = size - (anchorMax.y - anchorMin.y) * s.y;
        }
    }
}
