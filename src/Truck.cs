/*
 * Sets up the truck for levels 1 to 3 and reacts to what it meets. At level 1, touching a "Box"
 * completes the level; at level 2 the Box counts only after the trailer has been pulled onto the
 * truck. Start places the truck, and at level 3 the crane, and points the free look camera at the
 * truck or the hook. Exhaust particles follow the gas input each frame, and rain shows on one
 * start in four.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Truck : MonoBehaviour
{
	public Transform level2Poistion;
	public Transform level3Posistion;
    public Transform cranPosition;
    public Transform trailPosition;
    public GameObject freeLookCam;
    public GameObject RaccCame;
	public GameObject trailer;
    public GameObject crane;
    public GameObject SilencerParticles;
	public GameObject hook;
    public GameObject missionBriefing;
    public GameObject panelChild;
    bool isConnect;
    public GameObject rainParitcles;
    private int randomNumber;
    // Use this for initialization
    void Start ()
	{
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
        
        if (Preferences.Instance.Level == 2)
		{
            // The camera object is activated before FindObjectOfType runs, since that call finds
            // only active objects.
            freeLookCam.SetActive(true);
            RaccCame.SetActive(false);
            FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(this.gameObject.transform);
            freeLookCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 10;
			this.gameObject.transform.position = level2Poistion.transform.position;
            
        }
		if (Preferences.Instance.Level == 3)
		{
            freeLookCam.SetActive(true);
            RaccCame.SetActive(false);
            FindObjectOfType<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(hook.transform);
            freeLookCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 20;
			this.gameObject.transform.position = level3Posistion.transform.position;
			this.gameObject.transform.rotation = level3Posistion.transform.rotation;
            crane.transform.position = cranPosition.transform.position;
            crane.transform.rotation = cranPosition.transform.rotation;
        }
    }

	void OnTriggerEnter (Collider other)
	{
		if ((other.gameObject.name == "Box"))
		{
			if (Preferences.Instance.Level == 1)
			{
				FindObjectOfType<GameManager> ().LevelComplete ();
            }
            // isConnect is set only when the trailer tween ends, so at level 2 the Box counts only
            // with the trailer attached.
            if (Preferences.Instance.Level == 2 && isConnect)
			{
                FindObjectOfType<GameManager>().LevelComplete();
                other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}
		}
    }
    void Update()
    {
        if (gameObject.GetComponent <RCC_CarControllerV3>().gasInput == 0)
        {
            SilencerParticles.SetActive(false);
        }
        else
        {
            SilencerParticles.SetActive(true);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "TrailerPick")
        {
                // The high drag holds the truck nearly still during the 2 s trailer move, and it
                // is set back to 0.05 when the move ends.
                gameObject.GetComponent<Rigidbody>().drag = 200;
            other.gameObject.transform.DOMove(trailPosition.transform.position, 2f).OnComplete(() =>
                {
                    missionBriefing.SetActive(true);
                    panelChild.transform.DOLocalMoveX(0, 1f).SetEase(Ease.OutBounce);
                    FindObjectOfType<MissionAI>().txtStory.text = "Drive truck to the checkpoint";
                    isConnect = true;
                    gameObject.GetComponent<Rigidbody>().drag = 0.05f;
                });
            // Parenting at once makes the trailer follow the truck afterwards; DOMove itself works
            // in world space.
            other.transform.parent = gameObject.transform;
            other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
