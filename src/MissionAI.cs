/*
 * Sets up a mission's opening state from the mission value chosen in the inspector. Each handled
 * case turns on the needed vehicle, its freak object and UI controls, moves the vehicle to
 * playerPosition, and either configures the free-look camera or hands cameraPosition to the RCC
 * camera. The case also writes the mission's story line into txtStory. StartMission is the handler
 * that dismisses the mission panel and resumes time. txtStory is public and is also rewritten by
 * the Loader script as a level moves between vehicles.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class MissionAI : MonoBehaviour {

    /// <summary>
    /// Chooses which Start branch runs; a value outside Mission1 to Mission11 gets no setup at all.
    /// </summary>
    public Mission mission;
    public AudioClip buttonSound;
    public AudioSource audioSource;

    [Header("Vehcles")]
    public GameObject Excuator;
    public GameObject palletJack;
    public GameObject Loader,Crane,sCranHook,RoadRoller,mobileCran,Mixture,roadCreator,truck,buildozer, mobileTowerCrane,treeTrasplant, grassCutter,jeep;
    [Header("Vehcle Freaks")]
    public GameObject excvatorFreak;
    public GameObject staticCranFreak;
    public GameObject mobileCranFreak, mobileTowerCranFreak,heliFreak;
    [Header("UI Vehcle Controlls")]
    public GameObject palletJackControlls, loaderControlls,cranControlls,mCranControlls,mixtureControlls,vihcleControlls,roadCreatorControlls,driveControlls, buildozerControlls, characterCar, lifterControlls;
    [Header("Story Settings")]
    public Text txtStory;
    public GameObject missionPanel;
    public GameObject panelChild;
    [Header("Cameras Settings")]
    public GameObject freeRegCamera;
    public GameObject playerCamera, girl;
    public Transform cameraPosition;
    [Header("Positions")]
    public Transform playerPosition;

    [Header("For level 9 to 12")]
    public GameObject[] buttons;

    int taskToDo;

    /// <summary>
    /// Indexed as the mission number minus one, so Mission3 shows missions[2].
    /// </summary>
    string[] missions =
    {
        "Load the pillars in loader  ",
        "Pick wall pieces and place them",
        "Take furnicher in party area",
        "Place music instruments",
        "Place food cafe equipments",
        "Party club is ready, Let's do entertainment",
        "Important announcement",
        "Make the first floor of the club",
        "Place the first floor equipments",
        "Party club is ready",
        "You have to construct this Party Club",
        "Place kitchen equipments",
    };
    /// <summary>
    /// FindObjectOfType skips inactive objects, so each free-look branch activates freeRegCamera
    /// before looking up FreeLookCam. Each lookup then returns the first active FreeLookCam it
    /// finds.
    /// </summary>
    void Start () {
		switch(mission)
        {
            // Enables the Loader next to the mobile crane the player drives. The camera orbits
            // cameraPosition at look angle 0, keeping at least 20 units from walls.
            case Mission.Mission1:
                {
                    this.Loader.SetActive(true);
                    mobileCran.SetActive(true);
                    mobileCranFreak.SetActive(true);
                    mCranControlls.SetActive(true);
                    mobileCran.transform.position = playerPosition.transform.position;
                    mobileCran.transform.rotation = playerPosition.transform.rotation;
                    freeRegCamera.SetActive(true);
                    FindObjectOfType<FreeLookCam>().m_LookAngle = 0f;
                    FindObjectOfType<FreeLookCam>().SetTarget(cameraPosition.transform);
                    FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                    txtStory.text = missions[0];
                }
                break;
            // The static crane gets a wide orbit: look angle 180 and a 40-unit clip distance.
            case Mission.Mission2:
                {
                    Crane.SetActive(true);
                    staticCranFreak.SetActive(true);
                    cranControlls.SetActive(true);
                    Crane.transform.position = playerPosition.transform.position;
                    Crane.transform.rotation = playerPosition.transform.rotation;
                    freeRegCamera.SetActive(true);
                    FindObjectOfType<FreeLookCam>().m_LookAngle = 180f;
                    FindObjectOfType<FreeLookCam>().SetTarget(cameraPosition.transform);
                    FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 40f;
                    txtStory.text = missions[1];
                }
                break;
            // The camera follows the pallet jack itself rather than cameraPosition, at a close 7
            // units, and tilt is capped at 20 degrees.
            case Mission.Mission3:
                {
                    palletJack.SetActive(true);
                    driveControlls.SetActive(true);
                    palletJackControlls.SetActive(true);
                    palletJack.transform.position = playerPosition.transform.position;
                    palletJack.transform.rotation = playerPosition.transform.rotation;
                    freeRegCamera.SetActive(true);
                    FindObjectOfType<FreeLookCam>().m_LookAngle = 180f;
                    FindObjectOfType<FreeLookCam>().SetTarget(palletJack.transform);
                    FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 7f;
                    FindObjectOfType<FreeLookCam>().m_TiltMax = 20f;
                    txtStory.text = missions[2];
                }
                break;
            // Mission4 and Mission5 activate no vehicle and differ only in story text; the RCC
            // camera follows cameraPosition.
            case Mission.Mission4:
                {
                    freeRegCamera.SetActive(false);
                    playerCamera.SetActive(true);
                    playerCamera.GetComponent<RCC_Camera>().playerCar = cameraPosition.transform;
                    txtStory.text = missions[3];
                }
                break;
            case Mission.Mission5:
                {
                    freeRegCamera.SetActive(false);
                    playerCamera.SetActive(true);
                    playerCamera.GetComponent<RCC_Camera>().playerCar = cameraPosition.transform;
                    txtStory.text = missions[4];
                }
                break;
            // Places the mobile tower crane but leaves its freak object off, unlike Mission8, and
            // uses the RCC camera.
            case Mission.Mission6:
                {
                    mobileTowerCrane.SetActive(true);
                    mobileTowerCrane.transform.position = playerPosition.transform.position;
                    mobileTowerCrane.transform.rotation = playerPosition.transform.rotation;
                    freeRegCamera.SetActive(false);
                    playerCamera.SetActive(true);
                    playerCamera.GetComponent<RCC_Camera>().playerCar = cameraPosition.transform;
                    txtStory.text = missions[5];
                }
                break;
            // No vehicle is enabled; the free-look camera sits just 2 units from cameraPosition at
            // angle 90.
            case Mission.Mission7:
                {
                    freeRegCamera.SetActive(true);
                    FindObjectOfType<FreeLookCam>().m_LookAngle = 90f;
                    FindObjectOfType<FreeLookCam>().SetTarget(cameraPosition.transform);
                    FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 2f;
                    FindObjectOfType<FreeLookCam>().m_TiltMax = 20f;
                    txtStory.text = missions[6];
                }
                break;
            case Mission.Mission8:
                {
                    mobileTowerCrane.SetActive(true);
                    mobileTowerCranFreak.SetActive(true);
                    mobileTowerCrane.transform.position = playerPosition.transform.position;
                    mobileTowerCrane.transform.rotation = playerPosition.transform.rotation;
                    freeRegCamera.SetActive(true);
                    FindObjectOfType<FreeLookCam>().m_LookAngle = 180f;
                    FindObjectOfType<FreeLookCam>().SetTarget(cameraPosition.transform);
                    FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 35f;
                    txtStory.text = missions[7];
                }
                break;
            // The free-look rig is switched on and off in the same frame, so it ends inactive and
            // the RCC camera is the one in use.
            case Mission.Mission9:
                {
                    freeRegCamera.SetActive(true);
                    freeRegCamera.SetActive(false);
                    playerCamera.SetActive(true);
                    playerCamera.GetComponent<RCC_Camera>().playerCar = cameraPosition.transform;
                    txtStory.text = missions[8];
                }
                break;
            // Mission10 and Mission11 match apart from story text: the Loader is active, the
            // camera faces angle 0 at 5 units, and tilt is capped at 20 degrees.
            case Mission.Mission10:
                {
                    freeRegCamera.SetActive(true);
                    Loader.SetActive(true);
                    FindObjectOfType<FreeLookCam>().m_LookAngle = 0f;
                    FindObjectOfType<FreeLookCam>().SetTarget(cameraPosition.transform);
                    FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 5f;
                    FindObjectOfType<FreeLookCam>().m_TiltMax = 20f;
                    txtStory.text = missions[9];
                }
                break;
            case Mission.Mission11:
                {
                    freeRegCamera.SetActive(true);
                    Loader.SetActive(true);
                    FindObjectOfType<FreeLookCam>().m_LookAngle = 0f;
                    FindObjectOfType<FreeLookCam>().SetTarget(cameraPosition.transform);
                    FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 5f;
                    FindObjectOfType<FreeLookCam>().m_TiltMax = 20f;
                    txtStory.text = missions[10];
                }
                break;
        }
	}

    /// <summary>
    /// Restores Time.timeScale to 1 and slides the panel to local x -1601 over 0.5 seconds,
    /// deactivating it only when the slide ends. freakPanels is shown immediately, without waiting
    /// for the slide.
    /// </summary>
    public void StartMission()
    {
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale = 1;
        this.panelChild.transform.DOLocalMoveX(-1601f, 0.5f).OnComplete(()=>
        {
            missionPanel.SetActive(false);
        });
        FindObjectOfType<GameManager>().freakPanels.SetActive(true);
    }

   
}
