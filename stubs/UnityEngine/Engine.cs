// A stand-in for the Unity engine, not Unity: vectors, time, randomness, the log, saved settings,
// the screen and touches of a 1080 x 1920 phone, and the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 zero => new Vector2(0, 0);

    public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// Kept in memory only.
public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();

    public static void SetInt(string key, int value) => ints[key] = value;
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
}

public static class Screen
{
    public static int width => 1080;
    public static int height => 1920;
}

public enum TouchPhase { Began, Moved }

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

public static class Input
{
    // The host adds a frame's touches; the player loop clears them at the frame's end.
    public static readonly List<Touch> touches = new();

    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];
}

public static class PlayerLoop
{
    static HashSet<(Collider2D, Collider2D)> touching = new();

    // Runs one frame of the given length in seconds.
    public static void RunFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        MonoBehaviour[] behaviours = SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        // Each behaviour gets Awake and Start back to back, before the next behaviour's Awake;
        // Unity first calls Awake on every object of a loaded scene, then Start on each before its
        // first Update.
        foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.SendMessage("Awake");
            b.SendMessage("Start");
        }
        foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeSelf))
        {
            b.SendMessage("Update");
        }
        SendCollisions();
        Input.touches.Clear();
        SceneManager.LoadPending();
    }

    // Each pair of active colliders that starts to overlap tells the behaviours of both objects.
    static void SendCollisions()
    {
        Collider2D[] colliders = Physics2D.ActiveColliders();
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                // Any two colliders raise messages here, and only Enter ones, while Unity needs a
                // Rigidbody2D on one of them and also sends Stay and Exit.
                if (a.Overlaps(b.transform.position, b.size) && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Send(a, b);
                    Send(b, a);
                }
            }
        }
        touching = now;
    }

    static void Send(Collider2D to, Collider2D other)
    {
        bool trigger = to.isTrigger || other.isTrigger;
        foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>())
        {
            b.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D());
        }
    }
}
