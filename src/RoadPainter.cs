using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Paints level 9 by fading out each "Road" object it touches. The level is complete once 80% of
/// the PickAble count is reached.
/// </summary>
public class RoadPainter : MonoBehaviour
{
    public GameObject progressBar;
    public Text progressCount;
    public Image fillImage;
    private int count;
    private int totalObjects;
    private float percentage;
    private int currCount;
    private bool switched;
    void Start () {
        if(Preferences.Instance.Level == 9)
        {
            progressBar.SetActive(true);
            currCount = totalObjects;
            totalObjects = GameObject.FindGameObjectsWithTag("PickAble").Length;
            percentage = (currCount / totalObjects);
            progressCount.text = percentage + "%";
            fillImage.fillAmount = percentage / 100;
        }
    }

	void FixedUpdate ()
	{
		if (gameObject.transform.position.y <= -114.59f)
		{
			FindObjectOfType<GameManager> ().GameOver ();
		}
	}
    public void ProgressBar()
    {
        // switched is kept across calls, so LevelComplete fires once in all.
        currCount++;
        percentage = ((float)currCount / (float)totalObjects) * 100f;
        progressCount.text = percentage.ToString();

        fillImage.DOFillAmount(percentage / 100f, 2).OnUpdate(() =>
        {
            progressCount.text = (int)(fillImage.fillAmount * 100) + "%";
            if (percentage >= 80f && switched == false)
            {
                if (Preferences.Instance.Level == 9)
                {
                    FindObjectOfType<GameManager>().LevelComplete();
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
    void OnTriggerEnter (Collider othe)
	{
		if (othe.gameObject.name == "Road" && (Preferences.Instance.Level == 9))
		{
			// DOFade needs a material whose shader supports transparency. Accessing .material
			// creates a per-object instance. The road's collider is disabled first so a second
			// touch during the fade does not count it again.
			othe.enabled = false;
			othe.gameObject.GetComponent<MeshRenderer> ().material.DOFade (0, 0.2f).OnComplete (() => 
				{
					// Progress is counted only after the fade ends.
					Destroy (othe.gameObject);
                    ProgressBar();
				});
		}
	}
}
