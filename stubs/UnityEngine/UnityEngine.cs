// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Objects join Engine.live only when made during a scene build or by Instantiate; any others, such
/// as the host's prefabs, stay invisible to searches and updates.
/// </summary>
public class SerializeField : Attribute { }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

public class Object
{
    public string name;
    /// <summary>
    /// A component counts as destroyed only when its game object is. In Unity, a component removed
    /// on its own also tests false.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null && !(o as GameObject ?? ((Component)o).gameObject).dead;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var map = new Dictionary<Object, Object>();
        GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name, true);
            map[source] = copy;
            foreach (Component component in source.components) { map[component] = copy.Add(component.Copy()); }
            copy.transform.up = parent;
            parent?.children.Add(copy.transform);
            foreach (Transform child in source.transform.children) { Copy(child.gameObject, copy.transform); }
            return copy;
        }
        GameObject root = Copy(original as GameObject ?? (original as Component).gameObject, null);
        root.name += "(Clone)";
        root.transform.position = position;
        foreach (MonoBehaviour script in map.Values.OfType<MonoBehaviour>())
        {
            // Only non-public fields are remapped to the copies, and the rotation is ignored;
            // Unity also remaps serialized public fields and applies the rotation.
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.GetValue(script) is Object own && map.TryGetValue(own, out Object copy)) { field.SetValue(script, copy); }
            }
        }
        return (T)map[original];
    }

    /// <summary>
    /// Only game objects can be destroyed here, since a component fails the cast; Unity would
    /// remove just that component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Engine.time + t));

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.live.SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal readonly bool inScene;
    internal bool dead;
    public Transform transform => (Transform)components[0];

    public GameObject(string name = "GameObject") : this(name, Engine.building) => AddComponent<Transform>();

    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        this.inScene = inScene;
        if (inScene) { Engine.live.Add(this); }
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        if (inScene && component is MonoBehaviour script) { Engine.fresh.Add(script); }
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string method, object arg = null)
    {
        // A message that no component takes is dropped silently, whereas Unity's default
        // SendMessage logs an error.
        foreach (Component component in components.ToArray()) { Engine.Send(component, method, arg); }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal virtual Component Copy() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public record WaitForSeconds(float seconds);

public class Transform : Component
{
    internal Vector3 local;
    internal Transform up;
    internal List<Transform> children = new();
    public Quaternion rotation;

    public Vector3 position
    {
        // Parent rotation and scale play no part here, unlike Unity.
        get => up == null ? local : up.position + local;
        set => local = up == null ? value : value - up.position;
    }

    public Transform parent
    {
        get => up;
        set
        {
            Vector3 world = position;
            up?.children.Remove(this);
            up = value;
            up?.children.Add(this);
            position = world;
        }
    }

    public int childCount => children.Count(child => child);
    public void Translate(Vector3 move) => position += move;
    internal IEnumerable<Transform> Tree => children.SelectMany(child => child.Tree).Prepend(this);

    internal override Component Copy()
    {
        var copy = (Transform)base.Copy();
        copy.children = new();
        return copy;
    }
}

public class SpriteRenderer : Component { public Color color = Color.white; }

public class Collider2D : Component
{
    public Vector2 size = new(1, 1);

    internal bool Reaches(Vector3 point, Vector2 otherSize)
    {
        Vector3 centre = transform.position;
        return Math.Abs(point.x - centre.x) * 2 < size.x + otherSize.x && Math.Abs(point.y - centre.y) * 2 < size.y + otherSize.y;
    }
}

public class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();
    /// <summary>
    /// This is a fixed division by 100, whereas Unity's result depends on the camera.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 screen) => new(screen.x / 100, screen.y / 100, screen.z);
}

public class Animator : Component
{
    public Dictionary<string, bool> bools = new();
    public List<string> triggers = new();
    List<ClipEvent> events = new();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    /// <summary>
    /// Triggers are never cleared here; Unity resets one once a transition uses it.
    /// </summary>
    public void SetTrigger(string name) => triggers.Add(name);
    public void AddEvent(string state, string method, object arg, float period) => events.Add(new(state, method, arg, period));

    internal void Play()
    {
        foreach (ClipEvent clip in events)
        {
            bool playing = clip.state == null ? !bools.ContainsValue(true) : GetBool(clip.state);
            if (!playing) { clip.due = null; }
            else if (clip.due == null || Engine.time >= clip.due - Engine.slack)
            {
                clip.due = (clip.due ?? Engine.time) + clip.period;
                gameObject.SendMessage(clip.method, clip.arg);
            }
        }
    }

    internal override Component Copy()
    {
        var copy = (Animator)base.Copy();
        copy.bools = new(bools);
        copy.triggers = new(triggers);
        copy.events = events.Select(clip => clip with { due = null }).ToList();
        return copy;
    }
}

record ClipEvent(string state, string method, object arg, float period) { public double? due; }

public record struct Vector2(float x, float y)
{
    public static Vector2 left => new(-1, 0);
    public static Vector2 right => new(1, 0);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion { public static Quaternion identity => default; }

public record struct Color(float r, float g, float b, float a)
{
    public static Color white => new(1, 1, 1, 1);
    public override string ToString() => $"({r * 255:0},{g * 255:0},{b * 255:0})";
}

public record struct Color32(byte r, byte g, byte b, byte a)
{
    public static implicit operator Color(Color32 c) => new(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
}

public static class Input { public static Vector3 mousePosition; }
public static class Time { public static readonly float deltaTime = 0.02f; }
public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }
public static class Application { public static void Quit() => Engine.quit = true; }

public static class Mathf
{
    public const float Epsilon = float.Epsilon;
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}
