/*
 * Handles the limousine's arrival at a "Destination" trigger. The car is braked and the screen
 * flashes. Then the view switches from driving to a free-look camera on the front desk and the
 * characters appear. Two timed chains follow: the camera moves inside at 11.5 seconds with the
 * lighting swapped, and the doors open at 3 seconds, with the characters stopping at 46 seconds
 * and dancing at 53.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityStandardAssets.Cameras;

public class Limosine : MonoBehaviour
{
    public GameObject freeReg;
    public GameObject myCame;
    public GameObject driveControlls;
    public GameObject arrows;
    public GameObject characters;
    public GameObject TargetFrontDesko;
    public GameObject TargetInsideTheDoor;
    public GameObject TargetInsideTheStage;
    public GameObject internalLights;
    public GameObject externalLights;
    public GameObject character1;
    public GameObject character2;
    [Header("For opening door")] public GameObject door1;
    public GameObject door2;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {
            // A drag of 200 brakes the car almost at once, and destroying the trigger keeps it
            // from firing twice.
            gameObject.GetComponent<Rigidbody>().drag = 200;
            Destroy(other.gameObject);
            FindObjectOfType<GameManager>().BlinkingScreen();
            StartCoroutine(WaitToBlinking());
        }
    }

    /// <summary>
    /// Puts both characters idle and stops their waypoint movement; Invoke calls DanceNow by name,
    /// so the string must match the method name.
    /// </summary>
    void StorpCharacters()
    {
        character1.GetComponent<Animation>().Play("Idle");
        character1.GetComponent<FollowWayPoints>().speed = 0;
        character2.GetComponent<Animation>().Play("Idle");
        character2.GetComponent<FollowWayPoints>().speed = 0;
        Invoke("DanceNow", 7);
    }

    void DanceNow()
    {
        // Speed is zeroed again so the dancers stay put.
        character1.GetComponent<Animation>().Play("belly");
        character1.GetComponent<FollowWayPoints>().speed = 0;
        character2.GetComponent<Animation>().Play("belly");
        character2.GetComponent<FollowWayPoints>().speed = 0;
    }
    IEnumerator WaitToBlinking()
    {
        yield return new WaitForSeconds(2f);
        driveControlls.SetActive(false);
        arrows.SetActive(false);
        freeReg.SetActive(true);
        myCame.SetActive(false);
        // FindObjectOfType returns only active objects, so with freeReg activated above it
        // resolves to that camera unless another FreeLookCam is active.
        freeReg.GetComponent<FreeLookCam>().m_LookAngle = 180;
        freeReg.GetComponent<FreeLookCam>().enabled = true;
        freeReg.GetComponent<FreeLookCam>().m_TiltMax = 20;
        FindObjectOfType<FreeLookCam>().SetTarget(TargetFrontDesko.transform);
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 2;
        // A second flash marks the cut to the new view.
        FindObjectOfType<GameManager>().BlinkingScreen();
        characters.SetActive(true);
        // Both chains start together from this moment.
        StartCoroutine(WaitForSecondPosition());
        StartCoroutine(OpenTheDoor());
    }

    IEnumerator OpenTheDoor()
    {
        yield return new WaitForSeconds(3f);
        // Slides both doors along local Z to fixed open positions over 2.5 seconds.
        door1.transform.DOLocalMoveZ(1.414f, 2.5f);
        door2.transform.DOLocalMoveZ(0.903f, 2.5f);
        // The characters stop 43 seconds after the doors start moving.
        Invoke("StorpCharacters", 43);
    }

    IEnumerator WaitForSecondPosition()
    {
        yield return new WaitForSeconds(10);
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToBlinking1());
    }

    IEnumerator WaitToBlinking1()
    {
        yield return new WaitForSeconds(1.5f);
        freeReg.GetComponent<FreeLookCam>().m_LookAngle = 47;
        freeReg.GetComponent<FreeLookCam>().m_TiltMax = 20;
        // Moves the camera's target to the inside-door view after the 10 and 1.5 second waits.
        FindObjectOfType<FreeLookCam>().SetTarget(TargetInsideTheDoor.transform);
        FindObjectOfType<GameManager>().activeNow = true;
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 2;
        // Turns the inside lights on and the outside lights off, with AfterEntering called between
        // them.
        internalLights.SetActive(true);
        FindObjectOfType<LevelManager>().AfterEntering();
        externalLights.SetActive(false);
    }
}
