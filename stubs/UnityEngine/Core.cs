// A plain stand-in for the Unity engine: the objects, components and values that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        // An active copy of original, with copies of its components, in the loaded scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.layer = original.layer;
            foreach (var component in original.components.Skip(1))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        // Made in the loaded scene, as in Unity.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // On screen only while it and each of its parents are active.
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Transform parent;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    // A blank placeholder for the art: only its name.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    // A box of the size that the scene sets, centred on its object.
    public class Collider : Component
    {
        public Vector3 size;
    }

    // Falls with gravity.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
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

        public Vector2 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y);
                return length > 0.0f ? new Vector2(x / length, y / length) : new Vector2(0.0f, 0.0f);
            }
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0.0f);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Rotation is not modelled.
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // True only in the frame after the key is pressed.
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static float GetAxisRaw(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0.0f;
        }

        // What the player does: a key pressed now is down in the next frame, an axis is held until changed.
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is left out.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        // The maximum is included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }

    public struct LayerMask
    {
        // The 32 layer names that Unity keeps in the project's settings; the scenes set them.
        public static readonly string[] layerNames = new string[32];

        public static string LayerToName(int layer)
        {
            return layerNames[layer] ?? "";
        }
    }

    public static class Debug
    {
        // To standard error, apart from what the screen shows.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
