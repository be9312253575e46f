// Stand-in for the Unity engine (UnityEngine), which is not here: only the members that the game's
// scripts call, with the vector and quaternion maths handed on to System.Numerics. Unity's own part,
// the frame loop and the scene, is in Engine.cs.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 forward => new Vector3(0f, 0f, 1f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static Vector3 operator *(Vector3 a, float f) => (N.Vector3)a * f;
    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static float Distance(Vector2 a, Vector2 b) => N.Vector2.Distance(new N.Vector2(a.x, a.y), new N.Vector2(b.x, b.y));
}

public struct Quaternion
{
    internal N.Quaternion q;
    internal Quaternion(N.Quaternion q) { this.q = q; }
    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));
    public static Quaternion LookRotation(Vector3 f) => Euler(new Vector3(-MathF.Atan2(f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) * Deg, MathF.Atan2(f.x, f.z) * Deg, 0f));
    // Unity turns Z first, then X, then Y: CreateFromYawPitchRoll's order.
    internal static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y / Deg, e.x / Deg, e.z / Deg));
    const float Deg = 180f / MathF.PI;
    static float Wrap(float a) => (a * Deg % 360f + 360f) % 360f;
    public Vector3 eulerAngles => new Vector3(Wrap(MathF.Asin(Math.Clamp(2f * (q.W * q.X - q.Y * q.Z), -1f, 1f))),
        Wrap(MathF.Atan2(2f * (q.W * q.Y + q.X * q.Z), 1f - 2f * (q.X * q.X + q.Y * q.Y))),
        Wrap(MathF.Atan2(2f * (q.W * q.Z + q.X * q.Y), 1f - 2f * (q.X * q.X + q.Z * q.Z))));
}

public struct Matrix4x4
{
    internal N.Matrix4x4 m;
    internal static Matrix4x4 identity => new Matrix4x4 { m = N.Matrix4x4.Identity };
    public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) => new Matrix4x4 { m = N.Matrix4x4.CreateScale(s) * N.Matrix4x4.CreateFromQuaternion(r.q) * N.Matrix4x4.CreateTranslation(t) };
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Color
{
    public float r, g, b, a;
    public static Color green => new Color { g = 1f, a = 1f };
}

public class Object
{
    public string name;
    internal Object Copy() => (Object)MemberwiseClone();
    /// <summary>
    /// Unity delays destruction until after the current Update loop; here the object and its
    /// children leave the live list at once, and only a GameObject can be passed.
    /// </summary>
    public static void Destroy(Object o)
    {
        Engine.Print("Destroy " + o.name);
        Engine.Remove((GameObject)o);
    }
    public static Object Instantiate(Object o)
    {
        var clone = ((GameObject)o).Clone(null);
        clone.name = o.name + "(Clone)";
        Engine.Print("Instantiate " + clone.name);
        return clone;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get; }
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.live.Add(this);
    }
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
    public void SendMessage(string method)
    {
        bool received = false;
        foreach (var c in components.ToArray()) received |= Engine.Call(c, method, out _);
        if (!received) Engine.Print("SendMessage " + method + " has no receiver!");
    }
    internal GameObject Clone(Transform parent)
    {
        var clone = new GameObject(name);
        clone.transform.parent = parent;
        (clone.transform.local, clone.transform.localRotation) = (transform.local, transform.localRotation);
        foreach (var c in components.FindAll(c => !(c is Transform)))
        {
            var copy = (Component)c.Copy();
            copy.gameObject = clone;
            clone.components.Add(copy);
        }
        foreach (var child in transform.children.ToArray()) child.gameObject.Clone(clone.transform);
        return clone;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public AudioSource audio => gameObject.GetComponent<AudioSource>();
}

