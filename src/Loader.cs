/*
 * Places a loader vehicle at a level-specific spawn point, then reacts when it drives into a
 * trigger by handing the scene over to other vehicles and cameras, or by playing an unloading
 * sequence that leads into a final cutscene and credits. Start reads Preferences.Instance.Level,
 * and so do most of the timed steps. Long sequences are chained through DOTween completion
 * callbacks and coroutines with fixed waits, so each step starts the next one. Cameras are
 * switched by toggling the free-look rig against another camera and then retargeting the
 * FreeLookCam found in the scene.
 */
using UnityEngine;
using System.Collections;
using DG;
using DG.Tweening;
using UnityStandardAssets.Cameras;

public class Loader : MonoBehaviour {
    [Header("Trailer Controlls")]
    public GameObject trailer;
    public GameObject trailerDoor;
	public GameObject sandParticles;
    public GameObject objToUnload;
    public GameObject excvator;
    public GameObject loadingPart;
    [Header("Levels Objects etc")]
    public GameObject btnUnload;
    public GameObject btnLoad;
    public GameObject freeLookCamera;
    public GameObject carDriveCamera;
    public GameObject animatObject;
    public GameObject level3Objects;
    public GameObject lvl8thObjects;
    public Transform level1Position;
    public Transform level4Positin;
    public Transform level8Position;
    public GameObject[] level8Objects;

    bool moveSandTexture;
    int randomNumber;
    /// <summary>
    /// Holds the child count of loadingPart; Unloading caches it before its loop.
    /// </summary>
    int objectCount;

    public GameObject SilencerParticles;

    public GameObject[] objectsToUnload;

    public bool isOther;
    public GameObject freeReg,myCame;

    public GameObject princeCharacters;

    public GameObject rawObjects, arrowsss;

    public GameObject allControlls;

    public GameObject particles;

    [Header("Only for switch to mobile tower Crane")]
    public GameObject newCamTarget3;
    public GameObject arrows;
    public GameObject driveControlls;
    public GameObject mobileTowerCraneFreak;
    public GameObject pickObject;
    public GameObject pickObject5;
    public GameObject loaderSecondPos;
    public GameObject mobileTowerCran;
    public GameObject[] level14ObjectsRB;

    [Header("Switch to Tower Crane")]
    public GameObject cameTarget;
    public GameObject cranControls;
    public GameObject cranFreak;

    [Header("Switch to ForkLifter")]
    public GameObject forkLifter;
    public GameObject forkEnvironment;
    public GameObject forkLifterPosition;
    public GameObject forLifterControlls;
    public GameObject leve11Arrows;

    [Header("Final Animation")]
    public GameObject deActiveObjects;
    public GameObject activatedObjects, creditScreen, creditText, finalScreen;
    public GameObject allControls, animationCamera, arrowsFinal, level8, level8Not;

	// Use this for initialization
	void Start () {
	    // Only levels 1, 4 and 8 reposition the loader; on any other level it keeps its scene
	    // placement and control state. Each branch copies a marker's position and rotation, turns
	    // off RCC driving, shows animatObject and starts WaitForKinematic.
	    if(Preferences.Instance.Level == 1)
        {
            this.gameObject.transform.position = level1Position.transform.position;
            this.gameObject.transform.rotation = level1Position.transform.rotation;
            this.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            this.animatObject.SetActive(true);
            StartCoroutine(WaitForKinematic());
        }else if(Preferences.Instance.Level == 4)
        {
            this.gameObject.transform.position = level4Positin.transform.position;
            this.gameObject.transform.rotation = level4Positin.transform.rotation;
            this.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            this.animatObject.SetActive(true);
            StartCoroutine(WaitForKinematic());
        }else if(Preferences.Instance.Level == 8)
        {
            this.gameObject.transform.position = level8Position.transform.position;
            this.gameObject.transform.rotation = level8Position.transform.rotation;
            this.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            this.animatObject.SetActive(true);
            StartCoroutine(WaitForKinematic());
        }
	}

    /// <summary>
    /// After 2 seconds the rigidbody becomes kinematic, so physics stops moving it; until then
    /// gravity and collisions still act on the freshly placed body.
    /// </summary>
    IEnumerator WaitForKinematic()
    {
        yield return new WaitForSeconds(2.0f);
        this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }

    /// <summary>
    /// Pulses the unload button from scale 1 to 0.8 and back in 0.2-second steps, so one cycle
    /// takes 0.6 seconds; the innermost completion callback calls this method again, so the pulse
    /// keeps repeating.
    /// </summary>
    void AnimateButton()
    {
        btnUnload.transform.DOScale(1f, 0.2f).OnComplete(() => {
            btnUnload.transform.DOScale(0.8f, 0.2f).OnComplete(() => {
                btnUnload.transform.DOScale(1f, 0.2f);
                AnimateButton();});
        });
    }
	
