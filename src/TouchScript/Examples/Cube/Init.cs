/*
 * Gives the CameraLayer on both the "Scene Camera" and the "Camera" objects this object's
 * LayerDelegate, so a single delegate filters touches for both layers.
 */
using TouchScript.Layers;
using UnityEngine;

namespace TouchScript.Examples.Cube
{

    public class Init : MonoBehaviour
    {

        #region Unity

        private void Start()
        {
            var delegator = GetComponent<LayerDelegate>();
            // GameObject.Find looks up an active object by name and returns null if none matches;
            // the next line then throws.
            var cam = GameObject.Find("Scene Camera");
            cam.GetComponent<CameraLayer>().Delegate = delegator;
            cam = GameObject.Find("Camera");
            cam.GetComponent<CameraLayer>().Delegate = delegator;
        }

        #endregion

    }

}
