// A stand-in for the Unity engine, not Unity: the loaded scene's objects, their components, the
// camera, box colliders and the point raycast.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        SceneManager.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return SceneManager.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    internal bool started;

    // The scripts' message methods are private, so they are called by name, as Unity does.
    internal void SendMessage(string method, params object[] args)
    {
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

public class Transform : Component
{
    public Vector3 position;

    public void Translate(Vector3 t) => position = new Vector3(position.x + t.x, position.y + t.y, position.z + t.z);
}

public class SpriteRenderer : Component
{
    public bool flipX;
}

// Orthographic, of size 5: the screen's height spans 10 world units around the camera.
public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        float unit = 10f / Screen.height;
        Vector3 c = transform.position;
        return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
    }
}

// An axis-aligned box of the given size around its object.
public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;

    internal bool Overlaps(Vector2 centre, Vector2 otherSize)
    {
        Vector3 p = transform.position;
        return Math.Abs(centre.x - p.x) * 2 < size.x + otherSize.x && Math.Abs(centre.y - p.y) * 2 < size.y + otherSize.y;
    }
}

// Carries nothing that the scripts read.
public class Collision2D
{
}

public struct RaycastHit2D
{
    public Collider2D collider;
    public Transform transform => collider.transform;

    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
    // Only a zero direction is cast: the hit is the active collider under the origin.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
    {
        return new RaycastHit2D { collider = ActiveColliders().FirstOrDefault(c => c.Overlaps(origin, Vector2.zero)) };
    }

    internal static Collider2D[] ActiveColliders()
    {
        return SceneManager.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
    }
}
