/*
 * Shows a button cluster where the pointer goes down and keeps a line target under the dragging
 * pointer. On release it snaps the target back, resets the line, hides the cluster and raises
 * OnDragFinished.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class GestureUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerEnterHandler
{
    [SerializeField]
    private RectTransform buttonsContainer;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private RectTransform lineTarget;
    [SerializeField]
    private LineDrawing line;

    public delegate void PointerUp();

    public event PointerUp OnDragFinished;

    // Start is called before the first frame update
    void Start()
    {
        buttonsContainer.gameObject.SetActive(false);
        // Both start at the same point, so the line has no length until a drag.
        lineTarget.position = buttonsContainer.position;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonsContainer.position = eventData.position;
        lineTarget.position = buttonsContainer.position;
        buttonsContainer.gameObject.SetActive(true);
        animator.Play("ButtonsAppear");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        lineTarget.position = buttonsContainer.position;
        line.Reset();
        buttonsContainer.gameObject.SetActive(false);
        // The null check skips the call when nothing has subscribed, since invoking a null event
        // would throw.
        if (OnDragFinished != null)
        {
            OnDragFinished();
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        lineTarget.position = eventData.position;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }


}