public class Transform : Component
{
    internal Vector3 local;
    internal readonly List<Transform> children = new List<Transform>();
    Transform up;
    public Quaternion localRotation = Quaternion.identity;
    // Setting the parent keeps the local position and rotation.
    public Transform parent
    {
        get => up;
        // Unity's parent setter keeps the world position and rotation; this one keeps the local
        // values, so a child jumps to follow its new parent.
        set
        {
            up?.children.Remove(this);
            up = value;
            up?.children.Add(this);
        }
    }
    public Vector3 position
    {
        get => up == null ? local : up.TransformPoint(local);
        set => local = up == null ? value : N.Vector3.Transform(value - up.position, N.Quaternion.Inverse(up.rotation.q));
    }
    public Quaternion rotation
    {
        get => up == null ? localRotation : new Quaternion(up.rotation.q * localRotation.q);
        set => localRotation = up == null ? value : new Quaternion(N.Quaternion.Inverse(up.rotation.q) * value.q);
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 forward => TransformDirection(Vector3.forward);
    public Vector3 TransformDirection(Vector3 d) => N.Vector3.Transform(d, rotation.q);
    public Vector3 TransformPoint(Vector3 p) => position + TransformDirection(p);
    public Transform GetChild(int i) => children[i];
    public int GetChildCount() => children.Count;
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void Invoke(string method, float delay) => InvokeRepeating(method, delay, -1f);
    public void InvokeRepeating(string method, float delay, float rate) =>
        Engine.timers.Add(new Engine.Timer { behaviour = this, method = method, due = Engine.time + delay, rate = rate });
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    public void SetBool(string name, bool value)
    {
        bools.TryGetValue(name, out var old);
        bools[name] = Engine.Changed(old, value, $"Animator {gameObject.name} {name} {value.ToString().ToLower()}");
    }
}

public class AudioSource : Component
{
    bool muted;
    public bool mute { get => muted; set => muted = Engine.Changed(muted, value, $"AudioSource {gameObject.name} mute {value.ToString().ToLower()}"); }
}

public class Texture : Object { public int width, height; }

public class Material : Object
{
    Texture texture;
    public Texture mainTexture { get => texture; set => texture = Engine.Changed(texture, value, $"Material {name} mainTexture {value?.name}"); }
}

public class GUIStyle { public string name; }

// A sphere collider: radius around its transform's position.
public class Collider : Component { public float radius = 0.5f; }

public struct RaycastHit
{
    public Collider collider { get; internal set; }
    public Transform transform => collider?.transform;
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
    {
        hit = default;
        var d = N.Vector3.Normalize(direction);
        foreach (var c in Engine.All<Collider>())
        {
            N.Vector3 o = origin - c.transform.position;
            float b = N.Vector3.Dot(o, d), disc = b * b - o.LengthSquared() + c.radius * c.radius, t = -b - MathF.Sqrt(disc);
            if (disc < 0f || t < 0f || t > distance) continue;
            distance = t;
            hit.collider = c;
        }
        return hit.collider != null;
    }
}

public static class Debug
{
    // A renderer call: nothing is drawn here.
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Time
{
    /// <summary>
    /// deltaTime is a writable field here, whereas Unity's Time.deltaTime is read-only.
    /// </summary>
    public static float deltaTime;
    public static float timeScale = 1f;
}

/// <summary>
/// There are only three members here, unlike Unity's KeyCode, so their numeric values differ from
/// Unity's.
/// </summary>
public enum KeyCode { Escape, JoystickButton0, JoystickButton5 }

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    /// <summary>
    /// Unity's GetKeyUp is true in the frame the key is released; here it is true in the same
    /// single frame as GetKeyDown.
    /// </summary>
    public static bool GetKeyUp(KeyCode key) => Engine.key == key;
}

public static class Screen
{
    /// <summary>
    /// These are settable fields here, whereas Unity's Screen.width and Screen.height are read-only
    /// properties.
    /// </summary>
    public static int width = 1280, height = 800, sleepTimeout;
}

public static class Application
{
    public static bool isEditor;
    public static void LoadLevel(string name) { Engine.Print("LoadLevel " + name); Engine.pending = name; }
    public static void Quit() { Engine.Print("Quit"); Engine.quit = true; }
    public static void OpenURL(string url) => Engine.Print("OpenURL " + url);
}

public static class GUI
{
    public static Matrix4x4 matrix;
    public static void DrawTexture(Rect r, Texture t) => Draw(r, t.name);
    public static bool Button(Rect r, string text) => Button(r, text, null);
    public static bool Button(Rect r, string text, GUIStyle style)
    {
        Draw(r, style == null ? text : style.name);
        if (Engine.tap == null || !N.Matrix4x4.Invert(matrix.m, out var inverse)) return false;
        var p = N.Vector2.Transform(Engine.tap.Value, inverse);
        if (p.X < r.x || p.Y < r.y || p.X > r.x + r.width || p.Y > r.y + r.height) return false;
        Engine.tap = null;
        return true;
    }
    // Records the draw with its rect on the screen, through the matrix.
    static void Draw(Rect r, string what)
    {
        var a = N.Vector2.Transform(new N.Vector2(r.x, r.y), matrix.m);
        var b = N.Vector2.Transform(new N.Vector2(r.x + r.width, r.y + r.height), matrix.m);
        Engine.draws.Add(FormattableString.Invariant($"{what} ({a.X:0},{a.Y:0} {b.X - a.X:0}x{b.Y - a.Y:0})"));
    }
}
