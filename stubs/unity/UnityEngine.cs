// Stand-in for Unity's engine (UnityEngine): a plain one with only the members that the scripts in
// src/ call, and the engine behaviour they rely on: a component's Awake runs when its object first
// becomes active in the hierarchy, Start before its first Update, Update every frame; coroutines;
// Destroy at the end of the frame; Instantiate deep-copies; SendMessage; WWW over HTTP and file://;
// PlayerPrefs kept in a file. The host (example/) builds the scene and calls Engine.Frame.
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
    /// <summary>The host's side of the engine: the frame loop, the key presses and a new start.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static int frameCount;

        /// <summary>Clears the scene, as a new start of the app does.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            pressed.Clear();
            Time.time = 0;
            PlayerPrefs.Reload();
        }

        /// <summary>The key counts as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>One frame. A script's exception is logged and the frame goes on, as in Unity.</summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            keysDown.UnionWith(pressed);
            pressed.Clear();
            List<MonoBehaviour> live = Behaviours().Where(b => b.Live).ToList();
            // An IEnumerator Start only builds its enumerator here and is never run, whereas Unity
            // runs it as a coroutine; OnEnable, OnDisable and LateUpdate are never called.
            foreach (MonoBehaviour b in live)
                if (!b.started && b.Live) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in live)
                if (b.Live) b.Call("Update");
            foreach (MonoBehaviour b in Behaviours().ToList()) b.StepRoutines();
            keysDown.Clear();
            foreach (GameObject go in destroyQueue.ToList()) Remove(go);
            destroyQueue.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(g => g.components.OfType<MonoBehaviour>());
        }

        internal static void Remove(GameObject go)
        {
            go.SetActive(false);
            if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
            go.transform.parentField = null;
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
        }

        /// <summary>Awakes the components that are now active in the hierarchy; stops the coroutines of
        /// those that are not.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.awoken) continue;
                    b.awoken = true;
                    b.Call("Awake");
                    if (!go.activeInHierarchy) return;
                }
            }
            else
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        /// <summary>
        /// Only WaitForSeconds and WWW hold a coroutine back; a yielded IEnumerator or any other
        /// value resumes it the next frame, whereas Unity waits for a nested routine to finish.
        /// </summary>
        internal static bool Waiting(object yielded)
        {
            WaitForSeconds wait = yielded as WaitForSeconds;
            WWW www = yielded as WWW;
            return wait != null && Time.time < wait.until || www != null && !www.isDone;
        }

        /// <summary>Copies the object, its children and components; references to objects inside the
        /// copied tree point at their copies. Components keep their serialized fields only.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            Refresh(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelfField = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentField = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f.FieldType) && (t.Assembly == typeof(Engine).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(target, Remap(f.GetValue(source), map));
        }

        /// <summary>
        /// Lists and [Serializable] classes count as not serialized here, so Instantiate leaves
        /// them at their constructor values; Unity copies both.
        /// </summary>
        static bool Serialized(Type t)
        {
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray && Serialized(t.GetElementType());
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            object mapped;
            return value != null && map.TryGetValue(value, out mapped) ? mapped : value;
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject can be copied here, and a component gives a null original and fails;
        /// Unity copies the component's object and returns the matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Clone(original as GameObject);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Takes only GameObjects, and a component fails the cast where Unity would remove just
            // that component; no OnDisable or OnDestroy is called, and the object does not compare
            // equal to null afterwards as Unity's does.
            Engine.destroyQueue.Add((GameObject)obj);
        }

        public static void DestroyImmediate(Object obj) { Engine.Remove((GameObject)obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            Engine.Refresh(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Matches the whole name only, so a name containing '/' is not walked as a hierarchy path
        /// as Unity's Find does.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the method of that name, private ones too, on every component of the object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped silently, without the error Unity logs by
            // default.
            foreach (Component c in components.ToList())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) m.Invoke(c, new object[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public string name; public object wait; public int frame; }
        readonly List<Routine> routines = new List<Routine>();
        internal bool awoken, started;

        internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

        internal object Call(string method)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { return m.Invoke(this, null); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
            }
            return null;
        }

        /// <summary>
        /// Returns nothing, unlike Unity's Coroutine handle, so a routine cannot be yielded on or
        /// stopped by reference.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Begin(routine, null); }
        public void StartCoroutine(string methodName) { Begin((IEnumerator)Call(methodName), methodName); }
        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
        public void StopAllCoroutines() { routines.Clear(); }

        void Begin(IEnumerator body, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + this.name + "' is inactive!");
                return;
            }
            Routine r = new Routine { body = body, name = name };
            routines.Add(r);
            Advance(r);
        }

        void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (more) { r.wait = r.body.Current; r.frame = Engine.frameCount; }
            else routines.Remove(r);
        }

        internal void StepRoutines()
        {
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame != Engine.frameCount && !Engine.Waiting(r.wait)) Advance(r);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentField;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Quaternion localRotation;

        public Transform parent { get { return parentField; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Keeps localPosition, rotation and scale as they are; Unity's SetParent keeps the world
        /// position by default and changes the local values to match.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentField != null) parentField.children.Remove(this);
            parentField = newParent;
            if (newParent != null) newParent.children.Add(this);
            Engine.Refresh(gameObject);
        }

        /// <summary>Finds a descendant by a path of child names such as "headImg/headImage".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        /// <summary>
        /// Adds the angles to localEulerAngles without wrapping them into 0 to 360 or changing
        /// localRotation; Unity composes the rotation instead.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            localEulerAngles = new Vector3(localEulerAngles.x + eulers.x, localEulerAngles.y + eulers.y, localEulerAngles.z + eulers.z);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;
        /// <summary>
        /// The deadline is fixed when the object is made, so a reused instance stops delaying once
        /// that time has passed; Unity starts counting at each yield.
        /// </summary>
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Only stored here; Unity passes it on to the device.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the computer's name, not a device identifier as Unity does.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PianoPractice");

        /// <summary>A real folder; the host may point it elsewhere before the scene starts.</summary>
        public static string persistentDataPath { get { return path; } set { path = value; PlayerPrefs.Reload(); } }

        public static void Quit() { Environment.Exit(0); }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.txt, one "key\tvalue" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return prefs;
            }
        }

        internal static void Reload() { prefs = null; }

        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }

        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(GetString(key), out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>Loads a sprite from the Resources folder shipped beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Loads only PNG files as sprites, and any T other than Sprite gets null; Unity loads
            // any asset type.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!System.IO.File.Exists(file)) return null;
            Texture2D tex = Texture2D.FromBytes(System.IO.File.ReadAllBytes(file));
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
            sprite.name = Path.GetFileName(path);
            return sprite as T;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>GET, or POST of a form, over real HTTP; file:// reads a local file.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                try { bytes = File.ReadAllBytes(url.Substring(7)); }
                catch (Exception e) { error = e.Message; }
                done = true;
            }
            else
                Fetch(form);
        }

        async void Fetch(WWWForm form)
        {
            try
            {
                HttpResponseMessage reply = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                bytes = await reply.Content.ReadAsByteArrayAsync();
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            done = true;
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public bool isDone { get { return done; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return Texture2D.FromBytes(bytes); } }
        /// <summary>
        /// The clip holds only the file name and no sound data; Unity decodes the downloaded audio.
        /// </summary>
        public AudioClip GetAudioClip() { return new AudioClip { name = Path.GetFileName(url) }; }
        public void Dispose() { }
    }

    /// <summary>Only the size is read from the image (PNG); other data gives Unity's 8x8 placeholder.</summary>
    public class Texture2D : Object
    {
        public int width = 8, height = 8;

        internal static Texture2D FromBytes(byte[] b)
        {
            Texture2D tex = new Texture2D();
            if (b != null && b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                tex.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                tex.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            }
            return tex;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only the namespace is used (AndroidApp names it).</summary>
    public static class SceneManager { }
}
