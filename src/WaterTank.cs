/*
 * Drives the water tanker. It pulses a play button in an endless loop, ends the game below a fixed
 * height, and on reaching a "Destination" stops control and blinks the screen. Two seconds later,
 * at level 8, it swaps to the free camera and tank controls and hides itself. FillingWater, which
 * the particle handler calls, then raises the water and completes the level.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WaterTank : MonoBehaviour
{
    public GameObject waterTnkControlls;
    public GameObject extraTankers;
    public GameObject waterPipes;
    public GameObject upComingWater;
    public GameObject driveControls;
    public GameObject newCamTarget;
    public GameObject level8Arrows;
    public GameObject freeRegCam;
    public GameObject carCam;
    public GameObject btnPlay;
    void Start()
    {
        AnimateButton();
    }
    void FixedUpdate()
    {
        if (gameObject.transform.position.y <= -114.59f)
        {
            FindObjectOfType<GameManager>().GameOver();
        }
    }
    void AnimateButton()
    {
        // Each half takes 0.2 s and the second restarts the first from its OnComplete, so the
        // button pulses in a 0.4 s loop with no end.
        btnPlay.transform.DOScale(0.9f, 0.2f).OnComplete(() => 
            {
                btnPlay.transform.DOScale(1f, 0.2f).OnComplete(() => 
                    {
                        AnimateButton();
                    });
            });
    }
    void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Destination")
		{ 
            gameObject.GetComponent<RCC_CarControllerV3>().canControl =false;
			FindObjectOfType<GameManager> ().BlinkingScreen ();
			StartCoroutine (WaitToBlinking ());
            // Destroying the destination stops a second touch from starting the blink again.
            Destroy(other.gameObject);
		}
	}
    IEnumerator WaitToBlinking()
    {
        yield return new WaitForSeconds(2);
        if (Preferences.Instance.Level == 8)
        {
            FindObjectOfType<MissionAI>().txtStory.text = "Press button to fill canals with water";
            carCam.SetActive(false);
            freeRegCam.SetActive(true);
            extraTankers.SetActive(true);
            FindObjectOfType<GameManager>().ShowInstructions();
            // The camera turns to look angle -90, follows the new target and keeps at least 30
            // units from walls.
            FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = -90;
            FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(newCamTarget.transform);
            FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 30;
            driveControls.SetActive(false);
            waterTnkControlls.SetActive(true);
            level8Arrows.SetActive(false);
            gameObject.SetActive(false);
        }
    }
    public void FillingWater()
    {
        waterPipes.SetActive(true);
        upComingWater.transform.DOLocalMoveZ(1.22f, 6f).OnComplete(() => 
        {
            FindObjectOfType<GameManager>().LevelComplete();
        });
    }
}
