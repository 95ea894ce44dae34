// Stand-in for the Unity engine: vectors, rotations, Mathf, Random, Time, Debug, Application and the script attributes.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 right => new(1, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator *(float f, Vector3 a) => a * f;
    public static Vector3 operator /(Vector3 a, float f) => new(a.x / f, a.y / f, a.z / f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new(0, 0, 0, 1);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = 2 * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        var a = axis.normalized * MathF.Sin(angle * MathF.PI / 360);
        return new(a.x, a.y, a.z, MathF.Cos(angle * MathF.PI / 360));
    }
    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = forward.normalized;
        return AngleAxis(MathF.Atan2(f.x, f.z) * 180 / MathF.PI, Vector3.up) * AngleAxis(-MathF.Asin(Math.Clamp(f.y, -1, 1)) * 180 / MathF.PI, Vector3.right);
    }
}

public struct Ray
{
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public static float Sqrt(float f) => MathF.Sqrt(f);
}

public static class Random
{
    static System.Random random = new(0);
    public static void InitState(int seed) => random = new(seed);
    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = Range(0, 2 * MathF.PI), distance = MathF.Sqrt(Range(0f, 1f));
            return new(distance * MathF.Cos(angle), distance * MathF.Sin(angle));
        }
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static int targetFrameRate;
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public class SerializeField : Attribute { }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class CreateAssetMenuAttribute : Attribute { public string menuName; }
public class RequireComponent(Type type) : Attribute { public Type type = type; }
