/*
 * A touch visualizer proxy that hides itself for touches coming from a RedirectInput source and
 * then runs the base per-touch update.
 */
using TouchScript.Behaviors.Visualizer;
using UnityEngine;

namespace TouchScript.Examples.Cube
{

    public class CustomTouchProxy : TouchProxy
    {

        
        #region Private functions

        protected override void updateOnce(TouchPoint touch)
        {
            if (touch.InputSource is RedirectInput) Hide();
            base.updateOnce(touch);
        }

        #endregion
    }

}
