/*
 * Merges circles. When a circle under an active TransformGesture touches another circle, both are
 * destroyed and replaced by one copy whose area is the sum of the two and whose color is their
 * average. Kill marks the circle as destroyed, cancels its gesture, reads its color and destroys
 * it. The isDestroyed flag stops a circle that was already killed from starting another merge when
 * its own trigger event fires.
 */
using UnityEngine;
using TouchScript.Gestures;

namespace TouchScript.Examples.Colors
{
    public class Circle : MonoBehaviour
    {
        private bool isDestroyed = false;

        public Color Kill()
        {
            isDestroyed = true;
            GetComponent<TransformGesture>().Cancel(true, true);
            GetComponent<TransformGesture>().Cancel(true, true);
            var result = GetComponent<Renderer>().sharedMaterial.color;
            Destroy(gameObject);
            return result;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (isDestroyed) return;
            var gesture = GetComponent<TransformGesture>();
            // Only a circle that is being dragged starts a merge; the other circle of the pair
            // returns here or at the isDestroyed check.
            if (gesture.State != Gesture.GestureState.Changed && gesture.State != Gesture.GestureState.Began)
                return;

            var circle = other.GetComponent<Circle>();
            if (!circle)
                return;

            var color = circle.Kill();

            // Scale acts as the diameter, so sqrt(a² + b²) keeps the total area; scales 3 and 4
            // give 5.
            var r = Mathf.Sqrt(circle.transform.localScale.x*circle.transform.localScale.x + 
                transform.localScale.x*transform.localScale.x);
            // The midpoint blend of the two colors, for example red and blue, gives (0.5, 0, 0.5).
            var c = Color.Lerp(GetComponent<Renderer>().sharedMaterial.color, color, 0.5f);

            var go = Instantiate(gameObject);
            go.transform.SetParent(transform.parent);
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            // y stays 1, and x and z carry the merged size.
            go.transform.localScale = new Vector3(r, 1, r);
            go.GetComponent<Renderer>().sharedMaterial.color = c;
            Kill();
        }
    }
}
