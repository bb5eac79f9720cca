// Stand-in for the Unity engine: objects, components, the transform hierarchy and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj, float t = 0) => Engine.destroy(obj, t);
        public static GameObject Instantiate(GameObject original) => Engine.clone(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.clone(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        static bool alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => alive(a) ? ReferenceEquals(a, b) : !alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene = true;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";

        public Transform transform { get; }
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// A tag that no object carries gives null in this stub, unlike Unity, which throws for a
        /// tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledField = true;

        public bool enabled { get => enabledField; set => enabledField = value; }
        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;

        internal bool step()
        {
            if (!routine.MoveNext())
                return false;
            // Any yielded value other than WaitForSeconds resumes after zero seconds here,
            // including a nested Coroutine, while Unity waits for that nested coroutine to finish.
            resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform is null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (!(parentTransform is null))
                point = parentTransform.InverseTransformPoint(point);
            point = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (newParent?.gameObject.inScene == false)
                Engine.detach(gameObject);
            if (!worldPositionStays || newParent is null)
                return;
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = newParent.lossyScale;
            localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
        }

        /// <summary>
        /// Only a direct child whose name matches exactly is found, unlike Unity, which also
        /// accepts a slash-separated path down the hierarchy.
        /// </summary>
        public Transform Find(string childName) => children.Find(c => c.name == childName);
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A root transform always reports 0 in this stub, while Unity gives its order among the
        /// scene's root objects; SetAsLastSibling likewise leaves roots unchanged.
        /// </summary>
        public int GetSiblingIndex() => parentTransform is null ? 0 : parentTransform.children.IndexOf(this);

        public void SetAsLastSibling()
        {
            if (parentTransform is null)
                return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is dropped, so adding a component never adds the one it requires,
        /// unlike Unity, which adds it along with the component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SerializeField : Attribute { }
}
