// Stand-in for the Unity engine: the frame loop, the lifecycle messages, Invoke, coroutines and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public int frame; public float at; public bool done; }
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal const float Early = 1e-4f;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour owner, string name, float at)> invokes = new();
    internal static readonly List<Routine> routines = new();
    internal static int frame;
    static double clock;

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Tick();
    }

    public static void Tick(float dt = 0.02f)
    {
        frame++;
        clock += dt;
        Time.deltaTime = dt;
        Time.time = (float)clock;
        foreach (var b in All<MonoBehaviour>())
            if (b.on && !b.started) { b.started = true; Send(b, "Start"); }
        foreach (var body in All<Rigidbody>()) body.transform.position += body.velocity * dt;
        Physics.Step();
        Message("Update");
        foreach (var invoke in invokes.Where(i => Time.time + Early >= i.at).ToList())
        {
            invokes.Remove(invoke);
            if (!invoke.owner.gameObject.destroyed) Send(invoke.owner, invoke.name);
        }
        foreach (var routine in routines.ToList())
            if (!routine.done && frame > routine.frame && Time.time + Early >= routine.at) Resume(routine);
        routines.RemoveAll(r => r.done);
        foreach (var component in All<Component>()) component.Step(dt);
        Message("LateUpdate");
        if (SceneManager.pending != null) SceneManager.Load();
    }

    public static void Reset()
    {
        Clear();
        Time.time = (float)(clock = 0);
        SceneManager.pending = null;
        Input.held.Clear();
    }

    internal static void Clear()
    {
        foreach (var g in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(g);
        invokes.Clear();
        routines.Clear();
    }

    static void Message(string name)
    {
        foreach (var b in All<MonoBehaviour>())
            if (b.on && b.started) Send(b, name);
    }

    internal static List<T> All<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

    internal static object Send(MonoBehaviour target, string name, object value = null)
    {
        var method = target.GetType().GetMethod(name, Members);
        return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
    }

    internal static void Resume(Routine routine)
    {
        if (!routine.body.MoveNext()) { routine.done = true; return; }
        routine.frame = frame;
        routine.at = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
    }

    internal static void Sync(GameObject g)
    {
        foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
        {
            bool on = g.activeInHierarchy && b.enabled;
            if (on && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (on == b.on) continue;
            b.on = on;
            if (!on) routines.ForEach(r => r.done |= r.owner == b);
            Send(b, on ? "OnEnable" : "OnDisable");
        }
        foreach (var child in g.transform.children.ToList()) Sync(child.gameObject);
    }

    internal static void Kill(GameObject g)
    {
        g.destroyed = true;
        objects.Remove(g);
        foreach (var child in g.transform.children) Kill(child.gameObject);
    }

    internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
    {
        var map = new Dictionary<Object, Object>();
        var copy = Copy(original as GameObject ?? (original as Component).gameObject, map);
        foreach (var (source, target) in map.Where(p => p.Key is Component))
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(Members | BindingFlags.DeclaredOnly).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    var value = field.GetValue(source);
                    field.SetValue(target, value is Object o && map.TryGetValue(o, out var own) ? own : value is Array a ? a.Clone() : value);
                }
        copy.name += "(Clone)";
        if (position != null) (copy.transform.position, copy.transform.rotation) = (position.Value, rotation);
        copy.transform.SetParent(parent);
        return (T)map[original];
    }

    static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
    {
        var g = new GameObject(source.name) { tag = source.tag, active = source.active };
        map[source] = g;
        map[source.transform] = g.transform;
        foreach (var c in source.components.Where(c => c is not Transform))
            map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
        foreach (var child in source.transform.children)
        {
            var t = Copy(child.gameObject, map).transform;
            t.parentTransform = g.transform;
            g.transform.children.Add(t);
        }
        return g;
    }
}
