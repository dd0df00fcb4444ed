/*
 * Calls LevelSelection.startDialog, waits three seconds, then loads GamePlay while
 * Preferences.Instance.Twice is below 1 and MainMenu otherwise.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour
{

    void Start()
    {
        LevelSelection.startDialog();
        StartCoroutine(lateStart());
    }


    IEnumerator lateStart()
    {
        yield return new WaitForSeconds(3);
        if (Preferences.Instance.Twice<1)
        {
            Application.LoadLevel("GamePlay");
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }
}
