/*
 * A stand-in for Unity, not Unity itself: the engine's side of the game. It keeps the scene in
 * statics, sends the scripts their messages, runs coroutines and the physics step, copies
 * objects, destroys them and loads scenes. The host (the start, or a test) makes the prefab
 * assets, registers how each scene is built, and steps frames with the keys it holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static string pendingScene, activeScene = "";
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, float at)> doomed = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool building;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float at;
        }

        /// <summary>
        /// The active scene objects, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects => scene.Where(o => o.activeInHierarchy).ToList();

        /// <summary>
        /// Empties the world, as a new run of the game finds it.
        /// </summary>
        public static void Reset()
        {
            Unload();
            builders.Clear();
            held.Clear();
            heldBefore.Clear();
            pendingScene = null;
            activeScene = "";
            frame = 0;
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>
        /// A prefab asset: outside the scene, it gets no messages and is kept across loads.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>
        /// Destroys every scene object and builds the named scene; its objects wake in build order
        /// once all are built.
        /// </summary>
        public static void Load(string sceneName)
        {
            Unload();
            activeScene = sceneName;
            building = true;
            try
            {
                builders.GetValueOrDefault(sceneName)?.Invoke();
            }
            finally
            {
                building = false;
            }
            foreach (var built in scene.ToList())
            {
                Wake(built);
            }
        }

        /// <summary>
        /// One frame with these keys held: Start, FixedUpdate, the physics step, Update,
        /// coroutines, then what is due to be destroyed and a scene load.
        /// </summary>
        public static void Step(params KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            Time.time = (float)(++frame * (double)FrameTime);
            for (bool starting = true; starting;)
            {
                starting = false;
                foreach (var behaviour in Behaviours().Where(b => b.awoken && !b.started))
                {
                    behaviour.started = starting = true;
                    Call(behaviour, "Start");
                }
            }
            Send("FixedUpdate");
            Simulate();
            Send("Update");
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routines.Contains(routine) && Time.time >= routine.at - 0.001f)
                {
                    Advance(routine);
                }
            }
            foreach (var due in doomed.Where(d => d.at <= Time.time + 0.001f).ToList())
            {
                doomed.Remove(due);
                Kill(due.target);
            }
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                Load(next);
            }
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            if (more)
            {
                routine.at = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : FrameTime / 2);
            }
            else
            {
                routines.Remove(routine);
            }
        }

        internal static void Doom(Object target, float delay)
        {
            if (target)
            {
                doomed.Add((target, Time.time + delay));
            }
        }

        static void Kill(Object target)
        {
            if (target is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToList())
                {
                    Kill(child.gameObject);
                }
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.parentTransform?.children.Remove(gameObject.transform);
                scene.Remove(gameObject);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }

        static void Unload()
        {
            scene.ToList().ForEach(Kill);
            routines.Clear();
            doomed.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Awake for the components of an active scene object, and of its children, that have not
        /// had it; nothing while a scene is being built.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (building || gameObject.asset || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var component in gameObject.components.ToList().Where(c => !c.awoken))
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            gameObject.transform.children.ToList().ForEach(child => Wake(child.gameObject));
        }

        static List<MonoBehaviour> Behaviours() =>
            Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b && b.gameObject.activeInHierarchy).ToList();

        static void Send(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, message);
            }
        }

        /// <summary>
        /// Calls a script's message by name, private or public, when it has one. What the script
        /// throws is written out, as Unity's console shows it, and the frame goes on.
        /// </summary>
        static void Call(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        internal static IEnumerable<Collider2D> Colliders() => Objects.SelectMany(o => o.components.OfType<Collider2D>());

        /// <summary>
        /// Moves each body and keeps it out of the fixed colliders, then tells both sides of every
        /// trigger overlap that has just begun. Bodies pass through each other.
        /// </summary>
        static void Simulate()
        {
            var colliders = Colliders().ToList();
            var walls = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            foreach (var body in Objects.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.Step(FrameTime);
                foreach (var own in body.gameObject.GetComponents<Collider2D>().Where(c => !c.isTrigger))
                {
                    walls.ForEach(wall => body.KeepOut(own, wall));
                }
            }
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider2D a = colliders[i];
                Rigidbody2D body = a.attachedRigidbody;
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (body == null || body != b.attachedRigidbody) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            // Overlaps that touch a body's own collider are told last, so a script that keeps the
            // last collider it met in a step keeps the body rather than a part of it.
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).OrderBy(pair => Math.Max(Rank(pair.Item1), Rank(pair.Item2))).ToList())
            {
                Tell(a, b);
                Tell(b, a);
            }
            touching = now.ToHashSet();
        }

        static int Rank(Collider2D collider)
        {
            var body = collider.attachedRigidbody;
            return body == null ? 0 : body.gameObject == collider.gameObject ? 2 : 1;
        }

        static void Tell(Collider2D receiver, Collider2D other)
        {
            foreach (var behaviour in receiver.gameObject.GetComponents<MonoBehaviour>())
            {
                if (behaviour && other && receiver.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "OnTriggerEnter2D", other);
                }
            }
        }

        /// <summary>
        /// Copies an object with its children and components. Public fields and those marked
        /// SerializeField are copied, with every reference into the original's hierarchy pointed
        /// into the copy's; the copy is a scene object and wakes at once.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(original, copies);
            foreach (var (from, to) in copies.Where(pair => pair.Key is Component))
            {
                for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || type.Assembly == typeof(World).Assembly || field.IsDefined(typeof(SerializeField)))
                        {
                            field.SetValue(to, Remap(field.GetValue(from), copies));
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.parentTransform = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(made);
                copies[component] = made;
            }
            original.transform.children.ForEach(child => CloneTree(child.gameObject, copies));
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> copies)
        {
            if (value is Object && copies.TryGetValue(value, out var copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                var items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++)
                {
                    items.SetValue(Remap(array.GetValue(i), copies), i);
                }
                return items;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var items = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    items.Add(Remap(item, copies));
                }
                return items;
            }
            return value;
        }
    }
}
