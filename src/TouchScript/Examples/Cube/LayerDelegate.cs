/*
 * Routes touches by their input source. RenderTextureLayer accepts only touches from Source, and
 * every other layer accepts all touches except those from Source.
 */
using TouchScript.Layers;
using UnityEngine;

namespace TouchScript.Examples.Cube
{

    public class LayerDelegate : MonoBehaviour, ILayerDelegate
    {

        #region Public properties

        public RedirectInput Source;
        public TouchLayer RenderTextureLayer;

        #endregion

        #region ILayerDelegate

        public bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch)
        {
            if (layer == RenderTextureLayer)
            {
                return touch.InputSource.Equals(Source);
            }
            return !touch.InputSource.Equals(Source);
        }

        #endregion

    }

}
