/*
 * A ScrollRect whose begin, end and drag handlers are overridden with empty bodies, so pointer
 * drags never move the content.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomScrollView : ScrollRect
{
    public override void OnBeginDrag(PointerEventData eventData)
    {
        
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        
    }

    public override void OnDrag(PointerEventData eventData)
    {
        
    }
}
