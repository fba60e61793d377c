// Stands in for Unity's object model (Object, GameObject, components, assets). No physics, no renderer.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool destroyed;

        /// <summary>
        /// Destroying a GameObject destroys its components and takes it out of the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
                SceneManager.objects.Remove(go);
            }
        }

        /// <summary>
        /// A new GameObject with the original's name, active state and a copy of each component.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name);
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var clone = (Component) c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        // Unity's null rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public Transform transform => GetComponent<Transform>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => (T) components.Find(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    /// <summary>
    /// Records the force and the torque received; nothing is simulated.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 force;
        public Vector3 torque;

        public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);

        public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);
    }

    /// <summary>
    /// A blank placeholder texture: only its name tells it apart.
    /// </summary>
    public class Texture2D : Object { }

    public class TerrainLayer : Object
    {
        public Texture2D diffuseTexture;
    }
}
