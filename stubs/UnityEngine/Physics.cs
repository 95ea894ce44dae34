// Stand-in for the Unity engine: axis-aligned box colliders, rigidbodies, the character controller and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public bool isTrigger, enabled = true;
    internal virtual Vector3 half => Vector3.zero;

    internal bool Touches(Vector3 center, Vector3 extent, float skin)
    {
        for (int i = 0; i < 3; i++)
            if (MathF.Abs(transform.position[i] - center[i]) >= half[i] + extent[i] + skin) return false;
        return true;
    }
}

public class BoxCollider : Collider
{
    public Vector3 size = new(1, 1, 1);
    internal override Vector3 half => new(transform.localScale.x * size.x / 2, transform.localScale.y * size.y / 2, transform.localScale.z * size.z / 2);
}

public class CharacterController : Collider
{
    public float radius = 0.5f, height = 2;
    internal override Vector3 half => new(radius, height / 2, radius);
    public bool isGrounded { get; private set; }

    public void Move(Vector3 motion)
    {
        float bottom = transform.position.y - height / 2;
        transform.position += motion;
        isGrounded = false;
        foreach (var other in Engine.All<Collider>())
        {
            if (other.gameObject == gameObject || !other.enabled || other.isTrigger || !Touches(other.transform.position, other.half, 0.01f)) continue;
            float top = other.transform.position.y + other.half.y;
            if (motion.y <= 0 && bottom >= top - 0.01f)
            {
                transform.position = new(transform.position.x, top + height / 2, transform.position.z);
                isGrounded = true;
            }
            gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = other });
        }
    }
}

public class Rigidbody : Component { public Vector3 velocity; }
public class ControllerColliderHit { public Collider collider; }
public struct ContactPoint { public Vector3 point, normal; }
public class Collision { public Collider collider; public ContactPoint[] contacts; }

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new();

    internal static void Step()
    {
        var colliders = Engine.All<Collider>().Where(c => c.enabled).ToList();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Touches(colliders[j].transform.position, colliders[j].half, 0)) now.Add((colliders[i], colliders[j]));
        var entered = now.Except(touching).ToList();
        touching = now;
        foreach (var (a, b) in entered)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTriggerEnter", b);
                Send(b, "OnTriggerEnter", a);
            }
            else if (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
            {
                Send(a, "OnCollisionEnter", Hit(a, b));
                Send(b, "OnCollisionEnter", Hit(b, a));
            }
        }
    }

    static Collision Hit(Collider self, Collider other) => new()
    {
        collider = other,
        contacts = new[] { new ContactPoint { point = (self.transform.position + other.transform.position) / 2, normal = (self.transform.position - other.transform.position).normalized } }
    };

    static void Send(Collider receiver, string message, object value)
    {
        if (receiver.gameObject.activeInHierarchy) receiver.gameObject.SendMessage(message, value);
    }

    public static bool Raycast(Ray ray, float maxDistance)
    {
        var boxes = Engine.All<BoxCollider>().Where(box => box.enabled && !box.isTrigger).ToList();
        for (float distance = 0; distance <= maxDistance; distance += 0.05f)
            if (boxes.Any(box => box.Touches(ray.origin + ray.direction * distance, Vector3.zero, 0))) return true;
        return false;
    }
}
