using UnityEngine;

/// <summary>
/// A fighter's behaviour in the city; while it has a look-at target it keeps facing it.
/// </summary>
public class FighterCityController : MonoBehaviour
{
    private Transform lookAtTarget;

    /// <summary>
    /// Starts facing the target, or stops when the target is the one already faced.
    /// </summary>
    public void ToogleLookAt(Transform _target)
    {
        lookAtTarget = lookAtTarget == _target ? null : _target;
    }

    private void LateUpdate()
    {
        if (lookAtTarget != null)
        {
            Vector3 direction = lookAtTarget.position - transform.position;
            direction.y = 0f;
            if (direction != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
        }
    }
}
