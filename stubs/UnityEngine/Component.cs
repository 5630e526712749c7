// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): the script base classes,
// enabled state and coroutines; the engine (Engine.cs) calls their life cycle methods by reflection.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject
        {
            get { return gameObjectRef; }
            internal set { gameObjectRef = value; }
        }

        public Transform transform
        {
            // A destroyed component keeps gameObjectRef, so transform, GetComponent and
            // GetComponentsInChildren still answer here; Unity throws MissingReferenceException
            // when these are used on a destroyed component.
            get { return gameObjectRef.transform; }
        }

        internal override string GetName()
        {
            return gameObjectRef != null ? gameObjectRef.name : objectName;
        }

        internal override void SetName(string value)
        {
            if (gameObjectRef != null)
            {
                gameObjectRef.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return gameObjectRef.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectRef.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        internal bool awoken;
        internal bool started;
        internal bool enabledState;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                // Engine.UpdateState never calls OnEnable, so turning enabled on runs no OnEnable
                // in this stub, unlike Unity, which calls OnEnable when a behaviour becomes
                // enabled on an active object.
                Engine.UpdateState(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !destroyed && gameObjectRef.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        // Starts the IEnumerator method of that name (any visibility, no parameter).
        public Coroutine StartCoroutine(string methodName)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                {
                    return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
                }
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
