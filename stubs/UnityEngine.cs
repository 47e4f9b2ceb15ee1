// Stand-in for the Unity engine (namespace UnityEngine): a plain host with no renderer, sound or
// device. It runs the scripts' lifecycle messages, coroutines, Invoke and SendMessage, scene loads,
// PlayerPrefs and a small box physics, one fixed frame at a time; Engine is what a host steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

public class Object {
    public string name;
    internal bool destroyed;
    public static implicit operator bool(Object o) => o != null && !o.destroyed;
}

public class ScriptableObject : Object { }

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public bool CompareTag(string t) => gameObject.CompareTag(t);
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public Component GetComponent(Type t) => gameObject.GetComponent(t);
    public void SendMessage(string method, object arg = null) => gameObject.SendMessage(method, arg);
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class Coroutine {
    internal MonoBehaviour owner;
    internal string name;
    internal IEnumerator routine;
    internal double wait;
    internal int frame;
    internal bool done, invoke;
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);

    public Coroutine StartCoroutine(string method, object arg = null) =>
        Engine.Start(this, (IEnumerator)Engine.Find(GetType(), method).Invoke(this, arg == null ? null : new[] { arg }), method);

    public void StopCoroutine(string method) {
        foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.name == method) c.done = true;
    }

    public void Invoke(string method, float seconds) => StartCoroutine(InvokeAfter(method, seconds)).invoke = true;

    IEnumerator InvokeAfter(string method, float seconds) {
        yield return new WaitForSeconds(seconds);
        Engine.Call(this, method, null);
    }

    public void CancelInvoke() {
        foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.invoke) c.done = true;
    }
}

public class GameObject : Object {
    public Transform transform;
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new List<Component>();

    public GameObject(string name = "GameObject") {
        this.name = name;
        transform = new Transform { gameObject = this, name = name };
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

    public void SetActive(bool value) {
        List<GameObject> was = Tree().Where(g => g.activeInHierarchy).ToList();
        activeSelf = value;
        if (Engine.loading) return;
        foreach (GameObject g in Tree().ToList()) {
            if (g.activeInHierarchy && !was.Contains(g)) Engine.Enable(g);
            if (!g.activeInHierarchy && was.Contains(g)) Engine.Disable(g);
        }
    }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T { gameObject = this, name = name };
        components.Add(c);
        if (!Engine.loading && activeInHierarchy && c is MonoBehaviour b) Engine.Enable(this, b);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
    public bool CompareTag(string t) => tag == t;

    public void SendMessage(string method, object arg = null) {
        if (!Engine.Send(this, method, arg)) Debug.LogError("SendMessage " + method + " has no receiver!");
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Transform : Component, IEnumerable {
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    Transform _parent;
    internal List<Transform> children = new List<Transform>();

    public Transform parent {
        get => _parent;
        set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
    }

    public Vector3 position {
        // Parent scale is left out of position here, where Unity scales localPosition by the
        // parent's scale: under a parent of scale 2, localPosition (1, 0, 0) lies 2 units along
        // the parent's x in Unity and 1 unit here.
        get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
        set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
    }

    public Quaternion rotation {
        get => _parent == null ? localRotation : _parent.rotation * localRotation;
        set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
    }

    public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    static Quaternion Axis(float degrees, float ax, float ay, float az) {
        float s = (float)Math.Sin(degrees * Math.PI / 360), c = (float)Math.Cos(degrees * Math.PI / 360);
        return new Quaternion(ax * s, ay * s, az * s, c);
    }

    // Unity's order: about z, then x, then y.
    public static Quaternion Euler(Vector3 e) => Axis(e.y, 0, 1, 0) * Axis(e.x, 1, 0, 0) * Axis(e.z, 0, 0, 1);
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v) {
        Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
        return new Vector3(r.x, r.y, r.z);
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
        t = Math.Clamp(t, 0f, 1f);
        float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
        Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
            a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
        float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new Color(1, 1, 1);
    public static Color red => new Color(1, 0, 0);
    public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
}

public static class Random {
    static System.Random random = new System.Random();

    public static Vector3 insideUnitSphere {
        get {
            Vector3 v;
            do v = new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1);
            while (v.magnitude > 1);
            return v;
        }
    }
}

public static class Time {
    /// <summary>
    /// Always one fixed step of 1/30 s here, where Unity gives the real time of the last frame;
    /// smoothDeltaTime returns the same fixed value.
    /// </summary>
    public static float deltaTime => Engine.step;
    public static float smoothDeltaTime => Engine.step;
}

public static class Input {
    public static Vector3 mousePosition;
    static bool held, wasHeld;

    // Set by the host between frames: where the pointer is and whether the button is down.
    public static void SetMouse(Vector3 position, bool down) { mousePosition = position; held = down; }
    internal static void EndFrame() => wasHeld = held;
    /// <summary>
    /// The button argument is ignored and every number reads the one pointer state, where Unity
    /// tells buttons 0, 1 and 2 apart.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => held && !wasHeld;
    public static bool GetMouseButtonUp(int button) => !held && wasHeld;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class PlayerPrefs {
    const string file = "playerprefs.json";
    static Dictionary<string, string> data;

    static Dictionary<string, string> Data => data ??= File.Exists(file)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

    public static int GetInt(string key) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
    public static void SetInt(string key, int value) => Data[key] = value.ToString();
    public static string GetString(string key) => Data.TryGetValue(key, out string v) ? v : "";
    public static void SetString(string key, string value) => Data[key] = value;
    public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Data));
    public static void DeleteAll() { data = new Dictionary<string, string>(); Save(); }
}

public static class Resources {
    /// <summary>
    /// A path with no file throws here, where Unity's Resources.Load returns null for a path with
    /// no asset.
    /// </summary>
    public static Object Load(string path, Type type) =>
        (Object)JsonSerializer.Deserialize(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")),
            type, new JsonSerializerOptions { IncludeFields = true });
}

public static class Application {
    public static string loadedLevelName => Engine.sceneName;
    public static void LoadLevel(string name) => Engine.pending = name;
    public static void LoadLevel(int index) => Engine.pending = Engine.scenes[index].name;
}

public static class AudioListener {
    public static float volume = 1;
}

public class AudioClip : Object { }

public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool isPlaying;
    /// <summary>
    /// PlayOneShot plays nothing and leaves isPlaying as it is; Play sets isPlaying, which stays
    /// true until Stop, where Unity clears it when a non-looping clip ends.
    /// </summary>
    public void PlayOneShot(AudioClip c) { }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class AnimationState {
    public float speed = 1;
    public float length = 1;
}

public class Animation : Behaviour {
    Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
    /// <summary>
    /// An unknown clip name makes a new state with speed 1 and length 1, where Unity returns null
    /// for a clip the Animation does not have.
    /// </summary>
    public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();
    public void CrossFade(string clip) { }
    public void Sample() { }
}

public class Animator : Behaviour { }

public class ParticleSystem : Component {
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Material : Object {
    public Color color = Color.white;
}

public class Renderer : Component {
    public bool enabled = true;
    public Material material = new Material();
    /// <summary>
    /// True whenever the renderer is enabled and its object is active, with no camera involved,
    /// where Unity's isVisible asks whether any camera renders it.
    /// </summary>
    public bool isVisible => enabled && gameObject.activeInHierarchy;
}

public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { }

// A camera without a lens: one world unit is 100 pixels around the screen point (400, 300).
public class Camera : Behaviour {
    /// <summary>
    /// A disabled camera still counts here, where Unity's Camera.main takes only an enabled camera.
    /// </summary>
    public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
        .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

