/*
 * A stand-in for Unity, not Unity itself: objects, game objects, components and transforms.
 * An object that is destroyed compares equal to null, and a destroyed Transform throws when its position
 * is read, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            World.Clone(original, position, rotation);

        public static void Destroy(Object obj, float t = 0f) => World.Doom(obj, t);

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;

        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset;
        internal bool activeSelf = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        /// <summary>
        /// Made by the host: a scene object, or part of a prefab asset when its parent is one.
        /// </summary>
        public GameObject(string name, GameObject parent = null) : this(name, parent != null && parent.asset)
        {
            if (parent != null)
            {
                transform.parentTransform = parent.transform;
                parent.transform.children.Add(transform);
            }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset)
            {
                World.scene.Add(this);
            }
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            World.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Called by the host, as Unity's editor adds components; the component wakes at once when
        /// its object is an active scene object and no scene is being built.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            World.Wake(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public static GameObject Find(string name) => World.Objects.FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => World.Objects.FirstOrDefault(o => o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => World.Objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns the Coroutine it started.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => World.Begin(this, routine);
    }

    /// <summary>
    /// Keeps its place relative to its parent, so a child follows its parent's position, turn and
    /// scale.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        internal float angle;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => destroyed ? throw new MissingReferenceException("The Transform of " + gameObject.name + " has been destroyed.")
                : parentTransform is null ? localPosition : parentTransform.ToWorld(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.ToLocal(value);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, worldAngle);
            set => angle = value.angle - (parentTransform is null ? 0 : parentTransform.worldAngle);
        }

        public Vector3 up => Turn(Vector3.up, worldAngle);
        public Vector3 right => Turn(Vector3.right, worldAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the sign of the axis's z is read, so every axis turns about z, unlike Unity,
            // which turns about the axis given.
            float turn = axis.z < 0 ? -angle : angle;
            position = point + Turn(position - point, turn);
            rotation = Quaternion.Euler(0, 0, worldAngle + turn);
        }

        internal float worldAngle => angle + (parentTransform is null ? 0 : parentTransform.worldAngle);

        internal Vector2 lossyScale
        {
            get
            {
                Vector2 scale = parentTransform is null ? new Vector2(1, 1) : parentTransform.lossyScale;
                // Each scale is made positive, unlike Unity's lossyScale, which keeps the sign of
                // a mirrored axis and has a z.
                return new Vector2(MathF.Abs(scale.x * localScale.x), MathF.Abs(scale.y * localScale.y));
            }
        }

        Vector3 ToWorld(Vector3 point)
        {
            Vector3 inParent = Turn(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z), angle) + localPosition;
            return parentTransform is null ? inParent : parentTransform.ToWorld(inParent);
        }

        Vector3 ToLocal(Vector3 point)
        {
            Vector3 turned = Turn((parentTransform is null ? point : parentTransform.ToLocal(point)) - localPosition, -angle);
            return new Vector3(Divide(turned.x, localScale.x), Divide(turned.y, localScale.y), Divide(turned.z, localScale.z));
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float radians = degrees * MathF.PI / 180f, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
