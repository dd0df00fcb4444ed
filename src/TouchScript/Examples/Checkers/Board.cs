/*
 * Rotates the board from a PinnedTransformGesture on the same GameObject, subscribing while
 * enabled and unsubscribing when disabled.
 */
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript.Examples.Checkers
{
    public class Board : MonoBehaviour
    {
        private PinnedTransformGesture gesture;

        private void OnEnable()
        {
            // OnDisable unsubscribes through this same reference, so the gesture must be on this
            // GameObject.
            gesture = GetComponent<PinnedTransformGesture>();
            gesture.Transformed += transformedHandler;
        }

        private void OnDisable()
        {
            gesture.Transformed -= transformedHandler;
        }

        private void transformedHandler(object sender, System.EventArgs e)
        {
            // Right-multiplying applies each delta about the gesture's axis in the board's local
            // frame.
            transform.localRotation *= Quaternion.AngleAxis(gesture.DeltaRotation, gesture.RotationAxis);
        }
    }
}
