/*
 * Logs when an item is dropped on this object while the pointer lies outside its screen rectangle.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ItemDropHandler : MonoBehaviour, IDropHandler
{
    public void OnDrop(PointerEventData eventData)
    {
        if(!RectTransformUtility.RectangleContainsScreenPoint(this.transform as RectTransform, Input.mousePosition))
        {
            Debug.Log("Drop Item");
        }
    }
}
