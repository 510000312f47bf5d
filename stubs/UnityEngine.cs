// Stand-in for the Unity engine: the members that src/ calls, no rendering; the scene is a list that example/ prints.
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class Object {
        public string name;

        public static implicit operator bool (Object o)
        {
            return o != null;
        }
    }

    public class MonoBehaviour: Object {
        /// <summary>
        /// Runs the whole coroutine to its end inside this call, unlike Unity, which advances it
        /// across frames.
        /// </summary>
        public void StartCoroutine_Auto (IEnumerator routine)
        {
            while (routine.MoveNext()) {}
        }
    }

    public enum PrimitiveType { Cube }

    public class GameObject: Object {
        public static List<GameObject> scene = new List<GameObject>();

        public Transform transform = new Transform();

        public Renderer renderer = new Renderer();

        public GameObject (string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public static GameObject Find (string name)
        {
            return scene.Find(g => g.name == name);
        }

        public static GameObject CreatePrimitive (PrimitiveType type)
        {
            return new GameObject(type.ToString());
        }
    }

    public class Transform {
        public Vector3 position, localScale, eulerAngles;

        public void Rotate (float x, float y, float z)
        {
            eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
        }
    }

    public class Renderer {
        public Material material;
    }

    // A blank placeholder, told apart by its name.
    public class Material: Object {}

    public struct Vector3 {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public override string ToString ()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public class Time {
        public static float time, deltaTime;
    }

    public class Debug {
        public static void Log (object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public class WWW {
        static HttpClient client = new HttpClient();

        public string text;

        /// <summary>
        /// Blocks until the download finishes, unlike Unity's WWW, which fetches in the background
        /// and is polled through isDone.
        /// </summary>
        public WWW (string url)
        {
            text = client.GetStringAsync(url).Result;
        }
    }

    public class AndroidJavaObject {}
}
