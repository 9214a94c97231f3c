// Stand-in for the Unity engine (UnityEngine): objects, components, the transform tree and the scene,
// with no rendering, physics or real audio.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public Object()
        {
        }

        /// <summary>
        /// Copies a GameObject's whole tree with its components and puts the copy in the scene.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied in this stub; Unity also instantiates components and
            // other objects.
            GameObject source = original as GameObject;
            if (null == source)
                throw new ArgumentException("only a GameObject can be instantiated here");

            GameObject copy = source.copy();
            copy.name = source.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Takes a GameObject and its children out of their parent and the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Anything but a GameObject is ignored here, and removal is immediate; Unity also
            // destroys components and defers destruction to the end of the frame.
            GameObject target = obj as GameObject;
            if (null == target)
                return;

            target.transform.SetParent(null);
            target.leaveScene();
        }

        /// <summary>
        /// Does nothing in this stub; in Unity the object survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// The components of type T on objects that are in the scene and active.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject obj in GameObject.scene_)
            {
                if (!obj.activeInHierarchy)
                    continue;

                foreach (Component component in obj.components_)
                {
                    if (component is T)
                        found.Add((T)(Object)component);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> scene_ = new List<GameObject>();

        internal List<Component> components_ = new List<Component>();
        bool active_ = true;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool is_rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transform = (Transform)attach(is_rect ? typeof(RectTransform) : typeof(Transform));

            foreach (Type type in components)
            {
                AddComponent(type);
            }
            scene_.Add(this);
        }

        public bool activeSelf
        {
            get { return active_; }
        }

        public bool activeInHierarchy
        {
            get { return active_ && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only stores the flag; Unity also calls OnEnable and OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active_ = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Every object already has its transform, so asking for one returns it.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return transform;

            return attach(type);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components_)
            {
                if (component is T)
                    return (T)(object)component;
            }
            return default(T);
        }

        Component attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components_.Add(component);
            return component;
        }

        internal GameObject copy()
        {
            GameObject obj = (GameObject)MemberwiseClone();
            obj.components_ = new List<Component>();
            foreach (Component component in components_)
            {
                Component copied = component.copy(obj);
                obj.components_.Add(copied);
                if (component == transform)
                    obj.transform = (Transform)copied;
            }
            obj.transform.parent_ = null;
            obj.transform.children_ = new List<Transform>();
            scene_.Add(obj);

            foreach (Transform child in transform.children_)
            {
                child.gameObject.copy().transform.SetParent(obj.transform);
            }
            return obj;
        }

        internal void leaveScene()
        {
            scene_.Remove(this);
            foreach (Transform child in transform.children_)
            {
                child.gameObject.leaveScene();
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

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component copy(GameObject owner)
        {
            Component component = (Component)MemberwiseClone();
            component.gameObject = owner;
            return component;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        internal Transform parent_;
        internal List<Transform> children_ = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parent_; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children_.Count; }
        }

        /// <summary>
        /// Only relinks parent and children; Unity's SetParent by default also changes local
        /// position, rotation and scale to keep the world pose.
        /// </summary>
        public void SetParent(Transform parent)
        {
            if (null != parent_)
                parent_.children_.Remove(this);

            parent_ = parent;
            if (null != parent)
                parent.children_.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children_[index];
        }

        /// <summary>
        /// Follows a path of child names such as "a/b"; null when a step is missing.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children_.Find(child => child.gameObject.name == part);
                if (null == current)
                    return null;
            }
            return current;
        }
    }

    /// <summary>
    /// offsetMin and offsetMax are worked out from anchoredPosition, sizeDelta and pivot, and
    /// setting them moves those, as in Unity.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 offsetMin
        {
            get { return anchoredPosition - scale(sizeDelta, pivot); }
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta = sizeDelta - change;
                anchoredPosition = anchoredPosition + scale(change, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta = sizeDelta + change;
                anchoredPosition = anchoredPosition + scale(change, pivot);
            }
        }

        internal static Vector2 scale(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Takes the screen point into the root canvas (scaled by its CanvasScaler) and then down the
        /// RectTransform chain to rect, by anchors, pivot, sizeDelta and anchoredPosition.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The cam argument is ignored and the result is always true; in Unity the camera is
            // used for camera-space canvases, and the result is false when the point misses the
            // rectangle's plane.
            List<RectTransform> chain = new List<RectTransform>();
            for (Transform t = rect; null != t; t = t.parent)
            {
                chain.Insert(0, (RectTransform)t);
            }

            float factor = scaleFactor(chain[0].GetComponent<CanvasScaler>());
            Vector2 size = new Vector2(Screen.width / factor, Screen.height / factor);
            Vector2 point = new Vector2(screenPoint.x / factor, screenPoint.y / factor) - size * 0.5f;

            for (int i = 1; i < chain.Count; i++)
            {
                RectTransform child = chain[i];
                Vector2 parent_min = RectTransform.scale(size, chain[i - 1].pivot) * -1;
                Vector2 anchor = child.anchorMin + RectTransform.scale(child.anchorMax - child.anchorMin, child.pivot);
                point = point - (parent_min + RectTransform.scale(size, anchor) + child.anchoredPosition);
                size = RectTransform.scale(size, child.anchorMax - child.anchorMin) + child.sizeDelta;
            }
            localPoint = point;
            return true;
        }

        static float scaleFactor(CanvasScaler scaler)
        {
            // Only matchWidthOrHeight is blended here; Unity also honours screenMatchMode Expand
            // and Shrink, and scales by dpi in ConstantPhysicalSize mode.
            if (null == scaler || scaler.uiScaleMode != CanvasScaler.ScaleMode.ScaleWithScreenSize)
                return 1;

            double log_width = Math.Log(Screen.width / scaler.referenceResolution.x, 2);
            double log_height = Math.Log(Screen.height / scaler.referenceResolution.y, 2);
            return (float)Math.Pow(2, log_width + (log_height - log_width) * scaler.matchWidthOrHeight);
        }
    }
}