    public Vector3 WorldToScreenPoint(Vector3 p) {
        Vector3 d = p - transform.position;
        return new Vector3(d.x * 100 + 400, d.y * 100 + 300, d.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + new Vector3((s.x - 400) / 100, (s.y - 300) / 100, s.z);
}

public struct RaycastHit { }

public class Collision { public GameObject gameObject; }
public class ControllerColliderHit { public GameObject gameObject; }

public static class Physics {
    internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

    public static void IgnoreLayerCollision(int a, int b, bool ignore = true) {
        if (ignore) ignored.Add((Math.Min(a, b), Math.Max(a, b)));
        else ignored.Remove((Math.Min(a, b), Math.Max(a, b)));
    }

    // The live boxes that a box of `self` at `at` meets, its own and ignored layers left out.
    internal static List<Collider> Meets(Collider self, Vector3 at, bool triggers) => Engine.objects
        .Where(g => g.activeInHierarchy && g != self.gameObject && !ignored.Contains((Math.Min(g.layer, self.gameObject.layer), Math.Max(g.layer, self.gameObject.layer))))
        .SelectMany(g => g.components.OfType<Collider>())
        .Where(c => c.isTrigger == triggers && !(c is CharacterController) && c.Overlaps(self, at)).ToList();
}

// An axis-aligned box around the object's position.
public class Collider : Component {
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);
    public bool isTrigger;

    internal bool Overlaps(Collider o, Vector3 at) {
        Vector3 a = transform.position + center, b = at + o.center;
        return Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2
            && Math.Abs(a.z - b.z) < (size.z + o.size.z) / 2;
    }
}

public class CharacterController : Collider {
    public bool isGrounded;
    public Vector3 velocity;
    HashSet<Collider> inside = new HashSet<Collider>();

