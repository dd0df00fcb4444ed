// Stand-in for Realistic Car Controller: driving is the engine's and the player's part, so the car
// keeps canControl and the driver's throttle (gasInput, which the host sets), the chase camera keeps
// the car it follows, and the settings hold the UI button rates. Not the asset's code.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public float gasInput;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public float UIButtonSensitivity = 2f;
    public float UIButtonGravity = 2f;
}
