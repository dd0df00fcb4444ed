/*
 * Cuts grass: when this object's trigger touches a PickAble object named Grass, it spawns
 * particles, removes the grass and advances a progress bar. On level 2 the bar is shown and
 * reaching 80% completes the level through GameManager. Rain is turned on at start with a one in
 * four chance.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class GrassCutter : MonoBehaviour
{
    public GameObject rainParitcles;
    public GameObject grassParticles;
    public GameObject progressBar;
    public Text progressCount;
    public Image fillImage;
    int randomNumber;
    int count;
    int totalObjects;
    float percentage;
    int currCount;
    bool switched;

    [Header("For TreeTransplanter")]
    public GameObject treeTransplanter;
    public GameObject ttPosition;
    public GameObject activeObjects;
    void Start()
    {
        count = GameObject.FindGameObjectsWithTag("PickAble").Length;
        // Integer Random.Range excludes its upper bound, so the result is 0 to 3 and rain shows
        // only on 3.
        randomNumber = Random.Range(0, 4);
        if (randomNumber == 3)
        {
             rainParitcles.SetActive(true);
        }
        if (Preferences.Instance.Level == 2)
        {
            progressBar.SetActive(true);
            // totalObjects is still 0 here, so currCount starts at 0 and the bar shows 0%.
            currCount = totalObjects;
            totalObjects = GameObject.FindGameObjectsWithTag("PickAble").Length;
            percentage =  currCount / totalObjects;
            progressCount.text = percentage + "%";
            fillImage.fillAmount = percentage / 100;
        }
    }
    public void ProgressBar()
    {
        currCount++;
        // Float division gives a 0 to 100 value; 8 of 10 cut gives 80, which meets the threshold.
        percentage =  (float)(currCount) / (float)totalObjects * 100;
        progressCount.text = percentage.ToString();
        fillImage.DOFillAmount(percentage / 100, 2).OnUpdate(() =>
        {
            // The label follows the animated fill rather than the target, so it counts up over the
            // 2 seconds.
            progressCount.text = (int)(fillImage.fillAmount * 100) + "%";
            // switched is kept across cuts, so the level check runs once in all.
            if (percentage >= 80 && !switched)
            {
                if (Preferences.Instance.Level == 2)
                {
                    SwitchToTreeTrasplanter();
                }
                switched = true;
            }
        }).WaitForCompletion();
    }
    void OnTriggerEnter(Collider othe)
    {
        if (othe.gameObject.name == "Grass" && othe.gameObject.tag == "PickAble")
        { 
            GameObject grass = Instantiate(grassParticles, othe.transform.position, Quaternion.identity) as GameObject;
            Destroy(grass, 5);
            // Disabling the collider stops this grass from triggering again before Destroy removes
            // it at the end of the frame.
            othe.gameObject.GetComponent<BoxCollider>().enabled = false;
            ProgressBar();
            Destroy(othe.gameObject);
        }
    }

    void SwitchToTreeTrasplanter()
    {
        FindObjectOfType<GameManager>().LevelComplete();
    }

    IEnumerator WaitToSwtich()
    {
        yield return new WaitForSeconds(2);
        // After 2 seconds the tree transplanter takes the marker's position and rotation, the
        // free-look camera follows it, and this object is turned off.
        treeTransplanter.SetActive(true);
        treeTransplanter.transform.position = ttPosition.transform.position;
        treeTransplanter.transform.rotation = ttPosition.transform.rotation;
        activeObjects.SetActive(true);
        FindObjectOfType<FreeLookCam>().SetTarget(treeTransplanter.transform);
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 20;
        gameObject.SetActive(false);
    }
}
