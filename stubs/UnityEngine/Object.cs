// Stands in for the Unity engine: objects, components and transforms, written from what src/ and
// the start call. No renderer; a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool Dead => false;

        static bool IsNull(Object o) => (object)o == null || o.Dead;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the whole object into the scene. Public fields keep the original's values, as
        /// the inspector's do; other fields start fresh.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component part in source.components)
            {
                if (part is Transform) continue;
                Component clone = copy.Add((Component)Activator.CreateInstance(part.GetType()));
                foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(clone, field.GetValue(part));
            }
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, started;

        internal override bool Dead => destroyed;

        /// <summary>A prefab is made outside the scene: it gets no calls and Find does not see it.</summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component part)
        {
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        /// <summary>Calls a message by name on every script of a live object, as Unity does.</summary>
        internal void Send(string message, params object[] args)
        {
            if (destroyed) return;
            foreach (Component part in components.ToArray())
                if (part is MonoBehaviour)
                    part.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(part, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        internal override bool Dead => gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public void Translate(float x, float y, float z) => Translate(x, y, z, Space.Self);

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                // Along the object's own axes, turned about z only: the scripts rotate in the plane.
                double angle = rotation.eulerAngles.z * Math.PI / 180;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                (x, y) = (x * cos - y * sin, x * sin + y * cos);
            }
            position += new Vector3(x, y, z);
        }

        public void Rotate(float x, float y, float z)
        {
            rotation.eulerAngles += new Vector3(x, y, z);
        }
    }
}
