// Stand-in for TouchScript, the multi-touch library, with the RedirectInput source of its Cube
// example: touches are the host's part, so the host raises gesture turns, shows touch proxies and
// asks layers whether they take a touch. Written from the example scripts' calls; not the library's code.
using System;
using TouchScript.InputSources;
using UnityEngine;

namespace TouchScript
{
    public class TouchPoint
    {
        public TouchPoint(InputSource source) { InputSource = source; }
        public InputSource InputSource { get; }
    }
}

namespace TouchScript.InputSources
{
    public class InputSource : MonoBehaviour { }
}

namespace TouchScript.Examples.Cube
{
    public class RedirectInput : InputSource { }
}

namespace TouchScript.Gestures
{
    public class Gesture : MonoBehaviour
    {
        public enum GestureState { Idle, Possible, Began, Changed, Ended, Cancelled, Failed }

        // The host sets it as a touch moves.
        public GestureState State { get; set; }
    }

    public class TransformGesture : Gesture
    {
        public void Cancel(bool cancelTouches, bool returnTouches) => State = GestureState.Cancelled;
    }

    public class PinnedTransformGesture : Gesture
    {
        public event EventHandler<EventArgs> Transformed;
        public float DeltaRotation { get; private set; }
        public Vector3 RotationAxis = Vector3.forward;

        // The host raises a turn.
        public void Turn(float deltaRotation)
        {
            DeltaRotation = deltaRotation;
            Transformed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace TouchScript.Layers
{
    public interface ILayerDelegate
    {
        bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch);
    }

    public class TouchLayer : MonoBehaviour
    {
        public ILayerDelegate Delegate { get; set; }

        // Asks the Delegate, where one is set, whether this layer takes the touch.
        public bool TakesTouch(TouchPoint touch) => Delegate == null || Delegate.ShouldReceiveTouch(this, touch);
    }

    public class CameraLayer : TouchLayer { }
}

namespace TouchScript.Behaviors.Visualizer
{
    public class TouchProxy : MonoBehaviour
    {
        // The host shows the proxy for a touch.
        public void Show(TouchPoint touch)
        {
            gameObject.SetActive(true);
            updateOnce(touch);
        }

        public void Hide() => gameObject.SetActive(false);

        protected virtual void updateOnce(TouchPoint touch) { }
    }
}
