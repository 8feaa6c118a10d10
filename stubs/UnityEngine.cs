// Stand-in for the Unity engine, not Unity: only the members that the scripts in src/ call, plus the
// few that the host (the example and the tests) needs to build a scene. No physics, rendering or scene
// loading: the host builds each scene's objects, moves bodies and sends the messages itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A GameObject leaves the scene with its children; a component leaves its GameObject.</summary>
        public static void Destroy(Object obj)
        {
            // Removal here is immediate, so the object leaves GameObject.all at once; Unity's
            // Destroy waits until after the current frame's update loop.
            if (obj is GameObject gameObject)
                gameObject.Remove();
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }

        /// <summary>Copies a GameObject with its components and children; references inside the copy
        /// point at the copy, as in Unity.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = ((GameObject)original).Copy(map);
            foreach (var component in map.Values.OfType<Component>())
                component.Remap(map);
            copy.name = original.name + "(Clone)";
            // The copy is always made active in this stub, unlike Unity, which keeps the
            // original's active state, so an inactive prefab gives an inactive copy there.
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>The active ones, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Any GameObject is marked here, child or root; Unity applies DontDestroyOnLoad only to
        /// root GameObjects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            // MemberwiseClone copies every field, private and non-serialized ones included;
            // Unity's Instantiate copies only serialized fields and leaves the rest at their
            // initial values.
            return (Component)MemberwiseClone();
        }

        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var type = GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
                    if (field.GetValue(this) is Object value && map.TryGetValue(value, out var copy))
                        field.SetValue(this, copy);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
            return new Coroutine();
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        /// <summary>First active GameObject of that name, in creation order.</summary>
        public static GameObject Find(string name)
        {
            // Only exact names match in this stub; Unity's Find also takes a slash-separated path
            // through the hierarchy.
            return all.FirstOrDefault(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // A UI object's Transform is a RectTransform, as the editor makes it.
            if (typeof(T).Namespace == "UnityEngine.UI" && !(transform is RectTransform))
                components[0] = transform = new RectTransform { gameObject = this };
            // No Awake is called on the new script here; Unity calls Awake inside AddComponent
            // when the GameObject is active.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, with no OnEnable or OnDisable calls, which Unity makes
            // when activity changes.
            activeSelf = value;
        }

        /// <summary>Calls the method on every script of the object, enabled or not, as Unity sends
        /// collision, trigger and mouse messages.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // The call goes ahead even on an inactive GameObject, and a missing method is silently
            // skipped; Unity sends no messages to inactive objects and by default logs an error
            // when no script has the method.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, value);
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void Remove()
        {
            foreach (Transform child in transform)
                child.gameObject.Remove();
            // The parent link is kept, so a destroyed child still reads its world position.
            transform.parent?.children.Remove(transform);
            all.Remove(this);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            copy.components.Clear();
            foreach (var component in components)
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
                if (clone is MonoBehaviour script)
                    script.started = false;
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.children = new List<Transform>();
            copy.transform.Attach(null);
            foreach (Transform child in transform)
                child.gameObject.Copy(map).transform.Attach(copy.transform);
            return copy;
        }
    }

    /// <summary>World position is the parent's plus localPosition; scale and rotation are kept as
    /// values and not carried to children.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation.eulerAngles = rotation.eulerAngles + eulers;
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation)
        {
            // The offset is added to localPosition unrotated; Unity's Translate by default moves
            // along the object's own rotated axes.
            localPosition = localPosition + translation;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left { get { return new Vector2(-1f, 0f); } }

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    /// <summary>Keeps Euler angles, which Transform.Rotate adds to.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }
    }

    /// <summary>Not clamped.</summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color blue { get { return new Color(0f, 0f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    /// <summary>No motion is integrated: the host moves bodies and sends the collision messages.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool freezeRotation;
        public float gravityScale = 1f;
        public bool isKinematic;

        public Vector2 position { get { return transform.position; } }

        /// <summary>An impulse on a body of mass 1.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public Material material;
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out var value) && value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return GameObject.all.Where(gameObject => gameObject.tag == "MainCamera" && gameObject.activeInHierarchy)
                    .Select(gameObject => gameObject.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);
            }
        }

        /// <summary>A 1:1 orthographic view: the ray starts at the screen point, at the camera's z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z));
        }
    }

    /// <summary>Points along +z.</summary>
    public struct Ray
    {
        Vector3 origin;

        public Ray(Vector3 origin)
        {
            this.origin = origin;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + new Vector3(0f, 0f, distance);
        }
    }

    /// <summary>The host sets the mouse position and marks a button released for the current frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static readonly HashSet<int> released = new HashSet<int>();

        public static bool GetMouseButtonUp(int button)
        {
            return released.Contains(button);
        }

        public static void ReleaseMouseButton(int button)
        {
            released.Add(button);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Values live in memory for the run; a missing key gives 0, 0f or "".</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var value) && value is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out var value) && value is float f ? f : 0f;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out var value) && value is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        /// <summary>
        /// Nothing is written here, so values last only for the run; Unity's Save writes the
        /// preferences to disk.
        /// </summary>
        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads no scene: it destroys every root GameObject not kept by DontDestroyOnLoad,
        /// and the host builds the next scene's objects.</summary>
        public static void LoadLevel(string name)
        {
            // The name changes and the old objects go at once in this stub; Unity finishes the
            // load on a later frame, so the old scene's objects are still there until then.
            loadedLevelName = name;
            foreach (var gameObject in GameObject.all.Where(gameObject => gameObject.transform.parent == null && !gameObject.kept).ToList())
                Object.Destroy(gameObject);
        }
    }
}