    // Ground is y = 0; a solid box ahead stops the move along z at its near face.
    public void Move(Vector3 motion) {
        Vector3 from = transform.position, to = from + motion;
        isGrounded = to.y <= 0;
        if (isGrounded) to.y = 0;
        List<Collider> hits = Physics.Meets(this, to, false);
        foreach (Collider c in hits) {
            float face = c.transform.position.z + c.center.z - (c.size.z + size.z) / 2 - center.z;
            to.z = Math.Min(to.z, Math.Max(from.z, face));
        }
        transform.position = to;
        velocity = (to - from) / Time.deltaTime;
        foreach (Collider c in hits) Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject });
        List<Collider> now = Physics.Meets(this, to, true);
        // Trigger messages go only to the controller's own object here, where Unity also sends
        // them to the trigger's object.
        foreach (Collider c in now) Engine.Send(gameObject, inside.Add(c) ? "OnTriggerEnter" : "OnTriggerStay", c);
        foreach (Collider c in inside.Except(now).ToList()) {
            inside.Remove(c);
            if (c.gameObject.activeInHierarchy) Engine.Send(gameObject, "OnTriggerExit", c);
        }
    }
}

// Gets OnCollisionEnter when its object's box first meets a solid box.
public class Rigidbody : Component {
    /// <summary>
    /// Nothing here moves the body: there is no gravity and there are no forces, and
    /// OnCollisionEnter goes only to this body's own object, where Unity moves a Rigidbody and
    /// sends the collision to both objects.
    /// </summary>
    internal HashSet<Collider> touching = new HashSet<Collider>();
}

public static class Engine {
    public const float step = 1f / 30f;
    internal static double now;
    internal static int frame;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
    internal static string sceneName, pending;
    internal static bool loading;
    static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    public static void AddScene(string name, Action build) => scenes.Add((name, build));

    // Unloads the scene on screen and builds the named one; its objects wake once all are built.
    public static void Load(string name) {
        Unload();
        sceneName = name;
        Debug.Log("Scene: " + name);
        loading = true;
        scenes.First(s => s.name == name).build();
        loading = false;
        foreach (GameObject g in objects.ToList()) if (g.activeInHierarchy) Enable(g);
    }

    static void Unload() {
        foreach (MonoBehaviour b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
        foreach (GameObject g in objects) {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }
        objects.Clear();
        coroutines.Clear();
    }

    // Back to no scene, time zero and no ignored layers; the registered scenes stay.
    public static void Clear() {
        Unload();
        now = 0;
        frame = 0;
        pending = null;
        sceneName = null;
        Physics.ignored.Clear();
        Input.SetMouse(Vector3.zero, false);
        Input.EndFrame();
    }

    public static void Run(float seconds) {
        for (int i = (int)Math.Round(seconds / step); i > 0; i--) Step();
    }

    public static void Step() {
        now += step;
        frame++;
        List<MonoBehaviour> live = Live();
        foreach (MonoBehaviour b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
        foreach (MonoBehaviour b in live.Where(IsLive)) Call(b, "Update");
        foreach (Coroutine c in coroutines.ToList())
            if (!c.done && c.frame < frame && now >= c.wait - 1e-6 && c.owner.gameObject.activeInHierarchy) Resume(c);
        coroutines.RemoveAll(c => c.done);
        foreach (MonoBehaviour b in Live()) Call(b, "LateUpdate");
        LeanTween.update();
        foreach (Rigidbody r in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList()) {
            Collider box = r.GetComponent<Collider>();
            List<Collider> meets = Physics.Meets(box, box.transform.position, false);
            foreach (Collider c in meets.Where(c => !r.touching.Contains(c))) Send(r.gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject });
            r.touching = new HashSet<Collider>(meets);
        }
        Input.EndFrame();
        if (pending != null) {
            string next = pending;
            pending = null;
            Load(next);
        }
    }

    static bool IsLive(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

    static List<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy)
        .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(IsLive).ToList();

    internal static void Enable(GameObject g) {
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Enable(g, b);
    }

    internal static void Enable(GameObject g, MonoBehaviour b) {
        if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
        if (b.enabled) Call(b, "OnEnable");
    }

    // A deactivated object's behaviours get OnDisable and lose their coroutines.
    internal static void Disable(GameObject g) {
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) {
            Call(b, "OnDisable");
            foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true;
        }
    }

    internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name) {
        Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
        coroutines.Add(c);
        Resume(c);
        return c;
    }

    static void Resume(Coroutine c) {
        c.frame = frame;
        try {
            if (!c.routine.MoveNext()) c.done = true;
            else c.wait = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        } catch (Exception e) {
            c.done = true;
            Report(e);
        }
    }

    internal static MethodInfo Find(Type t, string method) {
        if (!methods.TryGetValue((t, method), out MethodInfo m))
            methods[(t, method)] = m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
        return m;
    }

    // Calls a message method by name, private ones too; an IEnumerator it returns runs as a coroutine.
    // What it throws is logged, as Unity logs it, and the frame goes on.
    internal static bool Call(MonoBehaviour b, string method, object arg = null) {
        MethodInfo m = Find(b.GetType(), method);
        if (m == null) return false;
        try {
            object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            if (r is IEnumerator e) b.StartCoroutine(e);
        } catch (TargetInvocationException e) {
            Report(e.InnerException);
        }
        return true;
    }

    static void Report(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

    internal static bool Send(GameObject g, string method, object arg) {
        bool any = false;
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) any |= Call(b, method, arg);
        return any;
    }
}
}
