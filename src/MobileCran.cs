/*
 * Drives a crane vehicle from integer state fields that are read every physics step. StateBody
 * turns the body's yaw within minBody..maxBody, and StateLBow changes cranRod's Y scale.
 * DownUpStat, which the four pointer handlers set, changes the rope's Y scale between 0.1 and
 * 1.033676. Start may switch on rain and, on level 1, selects the magnet attachment. GameOver is
 * called on entering a "Destroyer" trigger or on falling to Y -114.59.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MobileCran : MonoBehaviour {

	[Header("Basic Excvator Controlls")]
	public Transform body;
	public Transform lBow;

	public float minBody;
	public float maxBody; 

	public float minLBow;
	public float maxLBow;

	public int StateBody;
	public int StateLBow;

	/// <summary>
	/// 1 lengthens the rope, -1 shortens it and 0 holds it.
	/// </summary>
	public int DownUpStat;


	public GameObject cranRod, rope, hookParent, hook, magnet;
	public Transform position, hookPosition;
	public GameObject cranPosition;
	public GameObject rainParitcles, SilencerParticles;

	[Header("Sounds Settings")]
	public AudioClip bodyClip;
	public AudioSource audBody;

	public bool stopMove;
	public GameObject magnetFreak, hookFreak;
	public GameObject magnetConrols, hookControls;

	float angle;
	int randomNumber;

	// Use this for initialization
	void Start () {
		// The integer overload excludes the upper bound, so this gives 0..3 and rain appears with
		// a 1 in 4 chance.
		randomNumber = Random.Range (0, 4);
		print ("Random Number: " + randomNumber);
		if (randomNumber == 3) 
		{
			rainParitcles.SetActive (true);
		}

		if (Preferences.Instance.Level == 1) 
		{
			magnetFreak.SetActive (true);
			hookFreak.SetActive (false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Destroyer") 
		{
			FindObjectOfType<GameManager> ().GameOver ();
		}
	}

	void Update()
	{
		if (gameObject.GetComponent<RCC_CarControllerV3> ().gasInput == 0) 
		{
			SilencerParticles.SetActive (false);
		} 
		else 
		{
			SilencerParticles.SetActive (true);
		}
	}
	
	void FixedUpdate () {

		if (gameObject.transform.position.y <= -114.59f) 
		{
			FindObjectOfType<GameManager> ().GameOver ();
		}

		// The rope and hook parent are moved to their anchors before any scaling, so they stay
		// attached while the body turns.
		rope.transform.position = position.transform.position;
		hookParent.transform.position = hookPosition.transform.position;
		switch (StateBody) 
		{
			case 1:
				angle = body.transform.localEulerAngles.y;
				// localEulerAngles are in the 0..360 range, so values above 180 are mapped to
				// negative ones to allow comparison with signed limits; for example, 350 becomes
				// -10.
				angle = angle > 180 ? angle - 360 : angle;
				if (angle < maxBody) 
				{
					// The limit is checked before each 0.4 degree step, so the angle can end up to
					// 0.4 past maxBody.
					body.localEulerAngles+= new Vector3(0,0.4f,0);
				}
				break;
			case -1:
				angle = body.transform.localEulerAngles.y;
				angle = angle > 180 ? angle - 360 : angle;
				if (angle > minBody) 
				{
					body.localEulerAngles-= new Vector3(0,0.4f,0);
				}
				break;

		}


		switch (StateLBow) 
		{
			case 1:
			// This branch has no upper limit: the rod's Y scale grows by 0.05 each step for as
			// long as StateLBow stays 1.
			yAxis += 0.05f;
			float z1 = Mathf.Abs (0 - yAxis);
			cranRod.transform.localScale = new Vector3 (cranRod.transform.localScale.x, z1, cranRod.transform.localScale.z);
			break;

		case -1:
			// Stops shrinking at the starting length; the rope handling below still runs.
			if (yAxis <= 0.3210275f) 
			{
				break;
			}
			yAxis -= 0.05f;
			float z2 = Mathf.Abs (0 - yAxis);
			cranRod.transform.localScale = new Vector3 (cranRod.transform.localScale.x, z2, cranRod.transform.localScale.z);
			break;

		}

		// Each return here ends FixedUpdate. The rope handling is the last step, so no other work
		// is skipped.
		if (DownUpStat == -1) 
		{
			if (yAxis1 <= 0.1f) 
			{
				return;
			}
			yAxis1 -= 0.01f;
			float z1 = Mathf.Abs (0 - yAxis1);
			rope.transform.localScale = new Vector3 (rope.transform.localScale.x, z1, rope.transform.localScale.z);
		}
		if (DownUpStat == 1) 
		{
			if (stopMove == true) 
			{
				// While stopMove is true, every step starts another WaitToTrue, so several timers
				// can run at once; the first one to finish clears the flag.
				StartCoroutine (WaitToTrue ());
				return;
			}
			// From its starting scale of 0.3766888, the rope needs about 66 steps of 0.01 to reach
			// this cap.
			if (yAxis1 >= 1.033676f) 
			{
				return;
			}
			yAxis1 += 0.01f;
			float z1 = Mathf.Abs (0 - yAxis1);
			rope.transform.localScale = new Vector3 (rope.transform.localScale.x, z1, rope.transform.localScale.z);
		}

	}

	IEnumerator WaitToTrue()
	{
		yield return new WaitForSeconds (2f);
		stopMove = false;
	}

	bool moveUp, moveDown;
	/// <summary>
	/// These starting values also act as the floor for shortening the rod, so the rod never gets
	/// shorter than it was at start.
	/// </summary>
	float yAxis = 0.3210275f, yAxis1 = 0.3766888f;

	/// <summary>
	/// A press sets the direction and the matching release sets it back to 0, so the rope only
	/// moves while the button is held.
	/// </summary>
	public void DownPointerDown()
	{
		DownUpStat = 1;
	}

	public void DownPointerUp()
	{
		DownUpStat = 0;
	}

	public void UpPointerDown()
	{
		DownUpStat = -1;
	}

	public void UpPointerUp()
	{
		DownUpStat = 0;
	}
}
