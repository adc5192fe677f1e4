// Stand-in for the Unity engine API that the game's scripts call (UnityEngine, UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement). Plain: no renderer, and physics is boxes
// that move and report when they start to touch. Player plays the engine's part: the start and the
// tests register the scenes, load one and run its frames, 60 to a second of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => Mathf.Sqrt(x * x + y * y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        /// <summary>
        /// Any index other than 0 or 1 reads z here, and the indexer is read-only. Unity throws for
        /// an index outside 0 to 2 and allows setting.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: about z first, then x, then y.
        public static Quaternion Euler(Vector3 euler) => Axis(0, 1, 0, euler.y) * Axis(1, 0, 0, euler.x) * Axis(0, 0, 1, euler.z);

        static Quaternion Axis(float x, float y, float z, float degrees)
        {
            double half = degrees * Mathf.Deg2Rad / 2;
            float s = (float)Math.Sin(half);
            return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
        }

        public Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1))),
            Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float Degrees(double radians) => (float)((radians * Mathf.Rad2Deg % 360 + 360) % 360);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum KeyCode { None, Escape }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f, Deg2Rad = 0.01745329f;
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned, unlike Unity's float Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
        public static Quaternion rotation => Quaternion.Euler(new Vector3(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)));

        public static Vector3 onUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                } while (v.magnitude > 1 || v.magnitude < 0.001f);
                return v * (1 / v.magnitude);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at a sixtieth of a second times timeScale, where Unity measures real frame time. A
        /// timeScale of 0 gives 0.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static float dpi = 420;
    }

    /// <summary>Set by the start and the tests: the pointer in screen pixels and the key this frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseUp;
        public static KeyCode key;
        /// <summary>
        /// The button number is ignored, so every button reports the same state, unlike in Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
        public static bool GetMouseButtonUp(int button) => mouseUp;
        /// <summary>
        /// Only the one key set for this frame reads true, and Frame clears it afterwards.
        /// </summary>
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string productName = "FruitArrow";
        public static string identifier = "com.fruit.shoot.archery.arrow.games";
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int loadedLevel;
        public static void OpenURL(string url) => Debug.Log("open URL: " + url);
        public static void LoadLevel(int index) => Player.Load(Player.sceneNames[index]);

        public static void Quit()
        {
            Debug.Log("quit");
            Player.quit = true;
        }
    }

    /// <summary>Ints and strings, kept in a file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string folder, file;

        static Dictionary<string, object> Prefs
        {
            get
            {
                // The file is read again whenever persistentDataPath changes, so code that points
                // it at another folder starts from that folder's values; in Unity the path is
                // read-only.
                if (folder != Application.persistentDataPath)
                {
                    folder = Application.persistentDataPath;
                    file = Path.Combine(folder, "PlayerPrefs.txt");
                    prefs = new Dictionary<string, object>();
                    Directory.CreateDirectory(folder);
                    foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    {
                        string[] p = line.Split('\t');
                        prefs[p[1]] = p[0] == "int" ? int.Parse(p[2]) : p[2];
                    }
                }
                return prefs;
            }
        }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            // Each Set rewrites the whole file at once, where Unity writes PlayerPrefs to disk on
            // Save or on quit.
            File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "int\t" : "string\t") + p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool gone => destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.gone, bNull = b is null || b.gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Player.Copy(original, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Player.Wake(copy);
            return copy;
        }

        public static void Destroy(Object obj) => Player.doomed.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Player.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Player.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // No OnEnable or OnDisable is sent, unlike in Unity; turning an object on only wakes
            // the components not yet awoken.
            Player.Wake(this);
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Player.Wake(this);
            return component;
        }

        /// <summary>
        /// Matches the name only, while Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Player.objects.FirstOrDefault(g => g.name == name && !g.destroyed && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool gone => destroyed || gameObject.destroyed;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            // This is a shallow copy. Fields that point at objects inside the original hierarchy
            // still point at the original, unlike Unity's Instantiate, which redirects them to the
            // copy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Player.Call(this, methodName), methodName);

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine, name = methodName };
            Player.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Player.coroutines.Where(c => ReferenceEquals(c.owner, this) && c.name == methodName))
            {
                c.done = true;
            }
        }
    }

    /// <summary>Runs to its first yield when started, then on later frames once what it yielded is over.</summary>
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal double resumeAt;
        internal int frame;
        internal bool done;

        internal void Step()
        {
            try
            {
                // Only WaitForSeconds delays the next step. Anything else yielded, a nested
                // Coroutine included, resumes on the next frame, where Unity waits for the nested
                // routine to finish.
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Player.Fail(e);
                done = true;
            }
            frame = Player.frameCount;
            resumeAt = Player.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Setting the parent keeps the world position, rotation and scale, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, s = lossyScale, ps = value is null ? Vector3.one : value.lossyScale;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
                localScale = Divide(s, ps);
            }
        }

        internal void Attach(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform is null ? value : Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    /// <summary>Orthographic, looking along +z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => Player.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 pos)
        {
            // The ray ignores the camera's rotation, starts at the camera's own z and always
            // points along +z. At 1920 by 1080 with size 5, halfWidth is about 8.89, so a press at
            // (0, 0) starts at the camera's x - 8.89, y - 5. Unity's ray starts on the near plane
            // and follows the camera.
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (2 * pos.x / Screen.width - 1) * halfWidth, c.y + (2 * pos.y / Screen.height - 1) * orthographicSize, c.z), new Vector3(0, 0, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box on the ray within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider c in Player.Live<Collider>())
            {
                // A ray that starts inside a box hits it at distance 0, where Unity reports no hit
                // for that box.
                float near = 0, far = maxDistance;
                Vector3 min = c.min, max = c.max;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(ray.direction[i]) < 1e-6f)
                    {
                        if (ray.origin[i] < min[i] || ray.origin[i] > max[i])
                        {
                            far = -1;
                        }
                    }
                    else
                    {
                        float t1 = (min[i] - ray.origin[i]) / ray.direction[i], t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
                }
            }
            return hitInfo.collider is not null;
        }
    }

    /// <summary>An axis-aligned box of the given size at the object's position, scaled with it.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        internal Vector3 min => transform.position - half;
        internal Vector3 max => transform.position + half;

        Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a0 = min, a1 = max, b0 = other.min, b1 = other.max;
            for (int i = 0; i < 3; i++)
            {
                if (a0[i] >= b1[i] || b0[i] >= a1[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    /// <summary>Mass 1: Force and Acceleration act over the frame, Impulse and VelocityChange at once.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// Overlapping solid bodies pass through each other here: contacts only send messages,
        /// whereas Unity's physics pushes them apart.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Scaled(force, mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Scaled(torque, mode);
        static Vector3 Scaled(Vector3 v, ForceMode mode) => mode == ForceMode.Force || mode == ForceMode.Acceleration ? v * Time.deltaTime : v;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public bool useWorldSpace = true;
        public float startWidth, endWidth;
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Prints a line naming the source instead of sounding.</summary>
    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop, whereas Unity clears it when the clip ends.
            isPlaying = true;
            Debug.Log("sound " + gameObject.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("sound " + gameObject.name + " stops");
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Keeps the image's bytes as they came.</summary>
    public class Texture2D : Object
    {
        byte[] data = new byte[0];
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public byte[] EncodeToPNG() => data;

        /// <summary>
        /// Any bytes are accepted and kept, even ones that are not an image, and width and height
        /// stay as constructed. Unity returns false for data it cannot decode and resizes the
        /// texture.
        /// </summary>
        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// Rect and pivot are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = "image of " + texture.EncodeToPNG().Length + " bytes" };
    }

    /// <summary>A real HTTP GET, over before the coroutine that yields it resumes. HttpClient honours
    /// the standard proxy setting http_proxy.</summary>
    public class WWW
    {
        readonly byte[] bytes;
        public readonly string error;

        public WWW(string url)
        {
            try
            {
                using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                // Blocks the calling frame until the download ends or 10 seconds pass, where
                // Unity's WWW downloads in the background.
                bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes != null)
            {
                texture.LoadImage(bytes);
            }
        }
    }

    /// <summary>No art ships with the scripts: every resource is a blank material.</summary>
    public static class Resources
    {
        /// <summary>
        /// Never returns null, even for a path with no asset, where Unity returns null.
        /// </summary>
        public static Object Load(string path) => new Material { name = path };
    }

    /// <summary>The leaderboard service: no player is signed in, so a report prints and fails.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("leaderboard " + board + ": score " + score);
            callback(false);
        }
    }

    /// <summary>The Android bridge: each call prints what it would send to the device.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public override string ToString() => className;
        public void Call(string method, params object[] args) => Call<object>(method, args);
        public T GetStatic<T>(string field) => (T)(typeof(T) == typeof(string) ? className + "." + field : (object)new AndroidJavaObject(className + "." + field));

        public T Call<T>(string method, params object[] args)
        {
            Debug.Log("android " + className + "." + method + "(" + string.Join(", ", args) + ")");
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>
    /// The engine's part, as the Unity player plays it: the scenes in build order, loading, the life
    /// cycle called by reflection, coroutines, physics and the frame loop.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static string pending;
        static bool loading;
        internal static int frameCount;
        internal static double time;
        public static string scene;
        public static bool quit;
        public static IEnumerable<GameObject> Objects => objects;

        public static void Register(string name, Action build)
        {
            if (!builders.ContainsKey(name))
            {
                sceneNames.Add(name);
            }
            builders[name] = build;
        }

        internal static void Load(string name)
        {
            Debug.Log("loading scene " + name);
            pending = name;
        }

        /// <summary>Destroys every object, the kept ones too, and starts time again.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Remove);
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            pending = scene = null;
            quit = Input.mouseHeld = Input.mouseUp = false;
            Input.key = KeyCode.None;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (pending != null)
            {
                objects.Where(g => g.transform.parent is null && !g.kept).ToList().ForEach(Remove);
                scene = pending;
                pending = null;
                Application.loadedLevel = sceneNames.IndexOf(scene);
                loading = true;
                builders[scene]();
                loading = false;
                objects.Where(g => g.transform.parent is null).ToList().ForEach(Wake);
            }
            foreach (MonoBehaviour m in Live<MonoBehaviour>().ToList())
            {
                if (!m.started && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    if (Call(m, "Start") is IEnumerator routine)
                    {
                        m.StartCoroutine(routine);
                    }
                }
            }
            StepPhysics();
            foreach (MonoBehaviour m in Live<MonoBehaviour>().ToList())
            {
                if (m.started && m.gameObject.activeInHierarchy)
                {
                    // Of the per-frame messages only Update is sent. FixedUpdate, LateUpdate,
                    // OnEnable, OnDisable, OnDestroy and the physics Exit messages never are.
                    Call(m, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.gone || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (!c.done && c.frame < frameCount && time + 1e-6 >= c.resumeAt)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in doomed)
            {
                if (o is GameObject g)
                {
                    Remove(g);
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            Input.mouseUp = false;
            Input.key = KeyCode.None;
            frameCount++;
            time += Time.deltaTime;
        }

        // Bodies move; each pair of boxes that starts to touch, one of them with a Rigidbody, is told.
        static void StepPhysics()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Live<Rigidbody>().ToList())
            {
                if (body.useGravity)
                {
                    body.velocity += new Vector3(0, -9.81f, 0) * dt;
                }
                body.transform.position += body.velocity * dt;
                body.transform.rotation = Quaternion.Euler(body.angularVelocity * (Mathf.Rad2Deg * dt)) * body.transform.rotation;
            }
            List<Collider> colliders = Live<Collider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() is null && b.GetComponent<Rigidbody>() is null) || !a.Overlaps(b) || !now.Add((a, b)) || touching.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        static void Send(GameObject target, string message, object arg)
        {
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList())
            {
                Call(m, message, arg);
            }
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

        // Awake, once, for each component of an active object, unless a scene is still being built.
        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in g.components.Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            g.transform.children.Select(t => t.gameObject).ToList().ForEach(Wake);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            copy.components.AddRange(original.components.Where(c => c is not Transform).Select(c => c.CopyTo(copy)));
            original.transform.children.ForEach(t => Copy(t.gameObject, copy.transform));
            return copy;
        }

        static void Remove(GameObject g)
        {
            g.transform.children.ToList().ForEach(t => Remove(t.gameObject));
            g.destroyed = true;
            g.transform.Attach(null);
            objects.Remove(g);
        }

        internal static object Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
                return null;
            }
        }

        // As Unity does, an exception in a script is logged and the frame goes on.
        internal static void Fail(Exception e) => Console.Error.WriteLine("exception: " + e);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0, 1);
        }
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>No UI element is ever selected.</summary>
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the start of the next frame.</summary>
        public static void LoadSceneAsync(string sceneName) => Player.Load(sceneName);
    }
}
