// Stand-in of the Unity engine (GameObject, Component, Transform, RectTransform): a plain object tree
// with no rendering. Positions are the parent's position plus the local position.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { owner = this });
            Host.roots.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Awake runs on the components that become active for the first time.</summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Host.AwakeTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            Component c = AddComponent(typeof(T));
            if (activeInHierarchy)
            {
                Host.AwakeComponent(c);
            }
            return (T)c;
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            return c;
        }

        /// <summary>The first component assignable to T, a subclass counting too.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>This object and its descendants, skipping inactive objects.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                Collect(this, found);
            }
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.active)
                {
                    Collect(child.gameObject, found);
                }
            }
        }

        /// <summary>
        /// An active object by name, or by a path "A/B" whose last names match the object and its
        /// parents; a leading "/" asks for a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] names = name.TrimStart('/').Split('/');
            foreach (GameObject go in Host.ActiveObjects())
            {
                Transform t = go.transform;
                int i = names.Length - 1;
                while (i >= 0 && t != null && t.name == names[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!name.StartsWith("/") || t == null))
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? Host.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this);
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Detach();
            parentTransform = newParent;
            if (newParent == null)
            {
                Host.roots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        internal void Detach()
        {
            if (parentTransform == null)
            {
                Host.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = null;
        }

        /// <summary>A descendant by path of child names; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string childName in path.Split('/'))
            {
                t = t.children.Find(c => c.name == childName);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine to its first yield at once; the frame loop goes on with it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Host.Step(coroutine);
            return coroutine;
        }

        /// <summary>Starts the IEnumerator method of this name, private ones too.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)Host.FindMethod(GetType(), methodName).Invoke(this, new[] { value }));
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutine.stopped = true;
            Host.coroutines.Remove(coroutine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped;
        internal int resumeFrame;
        internal double resumeTime;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
