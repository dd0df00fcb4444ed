/*
 * Runs a level 9 stage in which this object sweeps up "Quad" pickups tagged PickAble, and each
 * pickup feeds a tweened progress bar. When the bar reaches 80% it blinks the screen and, 1.5 s
 * later, hands the camera and play over to the road creator object. It also shows rain, spins a
 * part, and ends the game if it falls below a fixed height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class RoadCreator : MonoBehaviour
{
    public GameObject leftRigh;
    public GameObject rainParitcles;
    private int randomNumber;
    public GameObject grassParticles;
    public GameObject dustParticles;
    public GameObject rotatingPart;
    public GameObject progressBar;
    public Text progressCount;
    public Image fillImage;
    private int count;
    private int totalObjects;
    private float percentage;
    private int currCount;
    private bool switched;

	[Header ("Switch to Creator")]
	public GameObject roadCreator;
    public GameObject roadToActive;
    public GameObject roadToDeactive;
	public GameObject creatorPosition;

	void Start ()
	{
		count = GameObject.FindGameObjectsWithTag ("PickAble").Length;
        // Random.Range with ints excludes the top bound, so the result is 0 to 3 and rain shows on
        // about one start in four.
        randomNumber = Random.Range(0, 4);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
        if(Preferences.Instance.Level == 9)
        {
            progressBar.SetActive(true);
            // totalObjects is still its default zero here, so currCount starts at 0 and the
            // integer division below leaves the bar at 0%.
            currCount = totalObjects;
            totalObjects = GameObject.FindGameObjectsWithTag("PickAble").Length;
            percentage = (currCount / totalObjects);
            progressCount.text = percentage + "%";
            fillImage.fillAmount = percentage / 100;
        }
	}
    public void ProgressBar()
    {
        // switched is kept across calls, so only one pickup past 80% starts the switch.
        currCount++;
        // Float division gives the share in percent; with 20 pickups the 16th call gives 16 / 20 *
        // 100 = 80, the first value that starts the switch.
        percentage = ((float)currCount / (float)totalObjects) * 100f;
        progressCount.text = percentage.ToString();

        // The label first shows the raw value, then each update of the 2 s fill tween rewrites it
        // from the current fill amount, so it counts up in whole percents.
        fillImage.DOFillAmount(percentage / 100f, 2).OnUpdate(() =>
        {
            progressCount.text = (int)(fillImage.fillAmount * 100) + "%";
            if(percentage >= 80f && switched == false)
            {
                if (Preferences.Instance.Level == 9)
                {
                    SwitchToRoadCreator();
                }
                switched = true;
            }
        }).WaitForCompletion();
    }
    IEnumerator WaitToComplet()
    {
        yield return new WaitForSeconds(40);
        FindObjectOfType<GameManager>().LevelComplete();
    }
	void FixedUpdate ()
	{
		if (gameObject.transform.position.y <= -114.59f)
		{
			FindObjectOfType<GameManager> ().GameOver ();
		}
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the part turns 2000
        // degrees per second about the world up axis at any physics rate.
        rotatingPart.transform.Rotate(Vector3.up * 2000 * Time.deltaTime);
	}

	void OnTriggerEnter (Collider othe)
	{
        if ((othe.gameObject.name == "Quad") && othe.gameObject.tag == "PickAble" && (Preferences.Instance.Level == 9))
        {
            GameObject dustParticleEffect = Instantiate(dustParticles, othe.transform.position, Quaternion.identity) as GameObject;
            Destroy(dustParticleEffect, 5f);
            // Turning off the collider keeps the pickup from counting again before Destroy removes
            // it at the end of the frame.
            othe.gameObject.GetComponent<BoxCollider>().enabled= false;
            ProgressBar ();
			Destroy (othe.gameObject);
		}
	}
	void SwitchToRoadCreator ()
	{
		FindObjectOfType<GameManager> ().BlinkingScreen ();
		StartCoroutine (WaitToBlinking ());
	}
	IEnumerator WaitToBlinking ()
	{
		yield return new WaitForSeconds (1.5f);
		roadToDeactive.SetActive (false);
		roadCreator.SetActive (true);
		roadCreator.transform.position = creatorPosition.transform.position;
		roadCreator.transform.rotation = creatorPosition.transform.rotation;
		FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam> ().m_LookAngle = 90;
		FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam> ().SetTarget (roadCreator.transform);
		FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam> ().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip> ().closestDistance = 20;
        gameObject.SetActive(false);
        progressBar.SetActive(false);
		roadToActive.SetActive (true);
	}
}
