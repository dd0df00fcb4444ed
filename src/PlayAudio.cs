using UnityEngine;

/// <summary>
/// Plays a clip every t seconds until isOver is set; horses also play once on start.
/// </summary>
public class PlayAudio : MonoBehaviour {

	public AudioClip animalSound;
	AudioSource _aud;
	public float t;

	public bool isHorse, isOver;
	float timeLeft;

	void Start()
	{
		_aud = gameObject.AddComponent<AudioSource> ();
		_aud.volume = 0.25f;
		// Fully 3D, so the short max distance keeps each sound local to its source.
		_aud.spatialBlend = 1f;
		_aud.maxDistance = 5f;
		timeLeft = t;
		if (isHorse) 
		{
			PlaySound ();
		}
	}

	void PlaySound()
	{
		_aud.PlayOneShot (animalSound);
	}

	void Update () 
	{
		if (isOver) 
		{
			return;
		}

		timeLeft -= Time.deltaTime;

		if (timeLeft < 0) {
			PlaySound ();
			// Resetting to t rather than adding it drops any overshoot, so intervals run slightly
			// longer than t.
			timeLeft = t;
		}
	}

}
