/*
 * Moves a UI button by inspector-set local offsets for hover and press, plays a click sound and
 * runs its inspector-set click events. The resting local position is captured once in Awake, and
 * every state either offsets from it or returns to it. With autoReset on, the button springs back
 * after each click. With it off, the button stays pressed until Reset is called. A button
 * registers with its group in Awake and notifies the group on every press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnBehaviour : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler {

    [SerializeField]
    Vector3 press;
    [SerializeField]
    Vector3 over;
    [SerializeField]
    UnityEvent OnClick;
    [SerializeField]
    BtnGroup group;
 
    [SerializeField]
    bool autoReset = true;
    [HideInInspector]
    public bool isPressed = false;
    [SerializeField]
    bool pressAtStart;

    RectTransform rectTransform;
    Vector3 originalPosition;
    Vector3 temporalPosition;
    bool pressed;

    void Awake()
    {
        if(group)
            group.AddElement(this);

        rectTransform = GetComponent<RectTransform>();
        originalPosition = rectTransform.position;
        temporalPosition = rectTransform.localPosition;
    }

    void Start()
    {
        if (pressAtStart)
            PressBtn();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The press offset is applied on pointer down, before the click fires, so the button moves
        // at once. The sound is skipped for a button that is already held pressed.
        rectTransform.localPosition = temporalPosition+press;
        if(!isPressed)
            SoundController.Instance.PlaySound("Button");

    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isPressed)
        {
            rectTransform.localPosition = temporalPosition+over;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
       

    }
    public void OnPointerExit(PointerEventData eventData)
    {

        // A latched button (autoReset off and pressed) keeps its pressed offset when the pointer
        // leaves. Any other button returns to rest.
        if(autoReset || !isPressed )
            rectTransform.localPosition = temporalPosition;
        pressed = false;

    }
    public void OnPointerClick(PointerEventData eventData)
    {
        PressBtn();
        if (autoReset)
            Reset();
        pressed = true;
    }

    public void PressBtn()
    {
        isPressed = true;

        rectTransform.localPosition = temporalPosition + press;

        if (group)
            group.ElementClicked(this);

        OnClick.Invoke();
    }


    public void Reset()
    {
        isPressed = false;
        rectTransform.localPosition = temporalPosition;

    }
}
