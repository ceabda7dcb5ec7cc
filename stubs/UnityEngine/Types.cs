// Stand-in for the Unity engine's value types and static services: math, time, input, camera, raycasts, application, logging.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);
        public Vector2 normalized { get { var m = (float)Math.Sqrt(x * x + y * y); return m > 0 ? new Vector2(x / m, y / m) : this; } }
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public void Normalize() { var m = (float)Math.Sqrt(x * x + y * y + z * z); if (m > 0) { x /= m; y /= m; z /= m; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        /// <summary>
        /// Prints only x and y, unlike Unity, which prints all three components.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    // Kept as Euler angles only.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step here; in Unity deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public enum KeyCode { Escape }

    // The host sets the pointer and this frame's button and key state.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp, mouseHeld;
        public static string keyDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        /// <summary>
        /// True only in the frame the key went down, unlike Unity, where GetKey stays true while
        /// the key is held.
        /// </summary>
        public static bool GetKey(string key) => key == keyDown;
        public static bool GetKeyDown(KeyCode key) => key.ToString().ToLowerInvariant() == keyDown;
    }

    public struct Ray { public Vector3 origin; }

    public struct RaycastHit { public Transform transform; }

    // Screen and world coordinates are the same.
    public class Camera : Behaviour
    {
        public static Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = p };
    }

    public static class Physics
    {
        // Hits the nearest active object whose 3D box collider holds the ray's x and y.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            var box = Engine.SceneObjects()
                .Where(g => g.activeInHierarchy && g.GetComponent<BoxCollider>() is BoxCollider c && c.enabled
                    && Math.Abs(ray.origin.x - g.transform.position.x) <= c.size.x / 2
                    && Math.Abs(ray.origin.y - g.transform.position.y) <= c.size.y / 2)
                .OrderBy(g => g.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { transform = box?.transform };
            return box != null;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int loadedLevel => Engine.loaded;
        /// <summary>
        /// Always reports a connection, unlike Unity, which reports the device's actual state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".shooting-gallery")).FullName;

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) => Engine.pendingLoad = index;

        public static void LoadLevel(string name)
        {
            if (Engine.SceneIndex(name) < 0) Debug.LogError("Level '" + name + "' couldn't be loaded");
            else LoadLevel(Engine.SceneIndex(name));
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    public enum FullScreenMovieControlMode { Full }
    public enum FullScreenMovieScalingMode { AspectFill }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) =>
            Console.WriteLine("PlayFullScreenMovie " + path);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}
