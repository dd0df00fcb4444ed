// Stand-in for the Ultimate Rope asset's coiled rope: no rope is simulated, only its length. Each
// frame the rope pays out (myState 1) or winds in (-1) at RopeExtensionSpeed, within its length.
// Not the asset's code.
using UnityEngine;

public class LogicRopeWithCoil : MonoBehaviour
{
    public int myState;
    public float RopeExtensionSpeed = 1f;
    public float ExtensibleLength = 10f;
    public float Extension { get; private set; }

    void Update()
    {
        Extension += myState * RopeExtensionSpeed * Time.deltaTime;
        Extension = Extension < 0 ? 0 : Extension > ExtensibleLength ? ExtensibleLength : Extension;
    }
}
