using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes a click on its object to onClick.
/// </summary>
public class UIEventTrigger : MonoBehaviour, IPointerClickHandler
{
    public delegate void PointerDelegate(PointerEventData eventData);

    public PointerDelegate onClick;

    /// <summary>
    /// The trigger on the component's object, added when there is none.
    /// </summary>
    public static UIEventTrigger Get(Component component)
    {
        UIEventTrigger trigger = component.GetComponent<UIEventTrigger>();
        if (null == trigger)
        {
            trigger = component.gameObject.AddComponent<UIEventTrigger>();
        }
        return trigger;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (null != onClick)
        {
            onClick(eventData);
        }
    }
}
