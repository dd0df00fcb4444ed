/*
 * Places furniture in six stages, one stage per press of a UI button that is shown only on level
 * 5. Each press animates every item of one group in turn, scaling it to full size while moving it
 * onto its matching marker. When the group ends, the button is re-enabled and the next press takes
 * the next group. The last group completes the level instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Furnicher : MonoBehaviour
{

    [Header("Musics Equipments")]
    public GameObject[] painting;
    public GameObject[] paintingPositions;
    public GameObject[] glasses;
    public GameObject[] glassesPositions;
    public GameObject[] tableG;
    public GameObject[] tableGPositions;
    public GameObject[] chairs;
    public GameObject[] chairsPosition;
    public GameObject[] lights;
    public GameObject[] lightsPosition;
    public GameObject[] lights1;
    public GameObject[] lightsPosition1;

    public GameObject button;
    public Button mButton;
    /// <summary>
    /// Index of the item being animated in the current group, reset to 0 after each group.
    /// </summary>
    int count = 0;

    public float speed = 1f;
    /// <summary>
    /// Current stage, 1 to 6: paintings, glasses, tables, chairs, lights, then the second lights.
    /// </summary>
    int placingCount = 1;
    void Start()
    {
        if (Preferences.Instance.Level == 5)
        {
            button.SetActive(true);
        }
    }
    /// <summary>
    /// Each group needs at least one item, because index 0 is read before any length check.
    /// </summary>
    public void Placing()
    {
        // Disabling the button stops another press from starting a second chain while items are
        // still moving; only a finished group turns it back on.
        mButton.enabled = false;
        if (placingCount == 1)
        {
            // Scale and move run together over speed seconds, and the next item waits for the
            // move's OnComplete.
            painting[count].transform.DOScale(1, speed);
            painting[count].transform.DOMove(paintingPositions[count].transform.position, speed).SetEase(Ease.InElastic).OnComplete(() => {
                count++;
                if (count < painting.Length)
                {
                    // Recursion through OnComplete places items one after another, so 3 paintings
                    // at speed 1 take about 3 seconds.
                    Placing();
                }
                else if (count >= painting.Length)
                {
                    mButton.enabled = true;
                    count = 0;
                    // Advancing the stage here makes the next press animate the next group.
                    placingCount++;
                }
            });
        }
        else if (placingCount == 2)
        {
            glasses[count].transform.DOScale(1, speed);
            glasses[count].transform.DOMove(glassesPositions[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() => {
                count++;
                if (count < glasses.Length)
                {
                    Placing();
                }
                else if (count >= glasses.Length)
                {
                    mButton.enabled = true;
                    count = 0;
                    placingCount++;
                }
            });
        }
        else if (placingCount == 3)
        {
            tableG[count].transform.DOScale(1, speed);
            tableG[count].transform.DOMove(tableGPositions[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() => {
                count++;
                if (count < tableG.Length)
                {
                    Placing();
                }
                else if (count >= tableG.Length)
                {
                    mButton.enabled = true;
                    count = 0;
                    placingCount++;
                }
            });
        }
        else if (placingCount == 4)
        {
            chairs[count].transform.DOScale(1, speed);
            chairs[count].transform.DOMove(chairsPosition[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() => {
                count++;
                if (count < chairs.Length)
                {
                    Placing();
                }
                else if (count >= chairs.Length)
                {
                    mButton.enabled = true;
                    count = 0;
                    placingCount++;
                }
            });
        }
        else if (placingCount == 5)
        {
            lights[count].transform.DOScale(1, speed);
            lights[count].transform.DOMove(lightsPosition[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() => {
                count++;
                if (count < lights.Length)
                {
                    Placing();
                }
                else if (count >= lights.Length)
                {
                    mButton.enabled = true;
                    count = 0;
                    placingCount++;
                }
            });
        }
        else if (placingCount == 6)
        {
            lights1[count].transform.DOScale(1, speed);
            lights1[count].transform.DOMove(lightsPosition1[count].transform.position, speed).SetEase(Ease.OutBounce).OnComplete(() => {
                count++;
                if (count < lights1.Length)
                {
                    Placing();
                }
                else if (count >= lights1.Length)
                {
                    // The final group does not re-enable the button or reset count; it completes
                    // the level and hides the button.
                    FindObjectOfType<GameManager>().LevelComplete();
                    button.SetActive(false);
                }
            });
        }
    }
}
