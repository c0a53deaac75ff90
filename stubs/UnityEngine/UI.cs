// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems,
// Canvas and CanvasGroup): the UI components as plain holders of their values, and UnityEvent,
// which calls its listeners: those added in code and the persistent calls an asset binds (a
// target object and a method name, as Unity's inspector binds them). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A call bound in the asset: the method of that name on the target object (a component, or a GameObject's first component that has it); a target outside the prefab is the scene's object of targetType.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string targetType;
        public string methodName;
        public string argument;

        internal void Invoke(object value)
        {
            Object target = this.target ?? (targetType != null ? Object.FindObjectOfType(AssetLoader.FindType(targetType)) : null);
            if (target == null)
            {
                Debug.LogError("UnityEvent: no " + targetType + " for " + methodName);
                return;
            }
            IEnumerable<Component> receivers = target is GameObject go ? go.components : new[] { (Component)target };
            foreach (Component c in receivers)
            {
                // One argument at most, as the inspector binds; further parameters must be optional.
                var method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Skip(1).All(p => p.IsOptional));
                if (method == null) continue;
                var parameters = method.GetParameters();
                object[] args = parameters.Select(p => p.DefaultValue).ToArray();
                if (args.Length > 0 && (value != null || argument != null || !parameters[0].IsOptional)) args[0] = value ?? ConvertArgument(parameters[0].ParameterType);
                method.Invoke(c, args);
                return;
            }
            Debug.LogError("UnityEvent: no method " + methodName + " on " + target.name);
        }

        private object ConvertArgument(Type type)
        {
            if (argument == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum) return Enum.Parse(type, argument);
            return Convert.ChangeType(argument, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public int GetPersistentEventCount() { return persistentCalls.Count; }

        protected void InvokePersistent(object value)
        {
            foreach (PersistentCall call in persistentCalls.ToArray()) call.Invoke(value);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { (listeners ?? (listeners = new List<UnityAction>())).Add(call); }
        public void RemoveListener(UnityAction call) { listeners?.Remove(call); }
        public void RemoveAllListeners() { listeners?.Clear(); }

        public void Invoke()
        {
            InvokePersistent(null);
            if (listeners != null) foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { (listeners ?? (listeners = new List<UnityAction<T0>>())).Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners?.Remove(call); }
        public void RemoveAllListeners() { listeners?.Clear(); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            if (listeners != null) foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public GameObject selectedObject;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        public InputButton button;
        public int pointerId;
        public GameObject pointerPress;
        public GameObject pointerDrag;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>
        /// This stub's EventSystem never makes itself current, unlike Unity, where an enabled
        /// EventSystem is set as current.
        /// </summary>
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        /// <summary>
        /// Always false in this stub, unlike Unity, which reports whether the pointer is over a UI
        /// object.
        /// </summary>
        public bool IsPointerOverGameObject() { return false; }
    }
}

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool overrideSorting;
        public float scaleFactor = 1f;

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which brings every canvas's layout up to date.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    /// <summary>
    /// Plain values in this stub: alpha, interactable and blocksRaycasts reach no child, unlike
    /// Unity, which applies the group to the graphics and selectables under it.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public class CanvasRenderer : Component
    {
        private float alpha = 1f;

        public void SetAlpha(float value) { alpha = value; }
        public float GetAlpha() { return alpha; }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>A graphic brings its CanvasRenderer, as Unity's requires one.</summary>
        internal override void OnAttached()
        {
            if (gameObject.GetComponent<CanvasRenderer>() == null) gameObject.AddComponent<CanvasRenderer>();
        }

        /// <summary>
        /// Sets the color's alpha at once in this stub, ignoring duration and time scale, unlike
        /// Unity, which fades the CanvasRenderer's alpha over the duration and leaves color as it
        /// is.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
        /// <summary>
        /// Sets color at once in this stub, ignoring duration, time scale and useAlpha, unlike
        /// Unity, which tweens the CanvasRenderer's color and leaves color unchanged.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { color = targetColor; }
        /// <summary>
        /// Empty in this stub, unlike Unity, which marks the graphic's layout, vertices and
        /// material for rebuild.
        /// </summary>
        public virtual void SetAllDirty() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public bool resizeTextForBestFit;
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod;
        public int fillOrigin;
        public bool fillClockwise = true;
        public bool preserveAspect;
        private float fill = 1f;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

        /// <summary>
        /// Empty in this stub, unlike Unity, which resizes the rect to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        public bool interactable = true;
        public Graphic targetGraphic;
        public Transition transition = Transition.ColorTint;
        public SpriteState spriteState;

        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

        /// <summary>
        /// Ignores any CanvasGroup here, unlike Unity, where a non-interactable parent group makes
        /// the selectable non-interactable.
        /// </summary>
        public bool IsInteractable() { return interactable && enabled; }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Not Unity's: a tap on the button, as the user's. It clicks only where Unity's event system
        /// would: an interactable, enabled button on an active object, that its graphic or a child's
        /// takes the tap on (enabled and a raycast target; a button whose asset gives it no graphic
        /// has its blank art), and that no raycast target stretched over its parent (a blocking panel
        /// or overlay) is drawn over. Returns whether it clicked.
        /// </summary>
        public bool Press()
        {
            if (!IsInteractable() || !gameObject.activeInHierarchy || !Reached()) return false;
            onClick.Invoke();
            return true;
        }

        private bool Reached()
        {
            if (GetComponent<Graphic>() != null && !gameObject.GetComponentsInChildren<Graphic>().Any(TakesTaps)) return false;
            // Drawn as Unity draws its canvases: by sorting order, then in hierarchy order (the roots as
            // they came into the scene, each parent below its children).
            var drawn = new List<Transform>();
            foreach (GameObject root in GameObject.SceneObjects.Where(go => go.transform.parent == null)) Draw(root.transform, drawn);
            Func<Transform, (int, int)> depth = t => (SortingOrder(t), drawn.IndexOf(t));
            (int, int) mine = depth(transform);
            return !Object.FindObjectsOfType<Graphic>().Any(g => TakesTaps(g) && g.rectTransform.anchorMin == Vector2.zero
                && g.rectTransform.anchorMax == Vector2.one && depth(g.transform).CompareTo(mine) > 0 && !g.transform.IsChildOf(transform));
        }

        /// <summary>The sorting order of the canvas that draws the object: the root's, or a nested one that overrides it.</summary>
        private static int SortingOrder(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && (canvas.overrideSorting || t.parent == null)) return canvas.sortingOrder;
            }
            return 0;
        }

        private static bool TakesTaps(Graphic g) { return g.enabled && g.raycastTarget && g.gameObject.activeInHierarchy; }

        private static void Draw(Transform t, List<Transform> drawn)
        {
            drawn.Add(t);
            foreach (Transform child in t.children) Draw(child, drawn);
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float current;
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        public RectTransform fillRect;
        public RectTransform handleRect;

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue { get { return Mathf.InverseLerp(minValue, maxValue, current); } set { this.value = Mathf.Lerp(minValue, maxValue, value); } }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float current;
        public float size = 0.2f;
        public int numberOfSteps;
        public RectTransform handleRect;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get { return current; }
            // numberOfSteps is not applied in this stub, unlike Unity, which rounds the value to
            // that many steps when it is above one.
            set { float v = Mathf.Clamp01(value); if (v == current) return; current = v; onValueChanged.Invoke(v); }
        }
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public bool inertia = true;
        public Vector2 velocity;
        /// <summary>
        /// Independent fields in this stub, unlike Unity, where normalizedPosition is the pair of
        /// the horizontal and vertical positions and setting one moves the content.
        /// </summary>
        public Vector2 normalizedPosition;
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition;
    }

    public class Mask : EventSystems.UIBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class LayoutElement : EventSystems.UIBehaviour
    {
        public float preferredWidth;
        public float preferredHeight;
    }

    /// <summary>
    /// Layout groups here only hold spacing and arrange no children, unlike Unity's, which position
    /// and size them.
    /// </summary>
    public class HorizontalLayoutGroup : EventSystems.UIBehaviour
    {
        public float spacing;
    }

    public class VerticalLayoutGroup : EventSystems.UIBehaviour
    {
        public float spacing;
    }

    public class GridLayoutGroup : EventSystems.UIBehaviour
    {
        public Vector2 cellSize;
        public Vector2 spacing;
    }

    public class ContentSizeFitter : EventSystems.UIBehaviour
    {
    }

    public class GraphicRaycaster : EventSystems.UIBehaviour
    {
    }
}
