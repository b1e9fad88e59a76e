// Stand-in for the Unity engine: the members the scripts use, a frame loop and box physics.
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class VectorMembers
{
    extension(Vector3 v)
    {
        public float y => v.Y;
        public float z => v.Z;
        public static Vector3 zero => default;
    }
}

public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion identity => default;

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = q.eulerAngles * (MathF.PI / 180);
        return Vector3.Transform(v, System.Numerics.Quaternion.CreateFromYawPitchRoll(r.Y, r.X, r.Z));
    }
}

public record struct Ray(Vector3 origin, Vector3 direction);

public record struct RaycastHit(Vector3 point, Transform transform);

public static class Mathf
{
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
}

public static class Time
{
    /// <summary>
    /// This stub fixes the step at 0.02 s, whereas Unity's deltaTime is the measured length of the
    /// last frame.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    public static Quaternion rotation => new(new(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)));
    public static Vector3 insideUnitSphere => Vector3.Normalize(new(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f))) * Range(0f, 1f);
}

public static class Input
{
    public static bool mouseButton, lastMouseButton;
    public static Vector3 mousePosition;
    public static bool GetMouseButton(int button) => mouseButton;
    public static bool GetMouseButtonDown(int button) => mouseButton && !lastMouseButton;
    public static bool GetMouseButtonUp(int button) => !mouseButton && lastMouseButton;
}

public static class Application
{
    public static void OpenURL(string url) => Console.WriteLine(url);
}

public class Object
{
    public string name;
    internal bool dead;
    public static implicit operator bool(Object o) => o != null && !o.dead;
    public static void Destroy(Component o) => Engine.doomed.Add(o);
    public static T FindObjectOfType<T>() => Engine.All<T>().FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        // Components are copied shallowly, so their references still point at the original's
        // objects, whereas Unity remaps references within the cloned hierarchy.
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        (copy.transform.children, copy.transform.parent, copy.transform.position, copy.transform.rotation) = (new(), parent, position, rotation);
        foreach (var child in original.transform.children)
        {
            Instantiate(child.gameObject, position + child.localPosition, child.rotation, copy.transform);
        }
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => (Transform)gameObject.components[0];
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class GameObject : Component
{
    public string tag;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        (this.name, gameObject) = (name, this);
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Vector3 localPosition, localScale = Vector3.One;
    public Quaternion rotation;
    public Vector3 forward => rotation * Vector3.UnitZ;
    public int childCount => children.Count;

    /// <summary>
    /// Only the parent's position is added here; its rotation and scale are ignored and rotation is
    /// never combined with the parent's, unlike Unity's world values.
    /// </summary>
    public Vector3 position
    {
        get => parent ? parent.position + localPosition : localPosition;
        set => localPosition = parent ? value - parent.position : value;
    }

    public Vector3 localEulerAngles
    {
        get => rotation.eulerAngles;
        set => rotation.eulerAngles = value;
    }

    public Transform parent
    {
        get;
        set
        {
            var keep = position;
            field?.children.Remove(this);
            field = value;
            value?.children.Add(this);
            position = keep;
        }
    }
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Only non-public methods are found, so a public Start or Update is never called, unlike in
    /// Unity.
    /// </summary>
    internal object Send(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);

    public void StartCoroutine(string method)
    {
        var routine = (IEnumerator)Send(method);
        // Each later step runs one frame after the last, whatever the routine yields, whereas
        // Unity waits on values such as WaitForSeconds.
        routine.MoveNext();
        Engine.routines.Add(routine);
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
}

public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = Vector3.One;
}

public class Renderer : Component
{
    public Material[] materials;
}

public class Material : Object
{
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class Camera : Component
{
    /// <summary>
    /// With no object tagged MainCamera this throws, where Unity returns null.
    /// </summary>
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 point) => new(transform.position, transform.rotation * new Vector3(point.X - 400, point.Y - 300, 519.6f));
}

public static class Physics
{
    static HashSet<(Collider, Collider)> inside = new();

    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        direction = Vector3.Normalize(direction);
        foreach (var box in Engine.All<Collider>())
        {
            var a = (box.transform.position - box.size / 2 - origin) / direction;
            var b = (box.transform.position + box.size / 2 - origin) / direction;
            Vector3 near = Vector3.Min(a, b), far = Vector3.Max(a, b);
            // An origin inside a box gives a hit at distance 0 in this stub, whereas Unity ignores
            // colliders that contain the ray's origin.
            var enter = new[] { near.X, near.Y, near.Z, 0 }.Max();
            if (enter <= new[] { far.X, far.Y, far.Z, maxDistance }.Min())
            {
                maxDistance = enter;
                hit = new(origin + direction * enter, box.transform);
            }
        }
        return hit.transform != null;
    }

    static bool Overlap(Collider a, Vector3 position, Collider b) => Vector3.Abs(position - b.transform.position) * 2 - a.size - b.size is { X: < 0, Y: < 0, Z: < 0 };

    internal static void Step()
    {
        var colliders = Engine.All<Collider>();
        foreach (var body in Engine.All<Rigidbody>().Where(b => !b.isKinematic))
        {
            var own = body.GetComponent<Collider>();
            body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
            var next = body.transform.position + body.velocity * Time.deltaTime;
            var blocked = own && colliders.Any(c => c != own && !c.isTrigger && !c.GetComponent<Rigidbody>() && Overlap(own, next, c));
            (body.velocity, body.transform.position) = blocked ? (default, body.transform.position) : (body.velocity, next);
        }
        var now = colliders.SelectMany(own => colliders.Where(t => t != own && t.isTrigger && Overlap(own, own.transform.position, t)).Select(t => (own, t))).ToHashSet();
        foreach (var (own, trigger) in now.Except(inside))
        {
            // Only the trigger's scripts are told, and no Rigidbody is required, whereas Unity
            // needs a Rigidbody on one side and messages both objects.
            trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter", own));
        }
        inside = now;
    }
}

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<Component> doomed = new();
    internal static List<IEnumerator> routines = new();
    static HashSet<MonoBehaviour> started = new();
    internal static List<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

    public static void Frame()
    {
        All<MonoBehaviour>().Where(started.Add).ToList().ForEach(b => b.Send("Start"));
        Physics.Step();
        All<MonoBehaviour>().Where(started.Contains).ToList().ForEach(b => b.Send("Update"));
        routines.RemoveAll(r => !r.MoveNext());
        doomed.ForEach(Kill);
        doomed.Clear();
        Input.lastMouseButton = Input.mouseButton;
    }

    internal static void Clear()
    {
        objects.ToList().ForEach(Kill);
        routines.Clear();
    }

    static void Kill(Component o)
    {
        o.dead = true;
        o.gameObject.components.Remove(o);
        if (o == o.gameObject)
        {
            foreach (var part in o.GetComponentsInChildren<Component>())
            {
                part.dead = part.gameObject.dead = true;
                objects.Remove(part.gameObject);
            }
            o.transform.parent = null;
        }
    }
}