	// Update is called once per frame
	void Update () {
        // Falling to y -114.59 or lower ends the game; the check repeats every frame while the
        // loader stays that low.
        if(this.gameObject.transform.position.y <= -114.59f)
        {
            FindObjectOfType<GameManager>().GameOver();
        }
        if(moveSandTexture)
        {
            float temp = Time.time;
        }
        // The exhaust particles follow the throttle: an exact zero gasInput hides them and any
        // other value shows them.
        if(gameObject.GetComponent<RCC_CarControllerV3>().gasInput == 0)
        {
            SilencerParticles.SetActive(false);
        }else
        {
            SilencerParticles.SetActive(true);
        }
	}

    /// <summary>
    /// Hides the button first so it can't be pressed during the tilt. Over 3 seconds the load and
    /// the trailer tip to -40 degrees on z while the door swings to 40. Only the trailer tween
    /// starts WaitToEmpty, and its SetUpdate(true) makes it run on unscaled time, so it still
    /// finishes if Time.timeScale is 0.
    /// </summary>
    public void UnloadLoader()
    {
        this.btnUnload.SetActive(false);
        this.objToUnload.transform.DOLocalRotate(new Vector3(0, 0, -40), 3f);
        this.trailer.transform.DOLocalRotate(new Vector3(0, 90, -40), 3f).OnComplete(()=>
        {
            StartCoroutine(WaitToEmpty());
        }).SetUpdate(true);
        this.trailerDoor.transform.DOLocalRotate(new Vector3(0, 0, 40), 3f).OnComplete(()=>
        {
            
        });
    }

    /// <summary>
    /// Holds the tipped pose for 1.5 seconds, then returns all three parts to zero rotation over 3
    /// seconds and hides the sand straight away. On level 8, the trailer's return triggers
    /// FinalAnimation about 7.5 seconds after the button press (3 + 1.5 + 3).
    /// </summary>
    IEnumerator WaitToEmpty()
    {
        yield return new WaitForSeconds(1.5f);
        this.trailer.transform.DOLocalRotate(new Vector3(0,90,0),3f).OnComplete(()=>
        {
            if(Preferences.Instance.Level == 8)
            {
                FinalAnimation();
            }
        });
        this.trailerDoor.transform.DOLocalRotate(new Vector3(0, 0, 0), 3f);
        this.objToUnload.transform.DOLocalRotate(new Vector3(0, 0, 0), 3f);
        this.sandParticles.SetActive(false);
    }

    /// <summary>
    /// Waits 90 seconds before reporting the level complete.
    /// </summary>
    IEnumerator WaitTocomplete()
    {
        yield return new WaitForSeconds(90f);
        FindObjectOfType<GameManager>().LevelComplete();
    }

    /// <summary>
    /// A Destination trigger sets drag to 200, which nearly halts the rigidbody, and is destroyed
    /// so it fires only once. Only level 1 then blinks the screen and starts the 2-second handoff.
    /// Destroyer is matched by name, not by tag.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Destination")
        {
            gameObject.GetComponent<Rigidbody>().drag = 200f;
            Destroy(other.gameObject);
            if(Preferences.Instance.Level == 1)
            {
                FindObjectOfType<GameManager>().BlinkingScreen();
                StartCoroutine(WaitToBlinking());
            }
        }
        
