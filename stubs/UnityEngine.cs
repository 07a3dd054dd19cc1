// Stand-in for the Unity engine, which can't run here: only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    /// <summary>
    /// Destroying a Component here only flags it, and it stays in its GameObject's list and keeps
    /// getting Start and Update; Unity removes the component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));

    /// <summary>
    /// Children are not copied and no Awake runs, unlike Unity, which clones the whole hierarchy
    /// and wakes the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
        clone.components.Clear();
        foreach (Component c in original.components)
        {
            clone.Add((Component)c.MemberwiseClone());
        }
        return clone;
    }
}

// The scene and its player loop: Unity's part, which the example and tests drive.
public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();

    public static void Reset()
    {
        objects.Clear();
        destroys.Clear();
        Time.time = 0;
    }

    /// <summary>
    /// Only the object's own activeSelf counts, so an inactive parent does not stop its children
    /// here as it does in Unity.
    /// </summary>
    internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

    public static void Step(float dt)
    {
        Time.deltaTime = dt;
        Time.time += dt;
        var scripts = Active<MonoBehaviour>();
        foreach (MonoBehaviour s in scripts.Where(s => !s.started))
        {
            s.started = true;
            s.Call("Start");
        }
        // FixedUpdate runs exactly once per Step, with that step's dt, not on Unity's separate
        // fixed timestep.
        scripts.ForEach(s => s.Call("FixedUpdate"));
        scripts.ForEach(s => s.Call("Update"));
        foreach (UI.Graphic g in scripts.OfType<UI.Graphic>().Where(g => g.dirty))
        {
            g.dirty = false;
            g.Call("OnPopulateMesh", g.mesh);
        }
        foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
        {
            destroys.Remove(d);
            d.obj.destroyed = true;
            if (d.obj is GameObject go)
            {
                objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf { get; internal set; } = true;
    public Transform transform;
    internal readonly List<Component> components = new List<Component>();

    // A RectTransform in the list takes the place of the Transform, as in Unity.
    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        Engine.objects.Add(this);
        Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
        foreach (Type t in types.Where(t => t != typeof(RectTransform)))
        {
            Add((Component)Activator.CreateInstance(t));
        }
    }

    internal void Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        if (c is Transform t)
        {
            transform = t;
        }
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null)
            {
                return c;
            }
        }
        return default;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    // Unity finds Start, Update and the rest by name, private or not.
    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// Translation only.
public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Vector3 TransformPoint(Vector3 point) => position + point;
}

public class RectTransform : Transform
{
}

public struct Vector2
{
    public float x, y;
    public static Vector2 zero => new Vector2(0, 0);

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}

public static class Time
{
    public static float deltaTime;
    public static float time;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Input
{
    public static Vector3 mousePosition;
}

// There is no animation data: the clip length is set on the animator.
public class Animator : Component
{
    public float clipLength;

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = clipLength };
}

public struct AnimatorStateInfo
{
    public float length;
}

public class Collider2D : Component
{
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

public struct ContactFilter2D
{
}

public static class Physics2D
{
    /// <summary>
    /// The filter is ignored and only circle colliders are tested, unlike Unity, which applies the
    /// filter and checks every 2D collider shape.
    /// </summary>
    public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D contactFilter, List<Collider2D> results)
    {
        results.Clear();
        foreach (CircleCollider2D c in Engine.Active<CircleCollider2D>())
        {
            Vector3 d = c.transform.position - point;
            if (d.x * d.x + d.y * d.y <= (radius + c.radius) * (radius + c.radius))
            {
                results.Add(c);
            }
        }
        return results.Count;
    }
}

// Orthographic, looking along +z; a screen point's z is its depth from the camera.
public class Camera : Component
{
    public float orthographicSize = 5;
    public int pixelWidth = 800, pixelHeight = 600;

    public static Camera main => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == "MainCamera")?.GetComponent<Camera>();

    float pixelsPerUnit => pixelHeight / (2 * orthographicSize);

    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        Vector3 d = p - transform.position;
        return new Vector3(d.x * pixelsPerUnit + pixelWidth / 2f, d.y * pixelsPerUnit + pixelHeight / 2f, d.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 p) =>
        transform.position + new Vector3((p.x - pixelWidth / 2f) / pixelsPerUnit, (p.y - pixelHeight / 2f) / pixelsPerUnit, p.z);
}

public enum RenderMode
{
    ScreenSpaceOverlay,
    ScreenSpaceCamera
}

public class Canvas : Component
{
    public RenderMode renderMode;
    public Camera worldCamera;
}

public class CanvasRenderer : Component
{
}

// For an overlay canvas (no camera) screen pixels are its world units.
public static class RectTransformUtility
{
    public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
        cam == null ? new Vector2(worldPoint.x, worldPoint.y) : cam.WorldToScreenPoint(worldPoint);

    /// <summary>
    /// Always returns true, whereas Unity returns false when the screen point's ray misses the
    /// rectangle's plane.
    /// </summary>
    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
    {
        Vector3 world = cam == null ? screenPoint : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
        localPoint = world - rect.position;
        return true;
    }
}

public struct UIVertex
{
    public Vector3 position;
    public Color color;
    /// <summary>
    /// Its colour is all zeros here, unlike Unity's simpleVert, which is white.
    /// </summary>
    public static readonly UIVertex simpleVert;
}

public class SerializeField : Attribute
{
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    /// <summary>
    /// Does nothing: the GameObject constructor adds no required components, unlike Unity.
    /// </summary>
    public RequireComponent(Type requiredComponent)
    {
    }
}
