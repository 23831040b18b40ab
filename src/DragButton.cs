using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI area that reports the finger's drags over it (the host or a test drags, as a click is made).
/// </summary>
public class DragButton : Selectable
{
    public event Action<Vector2> OnDragEvent;

    public void Drag(Vector2 _delta)
    {
        if (interactable && OnDragEvent != null)
        {
            OnDragEvent(_delta);
        }
    }
}
