// A plain stand-in for Unity: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform, ScriptableObject and the serializer's attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other is null && !this;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go is not null)
                go.transform.Root.gameObject.kept = true;
        }

        /// <summary>Active objects of a type (GameObjects or components), in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject obj in Engine.objects)
                if (obj.activeInHierarchy)
                {
                    if (obj is T go)
                        found.Add(go);
                    foreach (Component component in obj.components)
                        if (component is T match)
                            found.Add(match);
                }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Instantiate(original, parent);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        internal bool kept;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; internal set; }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // This compares the whole name, so a path such as "Canvas/Points" matches nothing
            // here, while Unity's Find follows '/' through the hierarchy.
            foreach (GameObject obj in Engine.objects)
                if (obj.name == name && obj.activeInHierarchy)
                    return obj;
            return null;
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                return !destroyed && !asset && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
                return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        public bool CompareTag(string value)
        {
            // This is a plain string compare, so a tag that was never defined gives false here,
            // while Unity reports an error for it.
            return tag == value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found && !component.destroyed)
                    return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            if (component is Transform newTransform)
            {
                transform.ReplaceWith(newTransform);
                return component;
            }
            component.gameObject = this;
            components.Add(component);
            Engine.Serializer.Initialize(component);
            if (activeInHierarchy && !Engine.holding)
                component.Activated();
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void Activated()
        {
        }

        internal virtual void Deactivated()
        {
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (destroyed)
                    throw new InvalidOperationException(GetType().Name + " was destroyed but is still used");
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && !Engine.holding)
                    EnabledChanged(value);
            }
        }

        internal virtual void EnabledChanged(bool value)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine starts even when the GameObject is inactive, while Unity refuses to
            // start a coroutine on an inactive GameObject and logs an error.
            Coroutine coroutine = new Coroutine(this, routine);
            coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
                coroutine.done = true;
            coroutines.Clear();
        }

        internal override void Activated()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (enabled && !destroyed)
                Engine.Call(this, "OnEnable");
        }

        internal override void Deactivated()
        {
            StopAllCoroutines();
            if (awoken && enabled)
                Engine.Call(this, "OnDisable");
        }

        internal override void EnabledChanged(bool value)
        {
            if (awoken)
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            Engine.Serializer.Initialize(instance);
            return instance;
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        // Rotation as a quaternion.
        float qx, qy, qz, qw = 1;

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            // The world position is the parents' local offsets added up, without their rotation or
            // scale, unlike Unity; a child at local (1, 0, 0) under a parent turned 90° about y
            // still sits at parent + (1, 0, 0).
            get { return parentTransform is null ? local : parentTransform.position + local; }
            set { local = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } }

        internal Transform Root { get { return parentTransform is null ? this : parentTransform.Root; } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = world;
            Engine.ActivationChanged(gameObject, was);
        }

        /// <summary>
        /// This uses only this transform's own rotation, not its parents', unlike Unity's world
        /// forward.
        /// </summary>
        public Vector3 forward { get { return Rotated(new Vector3(0, 0, 1)); } }

        public void Rotate(Vector3 axis, float angle)
        {
            Vector3 n = axis.normalized;
            float half = angle * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half);
            Multiply(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        public void LookAt(Transform target)
        {
            Vector3 d = (target.position - position).normalized;
            float yaw = (float)Math.Atan2(d.x, d.z), pitch = (float)-Math.Asin(Mathf.Clamp(d.y, -1, 1));
            qx = 0; qy = 0; qz = 0; qw = 1;
            Multiply(0, (float)Math.Sin(yaw / 2), 0, (float)Math.Cos(yaw / 2));
            Multiply((float)Math.Sin(pitch / 2), 0, 0, (float)Math.Cos(pitch / 2));
        }

        void Multiply(float bx, float by, float bz, float bw)
        {
            float x = qw * bx + qx * bw + qy * bz - qz * by;
            float y = qw * by - qx * bz + qy * bw + qz * bx;
            float z = qw * bz + qx * by - qy * bx + qz * bw;
            qw = qw * bw - qx * bx - qy * by - qz * bz;
            qx = x; qy = y; qz = z;
        }

        Vector3 Rotated(Vector3 v)
        {
            // v + 2w(q × v) + 2q × (q × v)
            Vector3 q = new Vector3(qx, qy, qz);
            Vector3 t = Vector3.Cross(q, v) * 2;
            return v + t * qw + Vector3.Cross(q, t);
        }

        internal void CopyPose(Transform from)
        {
            local = from.local;
            qx = from.qx; qy = from.qy; qz = from.qz; qw = from.qw;
        }

        internal void ReplaceWith(Transform other)
        {
            other.gameObject = gameObject;
            other.CopyPose(this);
            other.parentTransform = parentTransform;
            if (parentTransform is not null)
                parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            other.children = children;
            foreach (Transform child in children)
                child.parentTransform = other;
            gameObject.components[gameObject.components.IndexOf(this)] = other;
            gameObject.transform = other;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// The width is sizeDelta.x alone here; in Unity that holds only when the anchors coincide,
        /// since stretched anchors add the parent's size.
        /// </summary>
        public Rect rect { get { return new Rect { width = sizeDelta.x }; } }
    }

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
