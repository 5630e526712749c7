// Stand-in for Unity's GameObject (UnityEngine): components, active state, asset flag, tag, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal string m_Tag = "Untagged";
        internal bool assetRoot;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool register)
        {
            objectName = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (register)
            {
                Engine.Register(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag in this stub, while Unity throws for a tag that is
            // not defined in its tag settings.
            set { m_Tag = value; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        // False for assets (Resources.Add) and everything under them.
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    if (!t.gameObject.m_Active || t.gameObject.assetRoot)
                    {
                        return false;
                    }
                }
                return !destroyed;
            }
        }

        // Active along the transform chain, asset or not (used for the includeInactive searches).
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    if (!t.gameObject.m_Active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
            {
                return;
            }
            m_Active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            Behaviour b = c as Behaviour;
            if (b != null && !destroyed)
            {
                Engine.behaviours.Add(b);
                Engine.UpdateState(b);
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

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            if (includeInactive || ActiveInTree)
            {
                CollectInChildren(this, includeInactive, list);
            }
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.m_Active)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                CollectInChildren(child.gameObject, includeInactive, list);
            }
        }

        /// <summary>
        /// This walk checks every ancestor whatever its active state, whereas Unity's
        /// GetComponentInParent without includeInactive returns only components on active
        /// GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        // This object and its active descendants.
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            List<GameObject> targets = new List<GameObject>();
            targets.Add(this);
            foreach (Transform child in transform.children)
            {
                CollectActive(child.gameObject, targets);
            }
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (!go.destroyed && Engine.Send(go, methodName, parameter))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        static void CollectActive(GameObject go, List<GameObject> list)
        {
            if (!go.m_Active)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectActive(child.gameObject, list);
            }
        }

        // Resources.Add: the hierarchy leaves the scene and becomes a prefab asset, silently.
        internal void MakeAsset()
        {
            transform.AttachRaw(null);
            assetRoot = true;
            foreach (Behaviour b in GetComponentsInChildren<Behaviour>(true))
            {
                b.enabledState = false;
                Engine.StopCoroutines(b);
            }
        }
    }
}
