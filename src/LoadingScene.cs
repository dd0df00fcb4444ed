/*
 * Resets the time scale, calls LevelSelection.startDialog, then loads GamePlay with the legacy
 * synchronous Application.LoadLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour {

    void Start()
    {
        Time.timeScale = 1;

        LevelSelection.startDialog();
        Application.LoadLevel("GamePlay");
        Invoke("LateStart",1f);
       
    }

     void LateStart()
    {
        
    }

       

}
