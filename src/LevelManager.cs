/*
 * Picks the level to run at scene start and drives its scripted extras. Start chooses the level
 * number (the test override, a forced level 11 on the first run tracked by Preferences.Twice, or
 * the saved level), activates the matching object in Levels and sets the ambient light. It then
 * starts level-specific sequences by Invoke. Those sequences are chains of coroutines that each
 * wait, ask GameManager to blink the screen and retarget the free-look camera; the level 7 tour is
 * counted by count, and the level 10/11 hall loop runs until isCompleted is set. The music methods
 * step shared track and animation indices forward or back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LevelManager : MonoBehaviour
{
    [Header("Levels Settings")]
    public GameObject[] Levels;
    /// <summary>
    /// Level numbers are 1-based: Start indexes Levels with curLevel - 1, so level 11 needs at
    /// least 11 entries.
    /// </summary>
    private int curLevel;

    [Header("Only for Testing Levels")]
    public bool testLevel;
    public int testLevelNum = 1;

    [Header("Specic levels UI")]
    public GameObject btnLeftRigh;
    public GameObject btnLeft;
    public GameObject btnRight;
    public Transform reversButton;

    [Header("For 7th Level Onley")]
    public GameObject freeRegCam;
    public GameObject position1;
    public GameObject position2;
    public GameObject position3;
    public GameObject position4;
    /// <summary>
    /// Counts finished tour stops in level 7; ChangeCameraPosition stops re-entering once it
    /// reaches 3.
    /// </summary>
    int count;

    [Header("Musics Management")]
    public AudioSource audioSource;
    public AudioClip[] musics;
    public Animation[] characters;
    public Animation[] characters1;
    public GameObject musicPlayer;
    /// <summary>
    /// musicsCount indexes musics and wraps at its length; animCount indexes animations but is kept
    /// within 0..2, so only the first three names are ever played.
    /// </summary>
    int musicsCount;
    int animCount;
    string[] animations = { "norther", "robot","snamk","step", "belly" };

    [Header("Level 10th Animations")]
    public GameObject position102;
    public GameObject position101;
    public bool isCompleted;
    /// <summary>
    /// Seconds the camera stays on each hall before moving on; Start sets 20 for level 10 and 8 for
    /// level 11.
    /// </summary>
    float time=20;
    [Header("For Level 6")]
    public GameObject placingCharacters, myCame, TargetInsideTheStage;
    // Start is called before the first frame update
    void Start()
    {
        if (testLevel)
        {
            curLevel = testLevelNum;
            Preferences.Instance.Level = testLevelNum;
        }
        else
        {
            // Twice sends the first run to level 11 and is incremented, so later runs read the
            // saved level instead.
            if (Preferences.Instance.Twice < 1)
            {
                curLevel = 11;
                Preferences.Instance.Level = 11;
                Preferences.Instance.Twice++;
            }
            else
            {
                curLevel = Preferences.Instance.Level;
            }
        }

        Levels[curLevel -1].SetActive(true);

        // Levels 6 and 7 get a darker greenish ambient light; every other level uses a near-white
        // one.
        if (curLevel >= 6 && curLevel < 8)
            RenderSettings.ambientLight    = new Color(.3f,.4f,.2f,0);
        else
            RenderSettings.ambientLight = new Color(.9f, .9f, .9f, .9f);

        if (Preferences.Instance.Level == 7)
        {

         Invoke("ChangeCameraPosition", 5);
        }

        // Both hall levels play music and start the hall loop; level 11 holds each hall 8 s
        // instead of 20 s.
        if (Preferences.Instance.Level == 10||Preferences.Instance.Level==11)
        {
            if (Preferences.Instance.Level == 11)
            {
                time = 8;
            }
            else
            {
                time = 20;
            }
            StartMusics();
            Invoke("FocusHal1",time);
        }
    }

    /// <summary>
    /// Hides the left/right button group and moves reversButton to a bottom-left anchor;
    /// ResetButtonsPositions undoes both with a bottom-right anchor.
    /// </summary>
    public void ChangeButtonsPositions()
    {
        btnLeftRigh.SetActive(false);
        reversButton.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
        reversButton.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
        reversButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-439, -178);
    }

    public void ResetButtonsPositions()
    {
        btnLeftRigh.SetActive(true);
        reversButton.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
        reversButton.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
        reversButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(301, -178);
    }

#region Level 7 Tour
    /// <summary>
    /// Entry point of the level 7 tour, reached from Start after 5 s and again from WaitToRecall.
    /// Trace: t=5 blink, t=7 position2 (count 1); t=12 blink, t=14 position1 (count 2); t=19 blink,
    /// t=21 position2 again with the story text (count 3), which hands over to WaitToPosition3; the
    /// recall at t=26 then stops at this guard.
    /// </summary>
    void ChangeCameraPosition()
    {
        if (count == 3)
        {
            return;
        }
        // Only the first stop hides the instructions panel.
        if (count == 0)
        {
            FindObjectOfType<GameManager>().HidShowInstructions();

        }
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToChangePosition());
    }

    IEnumerator WaitToChangePosition()
    {
        GameObject position=null;
        float time = 2;
        yield return new WaitForSeconds(time);
        // Even counts aim at position2 from -90 degrees and show the story; odd counts aim at
        // position1 from 90 degrees. count is never negative, so one branch always runs.
        if (count % 2==0)
        {
            position = position2;
            freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = -90;
            FindObjectOfType<MissionAI>().txtStory.text = "We have to update the party club so we have to construct first floor";
            FindObjectOfType<GameManager>().ShowInstructions();

        }
        else if (count % 2 == 1)
        {
            position = position1;
            freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = 90;

        }

        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 20;
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(position.transform);
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance=2;

        // The recall is scheduled before count is incremented; when it fires 5 s later, the guard
        // in ChangeCameraPosition sees the new count.
        StartCoroutine(WaitToRecall());
        count++;
        if (count == 3)
        {
            print("Next Position");
            FindObjectOfType<GameManager>().BlinkingScreen();
            StartCoroutine(WaitToPosition3());
        }

    }

    IEnumerator WaitToRecall()
    {
        yield return new WaitForSeconds(5);
        ChangeCameraPosition();

    }
    /// <summary>
    /// Third stop, 2 s after the blink made at count 3: faces position3 from 180 degrees, then
    /// Position3 holds that view for 5 s before blinking toward position4.
    /// </summary>
    IEnumerator WaitToPosition3()
    {
        yield return new WaitForSeconds(2);
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 20;
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = 180;
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(position3.transform);
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 2;
        StartCoroutine(Position3());
    }

    IEnumerator Position3()
    {
        yield return new WaitForSeconds(5);
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToPosition4());
    }

    /// <summary>
    /// The final stop shows the closing story line; Position4 completes the level 3 s later, about
    /// 33 s after Start in the trace above.
    /// </summary>
    IEnumerator WaitToPosition4()
    {
        yield return new WaitForSeconds(2);
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 20;
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = 180;
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(position4.transform);
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 2;
        FindObjectOfType<MissionAI>().txtStory.text = "You have to construct first floor now.";
        FindObjectOfType<GameManager>().ShowInstructions();
        StartCoroutine(Position4());
    }
    /// <summary>
    /// The last step of the tour: 3 s after the last briefing the level is complete.
    /// </summary>
    IEnumerator Position4()
    {
        yield return new WaitForSeconds(3);
        FindObjectOfType<GameManager>().LevelComplete();
    }

    #endregion
    #region Audio Management

    /// <summary>
    /// Plays the current musicsCount track without changing any index, so it resumes whichever
    /// track NextMusic or PreviousMusic last selected.
    /// </summary>
    public void StartMusics()
    {
        musicPlayer.SetActive(true);
        audioSource.clip = musics[musicsCount];
        audioSource.Play();
    }

    public void NextMusic()
    {
        // animCount is raised before its wrap check, so 2 becomes 3 and resets to 0; starting from
        // 0, the first press plays index 1. The two indices wrap separately, so with four tracks
        // they drift apart.
        animCount++;
        musicsCount++;
        if (musicsCount >= musics.Length)
        {
            musicsCount = 0;
        }
        audioSource.clip = musics[musicsCount];
        audioSource.Play();
        print("Anim Count: " + animCount);
        if (animCount == 3)
        {
            animCount = 0;
        }
        // Only levels 6 and 10 animate characters; level 11 changes the music alone.
        if (Preferences.Instance.Level == 6)
        {
            foreach (Animation item in characters)
            {
                item.Play(animations[animCount]);
            }
        }
        else if (Preferences.Instance.Level == 10)
        {
            foreach (Animation item in characters1)
            {
                item.Play(animations[animCount]);
            }
        }
    }
    public void PreviousMusic()
    {
        // Mirrors NextMusic: below zero, musicsCount wraps to the last track and animCount to 2.
        animCount--;
        musicsCount--;
        if (musicsCount < 0)
        {
            musicsCount = musics.Length - 1;
        }
        if (animCount < 0)
        {
            animCount = 2;
        }
        audioSource.clip = musics[musicsCount];
        audioSource.Play();
        if (Preferences.Instance.Level == 6)
        {
            foreach (Animation item in characters)
            {
                item.Play(animations[animCount]);
            }
        }
        else if (Preferences.Instance.Level == 10)
        {
            foreach (Animation item in characters1)
            {
                item.Play(animations[animCount]);
            }
        }
    }

    #endregion

    /// <summary>
    /// Hall loop for levels 10 and 11: hall 1, wait time, hall 2, wait time, back to hall 1. Each
    /// leg is a 2 s blink plus time, so a full loop takes 44 s at level 10 and 20 s at level 11.
    /// isCompleted is checked only here and in FocusHal2, so a leg already started still finishes
    /// its camera move.
    /// </summary>
    void FocusHal1()
    {
        if (isCompleted)
            return;
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitForHall1());
    }


    IEnumerator WaitForHall1()
    {
        yield return new WaitForSeconds(2.0f);
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 20;
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = 90;
        // This re-enables the camera that HoldHall2View turned off during the previous hall 2
        // visit.
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().enabled = true;
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(position101.transform);
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 5;
        StartCoroutine(StayAtHall1());
    }
    IEnumerator StayAtHall1()
    {
        yield return new WaitForSeconds(time);
        FocusHal2();
    }
    void FocusHal2()
    {
        if (isCompleted)
            return;
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitForHall2());
     
    }

    IEnumerator WaitForHall2()
    {
        yield return new WaitForSeconds(2.0f);
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 20;
        // Started before the retarget, this disables the camera component 2 s later, so the hall 2
        // view stays fixed until WaitForHall1 re-enables it.
        StartCoroutine(HoldHall2View());
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = 0;
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(position102.transform);
        FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 5;
        StartCoroutine(StayAtHall2());
    }
    IEnumerator StayAtHall2()
    {
        yield return new WaitForSeconds(time);
        FocusHal1();
    }
   
    IEnumerator HoldHall2View()
    {
        yield return new WaitForSeconds(2);
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().enabled = false;
    }

    #region Level 6 Stage

    /// <summary>
    /// Starts music through whichever LevelManager FindObjectOfType returns. After 10 s it blinks,
    /// and 1.5 s later it switches from the free-look camera to myCame.
    /// </summary>
    public void AfterEntering()
    {
        FindObjectOfType<LevelManager>().StartMusics();
        StartCoroutine(WaitForThirdPosition());
    }

    IEnumerator WaitForThirdPosition()
    {
        yield return new WaitForSeconds(10);
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToBlinking2());
    }

    IEnumerator WaitToBlinking2()
    {
        yield return new WaitForSeconds(1.5f);
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_LookAngle = 90;
        freeRegCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 20;
        // myCame is activated before freeRegCam is deactivated, and its RCC_Camera is given
        // TargetInsideTheStage as the transform to follow.
        myCame.SetActive(true);
        freeRegCam.SetActive(false);
        myCame.GetComponent<RCC_Camera>().playerCar = TargetInsideTheStage.transform;

    }
    #endregion
    /// <summary>
    /// Moves placingCharacters along local Z to 96.99 over 90 s, snaps it back to 78.47642 with a
    /// zero-length tween, then calls itself, so the move repeats without end. SetUpdate(true) on
    /// the outer tween makes it run independent of Time.timeScale.
    /// </summary>
    void AnimatePlacingCharacter()
    {
        placingCharacters.transform.DOLocalMoveZ(96.99f, 90).OnComplete(()=> {
            placingCharacters.transform.DOLocalMoveZ(78.47642f, 0).OnComplete(()=> {
                AnimatePlacingCharacter();
            });
        }).SetUpdate(true);
    }
}
