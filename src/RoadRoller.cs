/*
 * Runs the level 5 stone rolling stage: each stone the roller touches is counted into a tweened
 * progress bar, sunk into the ground and destroyed. At level 5 the level completes once the bar
 * reaches 80%; a stone hit by collision also completes it when it finishes sinking with the count
 * at zero or below. It shows rain on one start in four and ends the game on touching the object
 * named "Destroyer".
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RoadRoller : MonoBehaviour
{
	int count;
	public GameObject rainParitcles;
    public Text progressCount;
    public Image fillImage;
    public GameObject progressBar;
	private int randomNumber;

    int totalObjects;
    float percentage;
    int currCount;
    bool isReached = true;
    bool switched;
    // Use this for initialization
    void Start()
    {
        if(Preferences.Instance.Level == 5)
        {
            progressBar.SetActive(true);
        }
        randomNumber = Random.Range(0, 4);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
        // count starts as the number of PickAble objects, and both stone handlers lower it by one.
        count = GameObject.FindGameObjectsWithTag("PickAble").Length;
        currCount = totalObjects;
        totalObjects = GameObject.FindGameObjectsWithTag("PickAble").Length;
        percentage = (currCount / totalObjects);
        progressCount.text = percentage + "%";
        fillImage.fillAmount = percentage/100;
    }

    public void ProgressBar()
    {
        currCount++;
        // Each stone adds 100 / totalObjects percent; with 10, the eighth stone gives 80 and
        // completes the level.
        percentage = ((float)currCount / (float)totalObjects) * 100f;
        progressCount.text = percentage.ToString();

        fillImage.DOFillAmount(percentage / 100f, 2).OnUpdate(() =>
        {
            progressCount.text = (int)(fillImage.fillAmount * 100) + "%";
            // switched lets the first update at 80% or more complete the level, once.
            if (percentage >= 80f && Preferences.Instance.Level == 5 && !switched)
            {
                FindObjectOfType<GameManager>().LevelComplete();
                switched = true;
            }
        }).WaitForCompletion();
    }

    void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name == "Stone") 
		{
			// Disabling the stone's collider first stops a second touch from counting it again
			// while it sinks.
			other.gameObject.GetComponent<MeshCollider> ().enabled = false;
			count--;
			other.transform.DOLocalMoveY (-20.71f, 1f).OnComplete (() => 
				{
					Destroy (other.gameObject);
					if (count <= 0)
					{
						FindObjectOfType<GameManager> ().LevelComplete ();
					}
				});
		}
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Stone") 
		{
            ProgressBar();
			other.gameObject.GetComponent<MeshCollider> ().enabled = false;
			count--;
			other.transform.DOLocalMoveY (-19.98f, 1f).OnComplete (() => 
				{
					Destroy (other.gameObject);
				});
		}

		if (other.gameObject.name == "Destroyer")
		{
			FindObjectOfType<GameManager> ().GameOver ();
		}
	}
}
