using System.Collections;
using UnityEngine;

/// <summary>
/// Static tower crane: turns the rotating part and runs the trolley along the jib from the axes that
/// FreakManager writes.
/// </summary>
public class CranController : MonoBehaviour
{
    [Header("Static Crane Controlls")]
    public Transform rotatingPart;
    public Transform trolley;

    public float minRotate, maxRotate;
    public float minTrolley, maxTrolley;

    public int StateRotatPart;
    public int StateScroll;

    public bool stopMove;

    float angle;

    void FixedUpdate()
    {
        // A picked load holds the crane still; the flag clears itself 2 seconds later.
        if (stopMove)
        {
            StartCoroutine(WaitToTrue());
            return;
        }

        switch (StateRotatPart)
        {
            case 1:
                angle = rotatingPart.localEulerAngles.y;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxRotate)
                    rotatingPart.localEulerAngles += new Vector3(0, 0.4f, 0);
                break;
            case -1:
                angle = rotatingPart.localEulerAngles.y;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minRotate)
                    rotatingPart.localEulerAngles -= new Vector3(0, 0.4f, 0);
                break;
        }

        switch (StateScroll)
        {
            case 1:
                if (trolley.localPosition.z < maxTrolley)
                    trolley.localPosition += new Vector3(0, 0, 0.05f);
                break;
            case -1:
                if (trolley.localPosition.z > minTrolley)
                    trolley.localPosition -= new Vector3(0, 0, 0.05f);
                break;
        }
    }

    IEnumerator WaitToTrue()
    {
        yield return new WaitForSeconds(2f);
        stopMove = false;
    }
}
