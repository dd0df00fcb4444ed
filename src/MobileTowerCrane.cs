/*
 * Controls a mobile tower crane from state fields read in FixedUpdate. StateBody turns the body's
 * yaw and StateLBow pitches lBow, each within its min/max limits. StateExtexShrink moves two
 * extension parts together along their local Z axis at one unit per second. Start may switch on
 * rain and applies setup for specific levels. GameOver is called on entering a "Destroyer"
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class MobileTowerCrane : MonoBehaviour {

	[Header("Basic Mobile Tower Crane Controlls")]
	public Transform body;
	public Transform lBow;

	public float minBody;
	public float maxBody; 

	public float minLBow;
	public float maxLBow;

	public int StateBody;
	public int StateLBow;

	public int StateExtexShrink; 

	public GameObject extendPart1, extendPart2, rope;

	[Header("Basic Mobile Tower Crane Controlls")]
	float angle;

	public GameObject rainParitcles;
	public GameObject level1Position;

	int randomNumber;
	float yAxis = 0.3210275f;

	// Use this for initialization
	void Start () {

		// This gives a value of 0..2, so rain appears with a 1 in 3 chance.
		randomNumber = Random.Range (0, 3);
		if (randomNumber == 2) 
		{
			rainParitcles.SetActive (true);
		}

		// Levels 1 and 6 disable driving; level 1 also places the crane at level1Position. On
		// level 10 the Rigidbody is made kinematic after 2 s, which stops any further physics
		// motion.
		if (Preferences.Instance.Level == 6) 
		{
			gameObject.GetComponent<RCC_CarControllerV3> ().canControl = false;
		}

		if (Preferences.Instance.Level == 1) 
		{
			gameObject.transform.position = level1Position.transform.position;
			gameObject.transform.rotation = level1Position.transform.rotation;
			gameObject.GetComponent<RCC_CarControllerV3> ().canControl = false;
		}
		else if (Preferences.Instance.Level == 10) 
		{
			StartCoroutine (WaitToKinematic ());
		}
	}

	IEnumerator WaitToKinematic()
	{
		// The physics simulation runs for these 2 s before the body is frozen in place.
		yield return new WaitForSeconds (2f);
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Destroyer") 
		{
			FindObjectOfType<GameManager> ().GameOver ();
		}
	}
	
	void FixedUpdate () {
		// Mobile Tower Crane Conrolls

		switch (StateBody) 
		{
		case 1:
			angle = body.transform.localEulerAngles.y;
			angle = angle > 180 ? angle - 360 : angle;
			if (angle < maxBody) 
			{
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
			// The pitch wraps from 0..360 to signed values, the same way as the yaw, so it can be
			// compared with minLBow and maxLBow.
			angle = lBow.transform.localEulerAngles.x;
			angle = angle > 180 ? angle - 360 : angle;
			if (angle < maxLBow) 
			{
				lBow.localEulerAngles+= new Vector3(0.3f,0,0);
			}
			break;

		case -1:
			angle = lBow.transform.localEulerAngles.x;
			angle = angle > 180 ? angle - 360 : angle;
			if (angle > minLBow) 
			{
				lBow.localEulerAngles-= new Vector3(0.3f,0,0);
			}
			break;

		}
		switch (StateExtexShrink) 
		{
		case 1:
			// Extending uses extendPart1's position and shrinking uses extendPart2's. Both parts
			// move together, and because the bounds are checked before each move, a part can pass
			// a bound by one frame's step.
			if (extendPart1.transform.localPosition.z <= 0.1f) 
			{
				if (extendPart1.transform.localPosition.z >= -0.9f) 
				{
					extendPart1.transform.Translate (Vector3.back * Time.deltaTime);
					extendPart2.transform.Translate (Vector3.back * Time.deltaTime);
				}
			} 
			break;

		case -1:
			// Translate uses the part's own local axes by default, so forward here undoes the
			// backward motion of the extend case.
			if (extendPart2.transform.localPosition.z <= 0.0f) 
			{
				if (extendPart2.transform.localPosition.z >= -1f) 
				{
					extendPart2.transform.Translate (Vector3.forward * Time.deltaTime);
					extendPart1.transform.Translate (Vector3.forward * Time.deltaTime);
				}
			}
			break;

		}
	}
}
