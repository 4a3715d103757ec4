// A plain stand-in for the Unity engine, not the engine itself: objects, components and the
// scene's objects, holding only what the game's scripts and their host call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            // The object compares equal to null at once here, while Unity keeps it until after the
            // current Update loop.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                Engine.scene.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
                foreach (GameObject child in Engine.scene.FindAll(o => ReferenceEquals(o.transform.parent, g.transform)))
                {
                    Destroy(child);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        // Copies a prefab with its components and their field values; the clone wakes at once.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied in this stub; Unity also accepts a component and
            // clones its whole object.
            GameObject source = original as GameObject;
            GameObject g = new GameObject(source.name + "(Clone)");
            g.tag = source.tag;
            g.transform.position = position;
            g.transform.rotation = rotation;
            g.transform.localScale = source.transform.localScale;
            // Only this object's own components are copied, shallowly, and no children, while
            // Unity clones the whole hierarchy.
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)c.MemberwiseClone();
                    copy.gameObject = g;
                    if (copy is MonoBehaviour m)
                    {
                        m.awoken = false;
                        m.started = false;
                    }
                    g.components.Add(copy);
                }
            }
            g.SetActive(source.activeSelf);
            return g as T;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Engine.scene)
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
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

        internal bool Call(string methodName, object value, bool withValue)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return false;
            }
            object[] args = m.GetParameters().Length == 0 || !withValue ? null : new[] { value };
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
    }

    public class Collider : Component
    {
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project, as its FindGameObjectsWithTag also does.
        /// </summary>
        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value && Engine.loaded)
            {
                // Only this object's own scripts wake, even under an inactive parent, while Unity
                // wakes exactly the scripts that become active in the hierarchy, children
                // included.
                Wake();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (Engine.loaded && active)
            {
                Wake();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                received |= c.Call(methodName, value, true);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void Wake()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && !m.awoken && !m.destroyed)
                {
                    m.awoken = true;
                    m.Call("Awake", null, false);
                }
            }
        }
    }
}
