/*
 * Places music equipment at level 9 in three button presses: bases, then speakers, then chairs.
 * Each item is scaled to full size and bounced onto its marker, one after another. Placing chains
 * its own tweens through count and placingCount, which are shared across the stages, and the last
 * chair completes the level.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class SecondInternalFloor : MonoBehaviour
{

	[Header ("Musics Equipments")]
    public GameObject[] basee;
    public GameObject[] baseePositions;
    public GameObject[] speakers;
    public GameObject[] speakersPositions;
    public GameObject[] chairs;
    public GameObject[] chairsPosition;
    public GameObject button;
	public Button mButton;
    int count;
    public float speed =1f;
    /// <summary>
    /// Stage number: 1 places bases, 2 speakers, 3 chairs.
    /// </summary>
    private int placingCount = 1;

    // Use this for initialization
    void Start()
    {
        if (Preferences.Instance.Level == 9)
        {
            button.SetActive(true);
        }
    }
    public void Placing()
    {
        // The button stays off while a stage's tweens chain, so a press can't start a second chain
        // over the same count.
        mButton.enabled = false;
        if (placingCount == 1)
        {
            basee[count].transform.DOScale(1f, speed);
            // Each item uses the marker at the same index, so each positions array needs at least
            // as many entries as its item array.
            basee[count].transform.DOMove(baseePositions[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() =>
            {
                // The next item starts only when this move ends; with three bases, one press runs
                // three tweens in turn.
                count++;
                if (count < basee.Length)
                {
                    Placing();
                }
                else if (count >= basee.Length)
                {
                    mButton.enabled = true;
                    // Resetting count and moving to the next stage lets the next press start at
                    // the first speaker.
                    count = 0;
                    placingCount++;
                }
            });

        }
        else if (placingCount == 2)
        {
            speakers[count].transform.DOScale(1f, speed);
            speakers[count].transform.DOMove(speakersPositions[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() =>
                {
                    count++;
                    if (count < speakers.Length)
                    {
                        Placing();
                    }
                    else if (count >= speakers.Length)
                    {
                        mButton.enabled = true;
                        count = 0;
                        placingCount++;
                    }
                });
        }
        else if (placingCount == 3)
        {
            chairs[count].transform.DOScale(1f, speed);
            chairs[count].transform.DOMove(chairsPosition[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() => 
                {
                    count++;
                    if (count < chairs.Length)
                    {
                        Placing();
                    }
                    else if (count >= chairs.Length)
                    {
                        button.SetActive(false);
                        FindObjectOfType<GameManager>().LevelComplete();
                    }
                });
        }
    }
}
