using UnityEngine;

/// <summary>
/// Turns a shown model about the vertical axis: on its own while autoRotation is on, and by the
/// finger's drags over its drag area. It turns about its pivot, or about the centre of its parts.
/// </summary>
public class OrbitalObject : MonoBehaviour
{
    public bool autoRotation;
    public float autoRotationSpeed = 20f;
    public float degreesPerDragPixel = 0.5f;

    private DragButton btn;
    private bool aroundCenterOfMass;

    public DragButton Btn
    {
        get { return btn; }
        set
        {
            if (btn != null)
            {
                btn.OnDragEvent -= HandleOnDrag;
            }
            btn = value;
            if (btn != null)
            {
                btn.OnDragEvent += HandleOnDrag;
            }
        }
    }

    public void ToggleRotateAroundPivot()
    {
        aroundCenterOfMass = false;
    }

    public void ToggleRotateArroundCenterOfMass()
    {
        aroundCenterOfMass = true;
    }

    private void Update()
    {
        if (autoRotation)
        {
            Turn(autoRotationSpeed * Time.deltaTime);
        }
    }

    private void OnDestroy()
    {
        Btn = null;
    }

    private void HandleOnDrag(Vector2 _delta)
    {
        if (enabled)
        {
            Turn(-_delta.x * degreesPerDragPixel);
        }
    }

    /// <summary>
    /// The centre of the parts is the mean of the children's positions (the pivot when it has none).
    /// </summary>
    private void Turn(float _angle)
    {
        Quaternion turn = Quaternion.AngleAxis(_angle, Vector3.up);
        if (aroundCenterOfMass && transform.childCount > 0)
        {
            Vector3 center = Vector3.zero;
            for (int i = 0; i < transform.childCount; i++)
            {
                center += transform.GetChild(i).position;
            }
            center /= transform.childCount;
            transform.position = center + turn * (transform.position - center);
        }
        transform.rotation = turn * transform.rotation;
    }
}
