/*
 * Destroys this object when it collides with "Destroyer" on level 3, and completes the level when
 * it enters the "Final" trigger.
 */
using UnityEngine;

public class PickObjects : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name == "Destroyer" && Preferences.Instance.Level == 3) 
		{
			Destroy (this.gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Final") 
		{
			FindObjectOfType<GameManager> ().LevelComplete ();
		}
	}
}