        if(other.gameObject.name == "Destroyer")
        {
            FindObjectOfType<GameManager>().GameOver();
        }

    }

    /// <summary>
    /// After 2 seconds, moves the loader to its second marker and gives each level8Objects entry a
    /// Rigidbody so physics takes hold of them. It then shows the crane controls and points the
    /// free-look camera at cameTarget from 180 degrees, keeping wall clipping at 20 units.
    /// </summary>
    IEnumerator WaitToCrane()
    {
        yield return new WaitForSeconds(2f);
        this.driveControlls.SetActive(false);
        gameObject.transform.position = loaderSecondPos.transform.position;
        gameObject.transform.rotation = loaderSecondPos.transform.rotation;
        foreach (GameObject go in level8Objects)
        {
            go.AddComponent<Rigidbody>();
        }
        this.cranControls.SetActive(true);
        cranFreak.SetActive(true);
        this.freeReg.SetActive(true);
        this.myCame.SetActive(false);
        freeReg.GetComponent<FreeLookCam>().m_LookAngle = 180f;
        FindObjectOfType<FreeLookCam>().SetTarget(cameTarget.transform);
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
    }

    /// <summary>
    /// Swaps the follow camera for the free-look rig facing 180 degrees, then sets up by level. The
    /// two calls after the if-chain run for every level.
    /// </summary>
    IEnumerator WaitToBlinking()
    {
        yield return new WaitForSeconds(2f);
        this.driveControlls.SetActive(false);
        this.freeReg.SetActive(true);
        this.myCame.SetActive(false);
        this.arrows.SetActive(false);
        freeReg.GetComponent<FreeLookCam>().m_LookAngle = 180f;
        if(Preferences.Instance.Level == 1)
        {
            mobileTowerCraneFreak.SetActive(true);
            mobileTowerCran.SetActive(true);
            FindObjectOfType<FreeLookCam>().SetTarget(newCamTarget3.transform);
            FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 30f;
            FindObjectOfType<MissionAI>().txtStory.text = "Pick pillars and place on the marked area";
            // Hiding the loader here stops its coroutines, but this one still finishes the
            // remaining lines, because no further yield follows.
            this.gameObject.SetActive(false);
        }
        else if(Preferences.Instance.Level == 5)
        {
            pickObject5.SetActive(true);
            this.cranControls.SetActive(true);
            cranFreak.SetActive(true);
            this.gameObject.SetActive(false);
            FindObjectOfType<FreeLookCam>().SetTarget(newCamTarget3.transform);
            FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 35f;
            FindObjectOfType<MissionAI>().txtStory.text = "Pick pillars and place on the marked area";
        }
        else if (Preferences.Instance.Level == 8)
        {
            // On level 8 the camera stays on the loader, and Unloading turns the cargo into
            // physics bodies before the unload button appears.
            FindObjectOfType<FreeLookCam>().SetTarget(gameObject.transform);
            FindObjectOfType<MissionAI>().txtStory.text = "Press unload button to unload the Loader";
            Unloading();
            btnUnload.SetActive(true);
        }
        FindObjectOfType<GameManager>().ShowInstructions();
        pickObject.SetActive(true);
    }

    /// <summary>
    /// Every child of loadingPart needs a BoxCollider, or GetComponent returns null and the enable
    /// call throws. Adding a Rigidbody to each child lets the load react to gravity when the
    /// trailer tips.
    /// </summary>
    void Unloading()
    {
        objectCount = loadingPart.transform.childCount;
        for (int i = 0; i < objectCount; i++)
        {
            loadingPart.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().enabled = true;
            loadingPart.transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
        }
    }

    /// <summary>
    /// Shows the forklift and its controls, moves it to its marker, aims the camera at it from 180
    /// degrees at 15 units and updates the story. Deactivating the loader comes last, so every step
    /// before it still runs.
    /// </summary>
    void SwitchToForkLifter()
    {
        leve11Arrows.SetActive(false);
        forLifterControlls.SetActive(true);
        forkLifter.SetActive(true);
        forkLifter.transform.position = forkLifterPosition.transform.position;
        forkLifter.transform.rotation = forkLifterPosition.transform.rotation;
        forkEnvironment.SetActive(true);
        FindObjectOfType<FreeLookCam>().SetTarget(forkLifter.transform);
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 15f;
        FindObjectOfType<MissionAI>().txtStory.text = "Use lift to take domes upward";
        FindObjectOfType<GameManager>().ShowInstructions();
        FindObjectOfType<FreeLookCam>().m_LookAngle = 180f;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The excavator is hidden at once, while the camera change waits 2 seconds behind the blink.
    /// </summary>
    void FinalAnimation()
    {
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToChangeCam());
        excvator.SetActive(false);
    }

    /// <summary>
    /// Swaps the level 8 object sets, replaces the free-look camera with the animation camera, then
    /// gives the cutscene 20 seconds before the credits.
    /// </summary>
    IEnumerator WaitToChangeCam()
    {
        yield return new WaitForSeconds(2f);
        level8.SetActive(true);
        level8Not.SetActive(false);
        arrowsFinal.SetActive(false);
        freeLookCamera.SetActive(false);
        animationCamera.SetActive(true);
        deActiveObjects.SetActive(false);
        activatedObjects.SetActive(true);
        StartCoroutine(WaitToComplete());
    }

    IEnumerator WaitToComplete()
    {
        yield return new WaitForSeconds(20f);
        StartCredits();
    }

    /// <summary>
    /// Shows the credits and hides the controls, then scrolls the credit text to local y 890 over
    /// 20 seconds. The final screen appears only when that scroll completes.
    /// </summary>
    public void StartCredits()
    {
        creditScreen.SetActive(true);
        allControlls.SetActive(false);
        this.creditText.transform.DOLocalMoveY(890f, 20f).OnComplete(()=> {
            finalScreen.SetActive(true);
        });
    }

}
