// Stands in for the Unity engine: values, time, the application, scenes, logs and the Java
// bridge, no engine behind them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; set; }
    }

    public class AnimationCurve
    {
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// Stays 0 unless set, since nothing here advances it, while Unity's is read-only and
        /// updated each frame.
        /// </summary>
        public static float deltaTime { get; set; }
    }

    public static class Application
    {
        public static event Action quitting;

        public static string dataPath
        {
            get { return Path.GetDirectoryName(AppContext.BaseDirectory); }
        }

        public static void Quit()
        {
            // Only raises quitting and returns, so the program keeps running, while Unity's Quit
            // ends the player.
            if (quitting != null)
            {
                quitting();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class JsonUtility
    {
        // Public fields only, as Unity's does.
        public static string ToJson(object obj)
        {
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            // A field holding a class is written by System.Text.Json, which takes that object's
            // public properties and skips its fields, while Unity writes a serializable class's
            // fields.
            return "{" + string.Join(",", fields.Select(f => JsonSerializer.Serialize(f.Name) + ":" + JsonSerializer.Serialize(f.GetValue(obj), f.FieldType))) + "}";
        }
    }

    // Stands in for Unity's Java bridge: wraps a .NET object and calls its methods by name.
    public class AndroidJavaObject
    {
        private readonly object target;

        public AndroidJavaObject(object target)
        {
            this.target = target;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)target.GetType().GetMethod(methodName).Invoke(target, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;

        public static void LoadScene(string sceneName)
        {
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
