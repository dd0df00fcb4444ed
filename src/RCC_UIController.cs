/*
 * Turns a mobile UI button press into an analog input between 0 and 1. Pointer events and OnPress
 * set the pressing flag, and FixedUpdate then ramps input up at the settings' sensitivity rate
 * while pressing is set and down at the gravity rate otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/UI/Mobile/Button")]
public class RCC_UIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Ramped value read by other code; FixedUpdate keeps it within 0 to 1.
    /// </summary>
    internal float input;
    public bool pressing;
    private float sensitivity { get { return RCC_Settings.Instance.UIButtonSensitivity; } }
    private float gravity { get { return RCC_Settings.Instance.UIButtonGravity; } }
    private RCC_UIController gas;
    private int flag;
    /// <summary>
    /// Called when the pointer/finger has been lifted from the screen/button.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {

        if (flag == 1)
        {
            gas.enabled = true;
        }

        pressing = false;
    }
    /// <summary>
    /// Called when the pointer/finger has been pressed on the screen/button.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // When flag is 1, the gas controller is switched off while this button is held and
        // switched back on at release.
        if (flag == 1)
        {
            gas.enabled = false;
        }
        pressing = true;
    }

    void OnPress(bool isPressed)
    {

        if (isPressed)
        {
            pressing = true;
        }
        else
        {
            pressing = false;
        }

    }

    void FixedUpdate()
    {

        if (pressing)
        {

            // With a fixedDeltaTime of 0.02 and a sensitivity of 5, each step adds 0.1, so input
            // reaches 1 after ten steps.
            input += Time.fixedDeltaTime * sensitivity;

        }
        else
        {

            input -= Time.fixedDeltaTime * gravity;

        }

        if (input < 0f)
            input = 0f;
        if (input > 1f)
            input = 1f;

    }

    void OnDisable()
    {
        // Clearing both values means a re-enabled button starts from zero instead of a stale held
        // value.
        input = 0f;
        pressing = false;
    }

}
