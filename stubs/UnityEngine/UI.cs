// Stand-in for the Unity engine's UI parts (UnityEngine.UI, .U2D, .EventSystems, .Events): components
// that hold their values and events that call their listeners; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Only AddListener and Invoke exist here; Unity's UnityEvent also has RemoveListener and
    /// RemoveAllListeners.
    /// </summary>
    public class UnityEvent
    {
        List<UnityAction> listeners_ = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners_.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners_.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick { get; private set; } = new Events.UnityEvent();

        /// <summary>
        /// A copy starts with no listeners of its own.
        /// </summary>
        internal override Component copy(GameObject owner)
        {
            Button button = (Button)base.copy(owner);
            button.onClick = new Events.UnityEvent();
            return button;
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight,
            Expand,
            Shrink
        }

        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        internal List<Sprite> sprites_ = new List<Sprite>();

        /// <summary>
        /// The atlas's sprite of that name, or null.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            return sprites_.Find(sprite => sprite.name == name);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
