/*
 * A stand-in for Unity, not Unity itself: time, input, randomness, logging, the camera, sprites
 * and the animator. Nothing is drawn: there is no renderer.
 */
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => World.FrameTime;
    }

    /// <summary>
    /// Reads the keys that the host holds for the current frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => World.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !World.heldBefore.Contains(key);

        public static bool GetButtonDown(string buttonName) =>
            buttonName == "Fire1" && (GetKeyDown(KeyCode.Mouse0) || GetKeyDown(KeyCode.LeftControl));

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            "Horizontal2" => Axis(KeyCode.RightArrow, KeyCode.LeftArrow),
            "Vertical2" => Axis(KeyCode.UpArrow, KeyCode.DownArrow),
            _ => 0
        };

        static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>
        /// Leaves out the upper bound.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;

        /// <summary>
        /// Keeps the upper bound.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (generator.Next(0x1000001) / (float)0x1000000);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// An orthographic camera: it sees orthographicSize world units above and below its centre.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel,
                centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    /// <summary>
    /// Plays nothing; it records the last state played and trigger set.
    /// </summary>
    public class Animator : Component
    {
        public string state, trigger;

        public void SetTrigger(string name) => trigger = name;
        public void Play(string stateName) => state = stateName;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// A blank, named placeholder made by the host.
        /// </summary>
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
