// Stand-in for Unity's own part, the host: the live scene, a builder per scene name (scene files are
// not written), one frame at a time with its timers and coroutines, input for the next frame, and the
// screen and the device printed as text, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public static class Engine
{
    public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    public static readonly List<GameObject> live = new List<GameObject>();
    public static readonly List<Timer> timers = new List<Timer>();
    public static string level;
    public static bool quit;
    public static KeyCode? key;
    public static N.Vector2? tap;
    internal static string pending;
    internal static double time, fixedTime;
    internal static readonly List<string> draws = new List<string>();
    static string lastDraws;

    // An Invoke, InvokeRepeating (rate 0 or more) or a coroutine, due at a scaled time.
    public sealed class Timer
    {
        public MonoBehaviour behaviour;
        public string method;
        public IEnumerator coroutine;
        public double due;
        public float rate;
    }

    public static void Print(string line) => Console.WriteLine(line);

    // Prints the line where the value changes, and gives the new value.
    internal static T Changed<T>(T old, T value, string line)
    {
        if (!Equals(old, value)) Print(line);
        return value;
    }

    public static void Load(string name)
    {
        live.Clear();
        timers.Clear();
        level = name;
        lastDraws = null;
        if (builders.TryGetValue(name, out var build)) build();
        else Print("LoadLevel: no scene named " + name);
    }

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        time += Time.deltaTime;
        var fresh = All<MonoBehaviour>().Where(b => !b.started).ToList();
        foreach (var b in fresh)
        {
            b.started = true;
            Call(b, "Awake", out _);
        }
        foreach (var b in fresh)
            if (Call(b, "Start", out var result) && result is IEnumerator co) Resume(new Timer { behaviour = b, coroutine = co });
        // FixedUpdate steps of 0.02 s catch up with the scaled time: none in a shorter frame, several
        // in a longer one, each with deltaTime 0.02.
        float frame = Time.deltaTime;
        for (Time.deltaTime = 0.02f; fixedTime + Time.deltaTime <= time; fixedTime += Time.deltaTime) Each("FixedUpdate");
        Time.deltaTime = frame;
        Each("Update");
        foreach (var t in timers.Where(t => t.due <= time).ToList())
        {
            if (!live.Contains(t.behaviour.gameObject)) timers.Remove(t);
            else if (t.coroutine != null) Resume(t);
            else
            {
                Call(t.behaviour, t.method, out _);
                if (t.rate < 0f) timers.Remove(t);
                else t.due += t.rate;
            }
        }
        draws.Clear();
        foreach (var b in All<MonoBehaviour>().Where(b => b.started))
        {
            GUI.matrix = Matrix4x4.identity;
            Call(b, "OnGUI", out _);
        }
        var drawn = string.Join(" | ", draws);
        if (drawn != lastDraws) Print("GUI " + (drawn == string.Empty ? "(nothing)" : drawn));
        lastDraws = drawn;
        key = null;
        tap = null;
        if (pending != null)
        {
            var name = pending;
            pending = null;
            Load(name);
        }
    }

    static void Each(string method)
    {
        foreach (var b in All<MonoBehaviour>().Where(b => b.started)) Call(b, method, out _);
    }

    static void Resume(Timer t)
    {
        timers.Remove(t);
        if (!t.coroutine.MoveNext()) return;
        t.due = time + (t.coroutine.Current is WaitForSeconds w ? w.seconds : 0f);
        timers.Add(t);
    }

    internal static List<T> All<T>() => live.SelectMany(g => g.components).OfType<T>().ToList();

    internal static void Remove(GameObject g)
    {
        live.Remove(g);
        foreach (var child in g.transform.children) Remove(child.gameObject);
    }

    // Calls a method by name, as Unity calls its messages; false where the object has none.
    internal static bool Call(object target, string method, out object result)
    {
        var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        result = m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        return m != null;
    }
}
