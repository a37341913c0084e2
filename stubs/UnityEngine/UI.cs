// Stand-in of the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): nothing is drawn; clicks are Invoke calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            // Unlike Unity, which keeps the event system on the event data, this stub drops the
            // argument.
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /// <summary>Its place among the active Graphics under its root, depth-first; -1 when not active.</summary>
        public int depth
        {
            get
            {
                Transform root = transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                return Array.IndexOf(root.GetComponentsInChildren<Graphic>(), this);
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        private readonly UnityEvent clickEvent = new UnityEvent();

        /// <summary>The host clicks a button with onClick.Invoke().</summary>
        public UnityEvent onClick
        {
            get { return clickEvent; }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : Behaviour
    {
        /// <summary>Set by the host.</summary>
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; set; }

        /// <summary>The active Graphics whose rect holds the point, topmost (later in hierarchy order) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Unlike Unity, which clears the list first, this stub puts its hits ahead of whatever
            // the list already holds.
            foreach (Object found in Object.FindObjectsOfType(typeof(Graphic)))
            {
                Graphic g = (Graphic)found;
                Vector3 centre = g.transform.position;
                Vector2 half = ((RectTransform)g.transform).sizeDelta * 0.5f;
                if (g.enabled && Math.Abs(eventData.position.x - centre.x) <= half.x && Math.Abs(eventData.position.y - centre.y) <= half.y)
                {
                    raycastResults.Insert(0, new RaycastResult { gameObject = g.gameObject });
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>At the end of the frame the scene's builder replaces the current scene's objects.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.RequestLoad(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }

        internal static void RaiseLoaded(string sceneName)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(new Scene { name = sceneName }, LoadSceneMode.Single);
            }
        }

        internal static void ClearLoaded()
        {
            sceneLoaded = null;
        }
    }
}
