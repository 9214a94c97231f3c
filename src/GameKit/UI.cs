using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace GameKit
{
    /// <summary>
    /// A canvas with its scaler; views are parented under its transform.
    /// </summary>
    public class UIRoot
    {
        public RectTransform transform;
        public Canvas canvas;
        public CanvasScaler scaler;

        public static UIRoot Create(string name)
        {
            UIRoot root = new UIRoot();
            GameObject obj = new GameObject(name, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
            root.transform = obj.GetComponent<RectTransform>();
            root.canvas = obj.GetComponent<Canvas>();
            root.scaler = obj.GetComponent<CanvasScaler>();
            return root;
        }
    }

    /// <summary>
    /// A screen: builds its root in init and lays it out in autoLayout.
    /// </summary>
    public class UIView
    {
        public RectTransform root;

        public virtual void init()
        {
        }

        public virtual void autoLayout()
        {
        }

        public virtual void colour()
        {
        }

        public virtual void localization()
        {
        }
    }

    /// <summary>
    /// A screen's controller: drives one main view under a UIRoot; a hidden view waits 450 units below.
    /// </summary>
    public class UIController : IUpdate
    {
        public bool locked { get; set; }
        public UIRoot ui_root;
        public UIView main_view;

        public static T Create<T>(UIRoot root) where T : UIController, new()
        {
            T controller = new T();
            controller.ui_root = root;
            controller.init();
            return controller;
        }

        public virtual void init()
        {
        }

        public T createMainView<T>() where T : UIView, new()
        {
            T view = new T();
            view.init();
            ui_root.transform.AddChild(view.root);
            view.autoLayout();
            main_view = view;
            return view;
        }

        /// <summary>
        /// Puts the root back to y 0, sliding when anim; activating it is left to the caller.
        /// </summary>
        public virtual void show(bool anim = false, float duration = 0)
        {
            if (anim)
            {
                main_view.root.DOAnchorPosY(0, duration);
            }
            else
            {
                main_view.root.setAnchoredPositionY(0);
            }
        }

        /// <summary>
        /// Slides the root down to y -450 and then deactivates it, or deactivates it at once.
        /// </summary>
        public virtual void hide(bool anim = false, float duration = 0)
        {
            if (anim)
            {
                main_view.root.DOAnchorPosY(-450, duration).OnComplete(main_view.root.gameObject.UnActively);
            }
            else
            {
                main_view.root.gameObject.UnActively();
            }
        }

        public virtual void update(float dt)
        {
        }

        public virtual void fixedUpdate(float dt)
        {
        }

        public virtual void enable()
        {
            locked = false;
        }

        public virtual void disable()
        {
            locked = true;
        }
    }

    /// <summary>
    /// Hands the engine's pointer events on as callbacks; while disabled it gets none.
    /// </summary>
    public class UIEventListener : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public Callback<PointerEventData> onPointerDown;
        public Callback<PointerEventData> onDrag;
        public Callback<PointerEventData> onPointerUp;

        public static UIEventListener Get(GameObject obj)
        {
            UIEventListener listener = obj.GetComponent<UIEventListener>();
            if (null == listener)
            {
                listener = obj.AddComponent<UIEventListener>();
            }
            return listener;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (null != onPointerDown) onPointerDown(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (null != onDrag) onDrag(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (null != onPointerUp) onPointerUp(eventData);
        }
    }

    public enum UIAnchor
    {
        TopCenter,
        StretchStretch
    }

    public enum UIPivot
    {
        MiddleCenter
    }

    public static class RectTransformExten
    {
        public static RectTransform setAnchor(this RectTransform rect, UIAnchor anchor)
        {
            if (anchor == UIAnchor.TopCenter)
            {
                rect.anchorMin = new Vector2(0.5f, 1);
                rect.anchorMax = new Vector2(0.5f, 1);
            }
            else
            {
                rect.anchorMin = new Vector2(0, 0);
                rect.anchorMax = new Vector2(1, 1);
            }
            return rect;
        }

        public static RectTransform setPivot(this RectTransform rect, UIPivot pivot)
        {
            rect.pivot = new Vector2(0.5f, 0.5f);
            return rect;
        }

        /// <summary>
        /// Insets the edges from the anchors: left and bottom move in, top and right move back.
        /// </summary>
        public static RectTransform setPading(this RectTransform rect, float left, float top, float right, float bottom)
        {
            rect.offsetMin = new Vector2(left, bottom);
            rect.offsetMax = new Vector2(-right, -top);
            return rect;
        }

        public static void Reset(this RectTransform rect)
        {
            rect.localScale = Vector3.one;
            rect.anchoredPosition = Vector2.zero;
        }

        public static void setAnchoredPositionX(this RectTransform rect, float x)
        {
            Vector2 pos = rect.anchoredPosition;
            pos.x = x;
            rect.anchoredPosition = pos;
        }

        public static void setAnchoredPositionY(this RectTransform rect, float y)
        {
            Vector2 pos = rect.anchoredPosition;
            pos.y = y;
            rect.anchoredPosition = pos;
        }
    }
}
