// Stands in for the Unity engine: objects, components and messages, no engine behind them. The
// program that does the engine's part sends the messages (Start, Update, ...) itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        private bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Unity runs the destroyed components' OnDestroy; it does so at the frame's end, here at once.
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            List<Component> components = gameObject != null ? new List<Component>(gameObject.components) : new List<Component> { (Component)obj };
            foreach (Component component in components)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                GameObject.Invoke(component, "OnDestroy", null);
            }
            obj.destroyed = true;
        }

        // Unity's ==: a destroyed object equals null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        // Runs the new component's Awake, as Unity does; a Transform takes the place of the old one.
        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            if (component is Transform)
            {
                components.Remove(transform);
                transform = component as Transform;
            }
            components.Add(component);
            // Only Awake is sent here, while Unity also sends OnEnable to an enabled component on
            // an active object.
            Invoke(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            // When no component has the method nothing happens, whereas Unity's SendMessage with
            // its default RequireReceiver logs an error.
            foreach (Component component in new List<Component>(components))
            {
                Invoke(component, methodName, value);
            }
        }

        internal static void Invoke(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Vector3 up { get; set; } = new Vector3(0, 1, 0);

        public Transform parent { get; private set; }

        public void SetParent(Transform parent)
        {
            // Only records the parent, so a child's position does not follow it and Destroy does
            // not reach children, unlike Unity.
            this.parent = parent;
        }
    }

    public class RectTransform : Transform
    {
    }

    // A plain orthographic camera: no renderer, only the mapping between world and screen.
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        public int pixelWidth { get; set; } = 1334;

        public int pixelHeight { get; set; } = 750;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * pixelsPerUnit + pixelWidth / 2f, offset.y * pixelsPerUnit + pixelHeight / 2f, offset.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x - pixelWidth / 2f) * unitsPerPixel, camera.y + (position.y - pixelHeight / 2f) * unitsPerPixel, camera.z + position.z);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Always gives true, with no pivot, rotation or plane test, and cam must not be null
            // here. Unity accepts a null cam for an overlay canvas and returns false when the
            // point misses the rectangle's plane.
            localPoint = cam.ScreenToWorldPoint(screenPoint) - rect.position;
            return true;
        }
    }
}
