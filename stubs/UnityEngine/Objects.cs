// Stand-in for the Unity engine: objects, game objects, components, transforms and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
    public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, position, rotation);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null, default);
    public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.All<T>().ToArray();
    public static void Destroy(Object obj)
    {
        if (obj is not GameObject g) return;
        Engine.Kill(g);
        Engine.Sync(g);
        g.transform.parentTransform?.children.Remove(g.transform);
    }
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal bool active = true, destroyed;
    internal readonly List<Component> components = new();
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = Attach(new Transform());
        Engine.objects.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) { active = value; Engine.Sync(this); }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    public bool CompareTag(string tag) => this.tag == tag;
    public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

    Component Add(Type type)
    {
        foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (!components.Any(required.type.IsInstanceOfType)) Add(required.type);
        var component = Attach((Component)Activator.CreateInstance(type));
        Engine.Sync(this);
        return component;
    }

    internal T Attach<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value = null)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Send(behaviour, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    internal virtual void Step(float dt) { }

    public T GetComponentInParent<T>()
    {
        for (var t = transform; t != null; t = t.parent)
            if (t.GetComponent<T>() is T found) return found;
        return default;
    }
}

public class Behaviour : Component { public bool enabled = true; }

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1, 1);
    public Quaternion rotation = Quaternion.identity;
    internal Transform parentTransform;
    internal readonly List<Transform> children = new();

    public Transform parent => parentTransform;
    public Transform GetChild(int index) => children[index];
    public int childCount => children.Count;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;

    public Vector3 forward
    {
        get => rotation * Vector3.forward;
        set { if (value.magnitude > 0) rotation = Quaternion.LookRotation(value); }
    }

    public void SetParent(Transform newParent)
    {
        parentTransform?.children.Remove(this);
        parentTransform = newParent;
        newParent?.children.Add(this);
        Engine.Sync(gameObject);
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started, on;
    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
    public void StopCoroutine(string methodName) => Engine.routines.ForEach(r => r.done |= r.owner == this && r.name == methodName);

    public void StartCoroutine(string methodName)
    {
        var routine = new Engine.Routine { owner = this, name = methodName, body = (IEnumerator)Engine.Send(this, methodName) };
        Engine.routines.Add(routine);
        Engine.Resume(routine);
    }
}

public class WaitForSeconds(float seconds) { internal readonly float seconds = seconds; }
public class WaitForEndOfFrame { }
