// Stand-in for the Unity engine: objects, components and the live scene, only as far as src/ and play/ use them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Gone(a) && Gone(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject o)
                GameObject.scene.Remove(o);
        }

        // Copies the object with its components; their references to other objects are shared.
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.activeSelf = original.activeSelf;
            return copy;
        }

        // The components of type T on the live, active objects, as an array.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component { }

    public class Collider2D : Component { }

    public class GameObject : Object
    {
        // The objects of the scene that is loaded now.
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SetActive(bool value) => activeSelf = value;

        // Calls the method of that name, private ones too, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Transform : Component
    {
        Vector3 angles;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Each angle is kept in [0, 360), as the engine reports it.
        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float a) => (a % 360 + 360) % 360;

        public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
}
