/*
 * Tells input handlers whether the current mouse or touch position is over any UI element, so
 * clicks on the interface can be kept from reaching the scene below.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UIClick : MonoBehaviour
{
    public static bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition =
            new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position =
            new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        // RaycastAll collects every raycaster hit at that point; any hit at all counts as being
        // over UI.
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
