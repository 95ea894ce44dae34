// Stand-in for the Unity engine: particle systems, audio, the animator, input and cameras, run by timers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }

public class ParticleSystem : Component
{
    [SerializeField] float duration = 1;
    [SerializeField] ParticleSystemStopAction stopAction;
    float left;
    public bool isPlaying { get; private set; }
    public MainModule main => new() { system = this };

    public struct MainModule
    {
        internal ParticleSystem system;
        public ParticleSystemStopAction stopAction { get => system.stopAction; set => system.stopAction = value; }
    }

    public void Play()
    {
        if (!isPlaying) left = duration;
        isPlaying = true;
    }

    internal override void Step(float dt)
    {
        if (!isPlaying || (left -= dt) > Engine.Early) return;
        isPlaying = false;
        if (stopAction == ParticleSystemStopAction.Callback) gameObject.SendMessage("OnParticleSystemStopped");
    }
}

public class AudioClip : Object
{
    public float length { get; private set; }
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new() { name = name, length = (float)lengthSamples / frequency };
}

public class AudioSource : Behaviour
{
    public AudioClip clip, lastOneShot;
    public float volume = 1;
    float left;
    public bool isPlaying => left > Engine.Early;
    public void Play() => left = clip == null ? 0 : clip.length;
    public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    internal override void Step(float dt) => left -= dt;
}

public class Animator : Behaviour
{
    public string lastTrigger;
    public List<(string trigger, float seconds, string method)> events = new();
    readonly List<(string trigger, float at, string method)> pending = new();
    public void AddEvent(string trigger, float seconds, string method) => events.Add((trigger, seconds, method));

    public void SetTrigger(string name)
    {
        lastTrigger = name;
        if (!pending.Any(p => p.trigger == name)) pending.AddRange(events.Where(e => e.trigger == name).Select(e => (name, Time.time + e.seconds, e.method)));
    }

    internal override void Step(float dt)
    {
        foreach (var due in pending.Where(p => Time.time + Engine.Early >= p.at).ToList())
        {
            pending.Remove(due);
            gameObject.SendMessage(due.method);
        }
    }
}

public class Camera : Behaviour
{
    public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
}

public static class Input
{
    internal static readonly Dictionary<string, int> held = new();
    public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
    public static bool GetButtonDown(string buttonName) => held.TryGetValue(buttonName, out int frame) && frame == Engine.frame;

    public static void Hold(string buttonName, bool down)
    {
        if (!down) held.Remove(buttonName);
        else held.TryAdd(buttonName, Engine.frame + 1);
    }
}
