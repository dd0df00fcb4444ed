// Stand-in for Unity Standard Assets' camera rigs. A camera is a renderer, so these keep what the
// game's scripts set (target, look angle, tilt, closest distance) and draw nothing. Not the assets' code.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : MonoBehaviour
    {
        public float m_LookAngle;
        public float m_TiltMax = 75f;
        public Transform Target { get; private set; }

        public void SetTarget(Transform newTransform) => Target = newTransform;
    }

    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        public float closestDistance = 0.5f;
    }
}
