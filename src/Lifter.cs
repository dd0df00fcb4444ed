/*
 * Runs a timed lifter sequence: the button hides, the lifter tweens to local Y -100 over ten
 * seconds and then enables a tower object, while the free-look camera views camPos1 before
 * returning to oldCamPos.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Lifter : MonoBehaviour
{
    public GameObject lifter;

    public GameObject moveButton;

    public GameObject oldCamPos;
    public GameObject camPos1;


    public GameObject mobiltTowerCranFreak;
    public GameObject freeRegCam;



    public void MoveLifterUp()
    {
        moveButton.SetActive(false);
        lifter.transform.DOLocalMoveY(-100, 10f).OnComplete(() =>
        {

            mobiltTowerCranFreak.SetActive(true);

            
        });

        FindObjectOfType<FreeLookCam>().m_LookAngle = -90;
        FindObjectOfType<FreeLookCam>().SetTarget(camPos1.transform);
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 40;

        // Two chained four-second waits switch the camera back at eight seconds, two seconds
        // before the ten-second tween ends.
        StartCoroutine(WaitForFirstPos());
        






    }

    IEnumerator WaitForFirstPos()
    {

        yield return new WaitForSeconds(4);
        StartCoroutine(WaitForSecondPos());
    }

    IEnumerator WaitForSecondPos()
    {

        yield return new WaitForSeconds(4);
        FindObjectOfType<FreeLookCam>().m_LookAngle = -90;
        FindObjectOfType<FreeLookCam>().SetTarget(oldCamPos.transform);
        // The wall-clip closest distance drops from 40 back to 25.
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 25;


    }


}
