using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ends the level (complete or over), blinks the screen over camera and vehicle swaps, and shows or
/// hides the mission briefing.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Header("Panels")]
    public GameObject levelCompletePanel;
    public GameObject gameOverPanel;
    public GameObject freakPanels;
    public Image blinkingImage;

    public bool activeNow;
    bool isEnded;

    /// <summary>
    /// Only the first call of LevelComplete or GameOver counts; callers repeat them.
    /// </summary>
    public void LevelComplete()
    {
        EndLevel(levelCompletePanel);
    }

    public void GameOver()
    {
        EndLevel(gameOverPanel);
    }

    void EndLevel(GameObject panel)
    {
        if (isEnded)
            return;
        isEnded = true;
        panel.SetActive(true);
        freakPanels.SetActive(false);
    }

    /// <summary>
    /// The image fades in over 1.5 s and stays fully covering the screen until 2 s, when callers
    /// swap, then fades out over 1 s and is hidden. It runs on unscaled time, so a briefing that
    /// pauses play does not hold it.
    /// </summary>
    public void BlinkingScreen()
    {
        blinkingImage.gameObject.SetActive(true);
        blinkingImage.color = new Color(blinkingImage.color.r, blinkingImage.color.g, blinkingImage.color.b, 0);
        blinkingImage.DOFade(1, 1.5f).OnComplete(() =>
        {
            blinkingImage.DOFade(1, 0.5f).OnComplete(() =>
            {
                blinkingImage.DOFade(0, 1f).OnComplete(() =>
                {
                    blinkingImage.gameObject.SetActive(false);
                }).SetUpdate(true);
            }).SetUpdate(true);
        }).SetUpdate(true);
    }

    /// <summary>
    /// Shows the story that the caller has put in MissionAI.txtStory and pauses play until
    /// MissionAI.StartMission.
    /// </summary>
    public void ShowInstructions()
    {
        MissionAI missionAI = FindObjectOfType<MissionAI>();
        missionAI.missionPanel.SetActive(true);
        Vector3 position = missionAI.panelChild.transform.localPosition;
        missionAI.panelChild.transform.localPosition = new Vector3(0, position.y, position.z);
        freakPanels.SetActive(false);
        Time.timeScale = 0;
    }

    public void HidShowInstructions()
    {
        FindObjectOfType<MissionAI>().missionPanel.SetActive(false);
        freakPanels.SetActive(true);
        Time.timeScale = 1;
    }
}
