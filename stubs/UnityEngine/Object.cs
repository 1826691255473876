// A stand-in for the Unity engine (see the README): objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object counts as null.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        // Gone at the end of the frame in which t has passed; a later call never puts off an earlier one.
        public static void Destroy(Object obj, float t = 0)
        {
            float due = Time.time + t;
            Engine.destroys[obj] = Engine.destroys.TryGetValue(obj, out float earlier) ? Math.Min(earlier, due) : due;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        // Fields of the copies that point at the original's own objects point at the copy's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = original.Copy(copies);
            foreach (var component in copies.Values.OfType<Component>())
            {
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var own))
                    {
                        field.SetValue(component, own);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            foreach (var behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                Engine.Send(behaviour, "Awake");
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (Engine.objects.Contains(this))
            {
                Engine.Send(component, "Awake");
            }
            return component;
        }

        /// <summary>
        /// Any tag string is matched here, so an undefined tag just finds nothing. Unity throws for
        /// a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (var component in components)
            {
                copies[component] = component.Clone();
                copy.components.Add((Component)copies[component]);
            }
            foreach (var child in transform.children)
            {
                var childCopy = child.gameObject.Copy(copies).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        /// <summary>
        /// MemberwiseClone copies every field, private and unserialized ones included, and the copy
        /// shares its lists and arrays with the original. Unity's Instantiate copies only
        /// serialized fields and gives the copy its own collections.
        /// </summary>
        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    // Keeps its offset and turn from its parent; a turn is about z or y, one at a time.
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal Vector3 localPosition, localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var at = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = at;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.eulerAngles);
            set => localPosition = parent == null ? value : Turn(value - parent.position, parent.eulerAngles * -1);
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Vector3 right => Turn(new Vector3(1, 0, 0), eulerAngles);

        public void Translate(Vector3 translation)
        {
            position += Turn(translation, eulerAngles);
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        static Vector3 Turn(Vector3 v, Vector3 euler)
        {
            float z = euler.z / Mathf.Rad2Deg, y = euler.y / Mathf.Rad2Deg;
            float x = v.x * MathF.Cos(z) - v.y * MathF.Sin(z);
            return new Vector3(x * MathF.Cos(y) + v.z * MathF.Sin(y), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z * MathF.Cos(y) - x * MathF.Sin(y));
        }
    }
}
