// Stand-in for the Unity engine (not the engine itself): the frame loop that the host drives,
// time, input and screen set by the host, a plain physics step, levels, resources and logs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    /// <summary>Stand-in only: the host runs the game one frame at a time.</summary>
    public static class Engine {
        /// <summary>
        /// One frame of the given seconds: Start of new components, FixedUpdate, the physics step,
        /// Update, OnGUI; then destroyed objects leave and this frame's input is spent.
        /// </summary>
        public static void Frame(float seconds) {
            Time.deltaTime = seconds * Time.timeScale;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach(Component c in GameObject.Scene.SelectMany(g => g.components).Where(c => !c.started).ToArray()) {
                c.started = true;
                c.Call("Start");
            }
            Send("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Send("Update");
            GUI.drawn.Clear();
            Send("OnGUI");
            GameObject.all.RemoveAll(g => g.destroyed);
            Input.touches = new Touch[0];
            Input.mouseDown = Input.mouseUp = false;
        }

        static void Send(string message) {
            foreach(Component c in GameObject.Scene.SelectMany(g => g.components).Where(c => c.started).ToArray())
                c.Call(message);
        }
    }

    public static class Time {
        public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
    }

    public static class Screen {
        public static int width = 800, height = 480;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host for the next frame.</summary>
    public static class Input {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;
        public static int touchCount => touches.Length;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public struct Ray {
        public Vector3 origin, direction;
    }

    public struct RaycastHit {
        public Collider collider;
        public Vector3 point;
    }

    /// <summary>Moves bodies by their velocity and tells when boxes begin to touch; no solver.</summary>
    public static class Physics {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Colliders() => GameObject.Scene.Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToArray();

        internal static void Step(float dt) {
            foreach(Rigidbody body in GameObject.Scene.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic)) {
                if(body.useGravity)
                    body.velocity += new Vector3(0, -9.81f, 0) * dt;
                body.transform.position += body.velocity * dt;
            }
            Collider[] colliders = Colliders();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2) || !Overlap(p.Item1, p.Item2));
            for(int i = 0; i < colliders.Length; i++)
                for(int j = i + 1; j < colliders.Length; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    if((a.rigidbody != null || b.rigidbody != null) && Overlap(a, b) && touching.Add((a, b))) {
                        a.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        b.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
        }

        static bool Overlap(Collider a, Collider b) {
            Vector3 d = a.transform.position - b.transform.position;
            for(int i = 0; i < 3; i++)
                if(Math.Abs(d[i]) > (a.size[i] + b.size[i]) / 2)
                    return false;
            return true;
        }

        /// <summary>The nearest enabled collider box on the ray.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach(Collider c in Colliders()) {
                Vector3 p = c.transform.position;
                float near = 0, far = float.MaxValue;
                for(int i = 0; i < 3; i++) {
                    float low = p[i] - c.size[i] / 2, high = p[i] + c.size[i] / 2;
                    if(direction[i] == 0) {
                        if(origin[i] < low || origin[i] > high)
                            near = float.PositiveInfinity;
                    }
                    else {
                        float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                }
                if(near <= far && near < best) {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = origin + direction * near };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum SystemLanguage { English, Korean }

    public static class Application {
        /// <summary>Stand-in only: the build's level names by index, given by the host.</summary>
        public static string[] levelNames = new string[0];
        public static int loadedLevel;
        public static string loadedLevelName => levelNames[loadedLevel];
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static bool HasProLicense() => false;

        public static void LoadLevelAsync(int index) => LoadLevel(index);

        /// <summary>All but the DontDestroyOnLoad objects go; the rest hear OnLevelWasLoaded.</summary>
        public static void LoadLevel(int index) {
            GameObject.all.RemoveAll(g => !g.persistent);
            loadedLevel = index;
            Time.timeSinceLevelLoad = 0;
            foreach(GameObject g in GameObject.all.ToArray())
                g.SendMessage("OnLevelWasLoaded", index);
        }
    }

    /// <summary>Reads the files under Resources/ beside the build output.</summary>
    public static class Resources {
        public static Object Load(string path) {
            return LoadAll(Path.GetDirectoryName(path)).FirstOrDefault(o => o.name == Path.GetFileName(path));
        }

        public static Object[] LoadAll(string path) {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if(!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder).Select(Read).Where(o => o != null).ToArray();
        }

        static Object Read(string file) {
            string name = Path.GetFileNameWithoutExtension(file);
            switch(Path.GetExtension(file)) {
                case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".png": return new Texture2D(1, 1) { name = name };
                case ".ttf": return new Font { name = name };
                default: return null;
            }
        }
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Finds the loaded .NET class whose full name is the Java class name; an unknown class throws, as off the device.</summary>
    public class AndroidJavaObject {
        readonly Type type;

        public AndroidJavaObject(string className) {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if(type == null)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) => type.GetMethod(methodName).Invoke(null, args);
    }
}
