// Stand-in for the Unity engine (UnityEngine): GameObject, with components, activation and lookups as Unity has them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool keepOnLoad;
        // A placeholder (scene object of the Player's table, placeholder prefab, filled field) adds what it is asked for.
        internal bool placeholder;
        // A prefab (a Resources asset) lives outside the scene: no lifecycle until it is instantiated.
        internal bool asset;
        // Made by the Player from its scene table.
        internal bool sceneObject;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            asset = asAsset;
            components.Add(new Transform { gameObject = this });
            if (!asset)
                Engine.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public string tag
        {
            get { return objectTag; }
            // Any string is stored here, whereas Unity throws when the tag is not defined in its
            // tag list.
            set { objectTag = value; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || asset || destroyed)
                    return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
                return;
            bool was = activeInHierarchy;
            selfActive = value;
            bool now = activeInHierarchy;
            if (was != now)
                Engine.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component c = components.FirstOrDefault(x => !x.destroyed && type.IsInstanceOfType(x));
            // Unity returns null for a missing component. Here a placeholder object instead
            // creates a component of the requested type and returns it, unless that type is
            // abstract, an interface or not a Component.
            if (c == null && placeholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type))
                c = AddComponent(type);
            return c;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.asset)
                return;
            found.AddRange(go.components.Where(x => !x.destroyed && x is T).Cast<T>());
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, includeInactive, found);
        }

        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.Send(this, methodName, value, true);
        }

        public void BroadcastMessage(string methodName)
        {
            foreach (GameObject go in Engine.Hierarchy(this))
                Engine.Send(go, methodName, null, false);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            foreach (GameObject go in Engine.Hierarchy(this))
                Engine.Send(go, methodName, parameter, true);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                GameObject root = Find(parts[0]);
                Transform t = root == null ? null : root.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.Find(parts[i]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }
}
