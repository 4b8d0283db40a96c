// A plain stand-in for Unity's UI, events, event system and scene manager, and for TextMeshPro:
// only what the game calls, plus ExecuteEvents for the host to send pointer events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
    }

    /// <summary>Dragging moves the handle: the pointer's x across the rect's width sets the value.</summary>
    public class Scrollbar : Behaviour, UnityEngine.EventSystems.IDragHandler
    {
        float current;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Clamped to 0..1; each change raises onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, 0, 1);
                if (clamped == current)
                    return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }

        /// <summary>
        /// This stub maps the pointer's x across the full width around the transform; Unity's
        /// scrollbar also uses its direction and handle size when dragging.
        /// </summary>
        public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            float width = Mathf.Max(1, ((RectTransform)transform).sizeDelta.x);
            value = (eventData.position.x - transform.position.x) / width + 0.5f;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
    }

    public delegate void EventFunction<T>(T handler, PointerEventData eventData);

    /// <summary>The host's part: sends an event to the handlers on one object, as the event system would.</summary>
    public static class ExecuteEvents
    {
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, e) => h.OnPointerDown(e);
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, e) => h.OnPointerUp(e);
        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, e) => h.OnPointerEnter(e);
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, e) => h.OnPointerExit(e);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick(e);
        public static readonly EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag(e);

        public static bool Execute<T>(GameObject target, PointerEventData eventData, EventFunction<T> functor)
        {
            bool handled = false;
            // Only enabled Behaviours get the event here, while Unity also sends it to a handler
            // component that is not a Behaviour.
            foreach (Component component in target.components.ToArray())
                if (component is T handler && component is Behaviour behaviour && behaviour.enabled && !component.destroyed && target.activeInHierarchy)
                {
                    handled = true;
                    try
                    {
                        functor(handler, eventData);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                    }
                }
            return handled;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }

        internal static void RaiseLoaded(Scene scene)
        {
            // As in the engine, an exception is logged and skips the handlers after it.
            try
            {
                sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
