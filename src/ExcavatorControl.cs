/*
 * Drives an excavator's body, lBow, arm and hand each physics step from four State fields, clamped
 * to per-joint limits. The hand's angle turns the pickNow and dropNow flags on and off. Trigger
 * and collision callbacks use those flags to load sand or attach a PickAble object. Lowering the
 * hand far enough calls DropObject, which advances ProgressBar. On level 8 that progress hands
 * control to the loader after a screen blink and a 2-second wait. Falling too low or touching a
 * Destroyer trigger ends the game.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Images = UnityEngine.UI;
using Text = UnityEngine.UI.Text;
public class ExcavatorControl : MonoBehaviour
{
    [Header("Basic Excvator Controlls")]
    public Transform body;
    public Transform lBow;
    public Transform arm;
    public Transform hand;

    public float minBody, maxBody;
    public float minLBow, maxLBow;
    public float minArm, maxArm;
    public float minHand, maxHand;

    /// <summary>
    /// Each State field sets a joint's motion in FixedUpdate: 1 turns it toward its max limit, -1
    /// toward its min limit, and any other value holds it still. Limits are signed degrees in
    /// -180..180.
    /// </summary>
    public int StateBody, StateLBow, StateArm, StateHand;
    public GameObject sand;
    public GameObject sandInhand;
    public GameObject handObject;
    public GameObject sandParticles;

    [Header("Hand Controlls")]
    [Header("Switch To Mixture")]
    public bool pickNow;
    public bool dropNow;
    public bool picked;
    public int attempt;
    public GameObject missionPanel;
    public GameObject pickObject;
    public Transform objPosition;
    public Material redTrans, greenTran;
    public GameObject rainParitcles;
    int randomNumber;
    public GameObject progressBar;
    public Text progressCount;
    public Images.Image fillImage;
    private float angle;
    private int totalObjects;
    private float percentage;
    private int currCount;
    // Use this for initialization
    private void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so this yields 0 to 3, and
        // rain shows on one start in four.
        randomNumber = Random.Range(0, 4);

        if (randomNumber == 3)
            rainParitcles.SetActive(true);

        if (Preferences.Instance.Level == 8)
            progressBar.SetActive(true);

        // totalObjects still holds its default 0 here, so currCount starts at 0. With totalObjects
        // then set to 2, the integer division gives 0, so the bar opens at "0%" with an empty
        // fill.
        currCount = totalObjects;
        totalObjects = 2;
        percentage = (currCount / totalObjects);
        progressCount.text = percentage + "%";
        fillImage.fillAmount = percentage / 100;
    }
    /// <summary>
    /// Counts one more dropped object and tweens the fill to the new share over 2 seconds. With
    /// totalObjects at 2, the first call gives 50 and the second 100. On each tween update the text
    /// is rewritten as the whole-number fill percent.
    /// </summary>
    public void ProgressBar()
    {
        currCount++;
        percentage = (float)currCount / (float)totalObjects * 100f;
        progressCount.text = percentage.ToString();
        bool switched = false;

        fillImage.DOFillAmount(percentage / 100, 2).OnUpdate(() =>
        {
            progressCount.text = ((int)(fillImage.fillAmount * 100)) + "%";
            // This check runs on every tween update; switched lets it hand over once. On level 8
            // the first drop (50%) already passes 40, so the loader switch starts while the bar is
            // still filling.
            if (percentage >= 40.0f && Preferences.Instance.Level == 8 && !switched)
            {
                print("Switching");
                SwitchToLoader();
                switched = true;

            }
        }).WaitForCompletion();
    }

    GameObject myBox;

    [Header("Switch to Water Tank")]
    public GameObject waterTank;
    public GameObject driveControlls;
    public GameObject tankPosition;
    public GameObject extraExcvators, excvatorFreak;
    public GameObject waterTankObjects;

    public GameObject freeRegCam;
    public GameObject carCamera;

    public GameObject downGoingObject;
    public GameObject parentOfDrop;


    /// <summary>
    /// Blinks the screen; WaitToBlinking then swaps the scene to the water tank 2 seconds later.
    /// </summary>
    private void SwitchToWterTank()
    {
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToBlinking());
    }

    /// <summary>
    /// Shows the tank and its controls, moves the tank to tankPosition's position and rotation, and
    /// sets the mission text. It points the RCC camera at the tank and finally deactivates this
    /// excavator, which also stops its FixedUpdate.
    /// </summary>
    IEnumerator WaitToBlinking()
    {
        yield return new WaitForSeconds(2f);

        waterTankObjects.SetActive(true);
        excvatorFreak.SetActive(false);
        driveControlls.SetActive(true);
        waterTank.SetActive(true);
        extraExcvators.SetActive(false);
        waterTank.transform.position = tankPosition.transform.position;
        waterTank.transform.rotation = tankPosition.transform.rotation;
        FindObjectOfType<MissionAI>().txtStory.text = "Drive water tank to fill canal";
        FindObjectOfType<GameManager>().ShowInstructions();

        freeRegCam.SetActive(false);
        carCamera.SetActive(true);
        carCamera.GetComponent<RCC_Camera>().playerCar = waterTank.transform;
        gameObject.SetActive(false);

    }

    /// <summary>
    /// While pickNow is set, a PickAble trigger loads sand and sets check back to true, so the next
    /// lowering can drop it. The else belongs to the pickNow test, so a Box turns green only while
    /// not picking.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (pickNow)
        {
            if (other.gameObject.tag == "PickAble")
            {
                sandInhand.SetActive(true);
                picked = true;
                pickNow = false;
                check = true;
            }
        }
        else

            if (other.gameObject.name == "Box")
        {
            myBox = other.gameObject;
            other.gameObject.GetComponent<MeshRenderer>().material = greenTran;
        }
    }
    /// <summary>
    /// A Destination trigger parks the excavator by freezing physics, turning off RCC input and
    /// hiding the drive UI. The trigger is destroyed so this runs only once.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            driveControlls.SetActive(false);
            Destroy(other.gameObject);
        }
        if(other.gameObject.name == "Destroyer")
        {
            FindObjectOfType<GameManager>().GameOver();
        }
    }
    /// <summary>
    /// Gates DropObject. FixedUpdate calls it only while check is true, and a completed drop clears
    /// it. Only OnTriggerStay's pickup sets it again, so each such pickup allows one drop.
    /// </summary>
    bool check = true;
    private void OnTriggerExit(Collider other)
    {
        print("Before: " + other.gameObject.tag);

        if (other.gameObject.name == "Box")
        {
            myBox = other.gameObject;
            other.gameObject.GetComponent<MeshRenderer>().material = redTrans;
        }

    }
    /// <summary>
    /// The object's Rigidbody is destroyed and its BoxCollider disabled so it stops simulating. It
    /// is then parented to handObject and snapped to objPosition so it moves with the hand. Unlike
    /// the trigger pickup, this leaves check unchanged.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (pickNow == true)
        {
            if (other.gameObject.tag == "PickAble")
            {
                Rigidbody _objectRigidbody = other.gameObject.GetComponent<Rigidbody>();
                Destroy(_objectRigidbody);
                pickObject = other.gameObject;
                pickObject.gameObject.GetComponent<BoxCollider>().enabled = false;
                pickObject.gameObject.transform.parent = handObject.transform;
                pickObject.gameObject.transform.position = objPosition.transform.position;
                picked = true;
                pickNow = false;


            }
        }

    }
    /// <summary>
    /// Needs dropNow, an attempt of 0 or 1, and a held object. On level 8 the object gets its
    /// collider and a new Rigidbody back so it falls under parentOfDrop, and picking re-arms 2
    /// seconds later. On every level, check is cleared and ProgressBar counts the drop.
    /// </summary>
    void DropObject()
    {
        if (dropNow)
        {
            if (attempt == 0 || attempt == 1)
            {
                if (picked)
                {
                    if (Preferences.Instance.Level == 8)
                    {
                        pickObject.gameObject.GetComponent<BoxCollider>().enabled = true;
                        print("CallingInside");
                        pickObject.AddComponent<Rigidbody>();
                        pickObject.transform.parent = parentOfDrop.transform;
                        StartCoroutine(WaitToPickNowTrue());
                    }

                    check = false;
                    ProgressBar();
                }
            }
        }
    }
    /// <summary>
    /// FixedUpdate's hand logic can overwrite pickNow again on any later step in which the hand
    /// moves.
    /// </summary>
    IEnumerator WaitToPickNowTrue()
    {
        yield return new WaitForSeconds(2f);
        
        pickNow = true;
        picked = false;
    }
    /// <summary>
    /// Sets attempt to 1, which still passes DropObject's attempt test.
    /// </summary>
    IEnumerator StropDroping()
    {
        yield return new WaitForSeconds(2f);
        sandParticles.SetActive(false);
        picked = false;
        attempt = 1;
    }

    [Header("Switch to Loader")]
    public GameObject loader;
    public GameObject laoderControlls;
    public GameObject loaderLoadingObject;
    public GameObject loaderLevel8Objects;
    public GameObject level8Arrows;
    public GameObject animateObject;
    public void SwitchToLoader()
    {
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToFadeInOut());
    }
    /// <summary>
    /// Passes camera and input from this excavator to the loader and makes the loader's Rigidbody
    /// dynamic. It shows the loader UI and level 8 objects and hides the drop parent, loading
    /// object, progress bar and animateObject.
    /// </summary>
    IEnumerator WaitToFadeInOut()
    {
        yield return new WaitForSeconds(2f);
        excvatorFreak.SetActive(false);
        freeRegCam.SetActive(false);
        carCamera.SetActive(true);
        carCamera.GetComponent<RCC_Camera>().playerCar = loader.transform;

        if (Preferences.Instance.Level == 8)
            FindObjectOfType<MissionAI>().txtStory.text = "Drive loader to outside of the castle";
        FindObjectOfType<GameManager>().ShowInstructions();
        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        loader.GetComponent<RCC_CarControllerV3>().canControl = true;
        loader.GetComponent<Rigidbody>().isKinematic = false;
        laoderControlls.SetActive(true);
        level8Arrows.SetActive(true);
        parentOfDrop.SetActive(false);
        loaderLoadingObject.SetActive(false);
        loaderLevel8Objects.SetActive(true);
        progressBar.SetActive(false);
        animateObject.SetActive(false);
    }
    void FixedUpdate()
    {
        // This condition ends the game if the excavator falls below the allowed height
        if (gameObject.transform.position.y <= -114.59f)
        {
            // Runs on every fixed step while the excavator stays at or below this height.
            FindObjectOfType<GameManager>().GameOver();
        }

        // localEulerAngles reports 0..360, so values above 180 are shifted down by 360 (350
        // becomes -10) before the signed limits are tested. The test uses the angle before the
        // step, so a joint can pass its limit by one increment: with maxBody at 30 and the body at
        // 29.5, one 0.8 step leaves it at 30.3.
        switch (StateBody)
        {
            case 1:
                angle = body.transform.localEulerAngles.y; // Map the angle into the -180..180 range
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxBody)

                    body.localEulerAngles += new Vector3(0.0f, 0.8f, 0.0f);
                break;
            case -1:
                angle = body.transform.localEulerAngles.y;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minBody)
                    body.localEulerAngles -= new Vector3(0.0f, 0.8f, 0.0f);
                break;
        }
        // lBow, arm and hand turn about local Z by 0.6, 0.4 and 2.0 degrees per fixed step.
        switch (StateLBow)
        {
            case 1:
                {
                    angle = lBow.transform.localEulerAngles.z;
                    angle = angle > 180 ? angle - 360 : angle;

                    if (angle < maxLBow)
                        lBow.localEulerAngles += new Vector3(0.0f, 0.0f, 0.6f);
                    break;
                }
            case -1:
                angle = lBow.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minLBow)
                    lBow.localEulerAngles -= new Vector3(0.0f, 0.0f, 0.6f);
                break;
        }
        switch (StateArm)
        {
            case 1:
                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxArm)
                    arm.localEulerAngles += new Vector3(0.0f, 0.0f, 0.4f);
                break;
            case -1:
                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minArm)
                    arm.localEulerAngles -= new Vector3(0.0f, 0.0f, 0.4f);
                break;
        }
        switch (StateHand)
        {
            // Once the angle before this step is -20 or higher, picking is armed and dropping is
            // cancelled.
            case 1:
                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxHand)
                {

                    hand.localEulerAngles += new Vector3(0.0f, 0.0f, 2.0f);
                    if (angle >= -20)
                    {
                        pickNow = true;
                        dropNow = false;
                    }
                }
                break;
            // Below -20, picking is disarmed; at -50 or lower, dropping is armed and DropObject
            // runs if check allows. Stepping down from -51 calls it, and later steps toward
            // minHand skip it because the drop cleared check.
            case -1:
                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180 ? angle - 360 : angle;

                if (angle > minHand)
                {

                    hand.localEulerAngles -= new Vector3(0.0f, 0.0f, 2.0f);
                    if (angle < -20)
                    {
                        pickNow = false;
                    }

                    if (angle <= -50)
                    {
                        dropNow = true;
                        pickNow = false;
                        if (check == true)
                        {
                            DropObject();
                        }
                    }
                }
                break;
        }
    }
}
