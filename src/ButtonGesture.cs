/*
 * Marks a UI area as a drop target for a drag gesture. Enter and exit track whether the pointer is
 * over it. When the gesture manager reports a finished drag while it is hovered, it reports its
 * type with a value of 1.0 to the base manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonGesture : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler, IPointerDownHandler{

    [SerializeField]
    string type;
    bool overMe = false;
    [SerializeField]
    GestureUI gestureManager;

    private void Start()
    {
        gestureManager.OnDragFinished += DragFinished;
    }

    public void DragFinished()
    {
        if (overMe)
        {
            BaseManager.Instance.OnGestureCompleted(1.0f, type);
            overMe = false;

        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        overMe = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        overMe = false;
    }

}
