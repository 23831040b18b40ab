/*
 * Turns two-finger touch input into a model scale value and a signed rotation speed, which other
 * code reads through ScaleFactor, RotationSpeed, IsPinching and IsRotating. Each frame, Update
 * reads the two touches and, when either has moved, sorts the frame into a rotation or a pinch. It
 * then calls RotateModel or ScaleModel, unless ToggleRotation or ToggleScale has switched that
 * path off; the gesture flags are set either way. The pinch distance and its scaled delta go into
 * static fields. Reset restores both toggles and the starting scale.
 */
using UnityEngine;

public class CameraScaleAndRotateModel: MonoBehaviour {
    /// <summary>
    /// Starting scale, copied into ScaleFactor by Awake and by Reset; the 0 to 1 range matches the
    /// Clamp01 in ScaleModel.
    /// </summary>
    [Range(0, 1)]
    public float scaleFactorOnInit;

    public const int NORMALIZED_FACTOR = 100;
    public const int MAX_PINCH_DISTANCE = 100;
    /// <summary>
    /// Minimum raw change in finger distance, in screen pixels, before a frame counts as a pinch;
    /// it is checked before pinchSpeed is applied.
    /// </summary>
    public const float MIN_PINCH_UMBRAL = 8f;

    /// <summary>
    /// These fields are static, so one pair of values is shared by all instances. After a pinch
    /// frame, the delta holds the value scaled by pinchSpeed and capped from above at
    /// MAX_PINCH_DISTANCE.
    /// </summary>
    public static float pinchDistanceDelta = 0f;
    public static float pinchDistance = 0f;

    public const float MAX_DELTA_POSITION_SQR_MAGNITUDE = 5000;

    bool twoFingers = false;
    bool rotationEnabled = true;
    bool scaleEnabled = true;

    public float pinchSpeed = 0.1f;

    public bool IsPinching { get; private set; }
    public bool IsRotating { get; private set; }

    public float RotationSpeed { get; private set; }
    public float ScaleFactor { get; private set; }

    public void Awake() {
        ScaleFactor = scaleFactorOnInit;
    }

    void Update()
    {
        Vector2 firstFingerTouch = Vector2.zero;
        Vector2 secondFingerTouch = Vector2.zero;

        // The gesture flags and the rotation speed reset only once every finger is lifted, so
        // lifting one of two fingers keeps the last gesture state.
        if (twoFingers && Input.touchCount == 0) {
            twoFingers = false;
            IsPinching = false;
            IsRotating = false;
            RotationSpeed = 0;
        }
        if(Input.touchCount == 2) {
            twoFingers = true;
            Touch firstTouch = Input.GetTouch(0);
            Touch secondTouch = Input.GetTouch(1);

            if (firstTouch.phase == TouchPhase.Moved || secondTouch.phase == TouchPhase.Moved) {
                // Find the position in the previous frame of each touch. 
                Vector2 firstTouchPrevPos = firstTouch.position - firstTouch.deltaPosition;
                Vector2 secondTouchPrevPos = secondTouch.position - secondTouch.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame. 
                pinchDistance = Vector2.Distance(firstTouch.position, secondTouch.position);
                float prevTouchDeltaMag = Vector2.Distance(firstTouchPrevPos, secondTouchPrevPos);

                // Find the difference in the distances between each frame. 
                pinchDistanceDelta = pinchDistance - prevTouchDeltaMag;

                bool pinching = false;
                // Example: fingers 100 pixels apart last frame and 120 now give a delta of 20,
                // which passes the threshold of 8. A delta of -5 does not.
                if (Mathf.Abs(pinchDistanceDelta) >= MIN_PINCH_UMBRAL) {
                    pinching = true;
                }

                pinchDistanceDelta *= pinchSpeed;
                if(pinchDistanceDelta > MAX_PINCH_DISTANCE) {
                    pinchDistanceDelta = MAX_PINCH_DISTANCE;
                }

                // firstFingerTouch is still zero here, so this is the negated X move of the first
                // finger. The test below holds when both fingers moved the same way along X by a
                // nonzero amount.
                float fingerMovementX = firstFingerTouch.x - firstTouch.deltaPosition.x;

                //if both fingers moved in X axis, then we are rotating.
                if ((fingerMovementX < 0f && secondFingerTouch.x - secondTouch.deltaPosition.x < 0f) 
                    || (fingerMovementX > 0f && secondFingerTouch.x - secondTouch.deltaPosition.x > 0f)) {

                    // Rotation is tested first: a frame where both fingers move the same way
                    // sideways counts as a rotation even if their distance also changed by 8 or
                    // more. IsRotating is set even when rotation is switched off.
                    if(rotationEnabled)
                        RotateModel(firstTouch);

                    IsRotating = true;
                    IsPinching = false;
                }
                else if(pinching) {
                    if (scaleEnabled)
                        ScaleModel(pinchDistanceDelta);

                    IsPinching = true;
                    IsRotating = false;
                    RotationSpeed = 0;
                }

                firstFingerTouch = firstTouch.deltaPosition;
                secondFingerTouch = secondTouch.deltaPosition;
            }
        }
    }
    public void RotateModel(Touch _touch) {
        // Only the first touch is used: its squared movement divided by 5000, signed by its X
        // direction, then clamped to [-1, 1]. A move of (50, 0) gives 2500 / 5000 = 0.5; (-100, 0)
        // gives -2, clamped to -1.
        RotationSpeed = _touch.deltaPosition.sqrMagnitude / MAX_DELTA_POSITION_SQR_MAGNITUDE;
        RotationSpeed *= Mathf.Sign(_touch.deltaPosition.x);
        RotationSpeed = Mathf.Clamp(RotationSpeed, -1, 1);
    }


    public void ScaleModel(float _ratio) {
        // The change is added to the current scale rather than replacing it. A scaled delta of 2
        // adds 2 / 100 = 0.02, and repeated pinches stop at 0 or 1.
        _ratio /= NORMALIZED_FACTOR;
        ScaleFactor += _ratio;
        ScaleFactor = Mathf.Clamp01(ScaleFactor);
    }

    public void ToggleScale(bool _toggle) {
        scaleEnabled = _toggle;
    }

    public void ToggleRotation(bool _toggle) {
        rotationEnabled = _toggle;
    }

    /// <summary>
    /// The gesture flags are left as they are; only the toggles, the scale and the speed are
    /// restored.
    /// </summary>
    public void Reset() {
        ToggleScale(true);
        ToggleRotation(true);
        ScaleFactor = scaleFactorOnInit;
        RotationSpeed = 0f;
    }
}
