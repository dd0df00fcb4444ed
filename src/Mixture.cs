/*
 * Rotates the mixture object every frame until unloading starts, shows SilencerParticles only
 * while the vehicle's gasInput is nonzero, and calls GameOver once the object drops to a world Y
 * of -109.89 or lower. Entering a "Destination" trigger stops the vehicle and, two seconds later,
 * shows btnUnlod and switches to the free-look camera. UnloadMixture then runs a chained tween
 * sequence that ends in LevelComplete.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityStandardAssets.Cameras;

public class Mixture : MonoBehaviour {

	public GameObject mixture, btnUnlod, mixturePivit, unoadObject, bottomUp, SilencerParticles;
	public GameObject allControlls, extraMixture1, driveControls, newPosition;
	public GameObject extraMixutes, newCamTarget, playerCam, freeRegCam;

	[Header("Mixture Controlls")]
	public float speed = 10f;
	/// <summary>
	/// Only UnloadMixture clears this and nothing sets it back, so the spin stops for good once
	/// unloading begins.
	/// </summary>
	bool moveRight = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (moveRight) 
		{
			mixture.transform.Rotate (Vector3.right * Time.deltaTime * speed);
		}
		if (gameObject.GetComponent<RCC_CarControllerV3> ().gasInput == 0) 
		{
			SilencerParticles.SetActive (false);
		} 
		else 
		{
			SilencerParticles.SetActive (true);
		}

		print ("Y position: " + gameObject.transform.position.y);
		// GameOver is called again on every frame the object stays at or below this height,
		// because nothing here turns the check off.
		if (gameObject.transform.position.y <= -109.89f) 
		{
			FindObjectOfType<GameManager> ().GameOver ();
		}
	}

	public void UnloadMixture()
	{
		if (Preferences.Instance.Level == 1) 
		{
			allControlls.SetActive (false);
			extraMixture1.GetComponent<ExtraMixture> ().UnloadMixture ();
		}

		moveRight = false;
		// The tweens are chained through OnComplete: a 2 s pivot rotation, then unoadObject is
		// shown during a 3 s local Y move of bottomUp. After that the pivot rotates back to z
		// 7.633, and LevelComplete is called as soon as that rotation starts, not when it ends.
		mixturePivit.transform.DOLocalRotate (new Vector3 (-35.393f, 85.568f, 99f), 2f).OnComplete (()=> 
		{
			unoadObject.SetActive(true);
			bottomUp.transform.DOLocalMoveY (-109.5198f, 3f).OnComplete(()=>
			{
				mixturePivit.transform.DOLocalRotate (new Vector3 (-35.393f, 85.568f, 7.633f), 2f);
				unoadObject.SetActive(false);
				FindObjectOfType<GameManager> ().LevelComplete ();
			});
		});
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Destination") 
		{
			driveControls.SetActive (false);
			// Destroying the trigger object keeps a second entry from running this block again.
			Destroy (other.gameObject);
			StartCoroutine (WaitInParking ());
		
			FindObjectOfType<GameManager> ().BlinkingScreen ();

			// The high drag and canControl false together hold the vehicle in place while the
			// parking sequence runs.
			gameObject.GetComponent<Rigidbody> ().drag = 200f;
			gameObject.GetComponent<RCC_CarControllerV3> ().canControl = false;
		}
	}

	IEnumerator WaitInParking()
	{
		yield return new WaitForSeconds (2f);
		btnUnlod.SetActive (true);
		NewCameView ();
		if (Preferences.Instance.Level == 1) 
		{
			gameObject.transform.position = newPosition.transform.position;
			gameObject.transform.rotation = newPosition.transform.rotation;
		}
	}

	void NewCameView()
	{
		FindObjectOfType<MissionAI> ().txtStory.text = "Throw mixer in hole to make base";
		FindObjectOfType<GameManager> ().ShowInstructions ();

		playerCam.SetActive (false);
		freeRegCam.SetActive (true);
		// freeRegCam is activated first because FindObjectOfType skips inactive objects by
		// default, so a FreeLookCam on an inactive object would not be found.
		FindObjectOfType<FreeLookCam> ().SetTarget (newCamTarget.transform);
		FindObjectOfType<FreeLookCam> ().GetComponent<ProtectCameraFromWallClip> ().closestDistance = 50f;
		FindObjectOfType<FreeLookCam> ().m_LookAngle = 90f;

		extraMixutes.SetActive (true);
	}
}
