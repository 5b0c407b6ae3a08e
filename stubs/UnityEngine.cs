// Stand-in for the Unity engine, not the engine: only the parts of UnityEngine that src/ and the start call,
// with the lifecycle and frame loop that src/ relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class GameObject
{
    public static List<GameObject> scene = new();
    public string name;
    public bool activeSelf = true;
    public List<Component> components = new();
    public Transform transform;

    public GameObject(string name, GameObject parent = null)
    {
        this.name = name;
        transform = new Transform { gameObject = this, parent = parent?.transform };
        components.Add(transform);
        parent?.transform.children.Add(transform);
        scene.Add(this);
    }
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        if (activeInHierarchy) (c as MonoBehaviour)?.Enable();
        return c;
    }
    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        if (was != activeInHierarchy) Notify(value);
    }
    void Notify(bool on)
    {
        foreach (var b in components.OfType<MonoBehaviour>().ToList())
            if (on) b.Enable(); else b.Disable();
        foreach (var c in transform.children.ToList())
            if (c.gameObject.activeSelf) c.gameObject.Notify(on);
    }
    // One frame of the engine's loop: Start before a behaviour's first Update, then Update, coroutines and Invoke.
    public static void Frame(float dt)
    {
        Time.deltaTime = dt;
        Time.time += dt;
        Time.frameCount++;
        foreach (var b in scene.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
            b.Step();
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() where T : class =>
        GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
    public List<Transform> children = new();
}

public class MonoBehaviour : Component
{
    bool awake, started;
    List<(IEnumerator it, float at, int frame)> routines = new();
    List<(string name, float at)> invokes = new();

    object Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    internal void Enable()
    {
        if (!awake) Call("Awake");
        awake = true;
        Call("OnEnable");
    }
    internal void Disable()
    {
        routines.Clear();
        Call("OnDisable");
    }
    internal void Step()
    {
        if (!started) Call("Start");
        started = true;
        Call("Update");
        foreach (var r in routines.ToList())
            if (r.frame < Time.frameCount && Time.time >= r.at && routines.Remove(r)) Resume(r.it);
        foreach (var i in invokes.ToList())
            if (Time.time >= i.at && invokes.Remove(i)) Call(i.name);
    }
    void Resume(IEnumerator it)
    {
        if (it.MoveNext())
            routines.Add((it, Time.time + ((it.Current as WaitForSeconds)?.seconds ?? 0), Time.frameCount));
    }
    public void StartCoroutine(string method) => Resume((IEnumerator)Call(method));
    public void Invoke(string method, float delay) => invokes.Add((method, Time.time + delay));
    /// <summary>
    /// Destroy here deactivates the object and removes it at once, unlike Unity, which destroys it
    /// after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject g)
    {
        g.SetActive(false);
        GameObject.scene.Remove(g);
        g.transform.parent?.children.Remove(g.transform);
    }
}

public record WaitForSeconds(float seconds);
public class SerializeField : Attribute { }
/// <summary>
/// This attribute adds nothing here; Unity adds the named component when the script is added.
/// </summary>
public class RequireComponent(Type type) : Attribute { }

public record struct Vector2(float x, float y)
{
    public static Vector2 left => new(-1, 0);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
}
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}
public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color white => new(1, 1, 1);
}

public static class Mathf
{
    public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
}
public static class Time
{
    public static int frameCount;
    public static float deltaTime, time;
}
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
public static class Application
{
    /// <summary>
    /// Here this is a settable field that defaults to the working directory, unlike Unity's
    /// read-only, per-platform path.
    /// </summary>
    public static string persistentDataPath = ".";
}
public static class JsonUtility
{
    static JsonSerializerOptions options = new() { IncludeFields = true };
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}

public class Light : Component { public bool enabled = true; }
public class Sprite { public string name; }
public class AnimationClip { public string name; public float length; }
public class Animation : Component
{
    public List<AnimationClip> clips = new();
    public string playing;
    /// <summary>
    /// Play only records the clip name, which never clears, unlike Unity, where the clip plays and
    /// stops at its end.
    /// </summary>
    public void Play(string clip) => playing = clip;
    public AnimationClip GetClip(string clip) => clips.Find(c => c.name == clip);
}
public class Material
{
    public Dictionary<string, Vector2> offsets = new();
    public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
}
public class MeshRenderer : Component { public Material material = new(); }
public class ParticleSystem : Component
{
    public float duration = 1;
    float started = Time.time;
    /// <summary>
    /// IsAlive is only a timer from construction, unlike Unity's, which checks for live particles.
    /// </summary>
    public bool IsAlive(bool withChildren) => Time.time - started < duration ||
        withChildren && transform.children.Any(c => c.GetComponent<ParticleSystem>()?.IsAlive(true) == true);
}
