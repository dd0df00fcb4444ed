/*
 * Handles the hook's pick-and-place loop. A collision with a "PickAble" object turns it into a
 * physics-free child of the hook and sets isPick. A later trigger named "Box" releases that load
 * and tweens it into place. In levels 1 and 5 it goes to the next slot in level4Positions, and the
 * third placement hands control to the loader vehicle. In levels 8 and 10 it goes to the trigger's
 * own position, and count reaching 2 or 3 ends the sequence. isPick must alternate between pickup
 * and placement, and count persists across placements.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Hook : MonoBehaviour
{
    /// <summary>
    /// True from a pickup until the next placement; it blocks further pickups and is required
    /// before any placement.
    /// </summary>
    public bool isPick;
    /// <summary>
    /// Slots for levels 1 and 5, indexed by count; it needs at least as many entries as placements
    /// made, since count is never reset here.
    /// </summary>
    public Transform[] level4Positions;
    public Transform[] level9Positions;
    public GameObject myBox;
    public GameObject parentLoader;
    public GameObject placingObject;
    public WellConstruction construction;
    /// <summary>
    /// Levels 1 and 5 raise it when a placement starts; levels 8 and 10 raise it when a move
    /// finishes.
    /// </summary>
    private int count;
    private int childCount;
    private Quaternion rotation;
    private int placingCount;
    private GameObject myAnimObject;

    [Header("Switch to Loader")] public RCC_CarControllerV3 loaderRCC;
    public GameObject animatedObj;
    public GameObject mCranFreak;
    public GameObject mCranControlls;
    public GameObject driveControlls;
    public GameObject freeRegCamera;
    public GameObject carCamera;
    public GameObject craneM;
    public GameObject level1Arrows;
    public GameObject level5Arrows;

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "PickAble" && isPick == false)
        {
            if (Preferences.Instance.Level == 1 || Preferences.Instance.Level == 2 || Preferences.Instance.Level == 8)
                construction.isAllow = true;

            myBox = other.gameObject;
            childCount = other.gameObject.transform.childCount;
            // With the collider off and the rigidbody destroyed, physics no longer moves the load
            // apart from the hook, so it simply follows its new parent.
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            other.gameObject.transform.parent = this.gameObject.transform;
            var rigid = other.gameObject.GetComponent<Rigidbody>();
            Destroy(rigid);
            if (Preferences.Instance.Level == 2)
            {
                // Level 2 also halts the first CranController found once something is picked up.
                FindObjectOfType<CranController>().stopMove = true;
            }

            isPick = true;
        }
    }

    private float time = 0.05f;

    private void OnTriggerEnter(Collider other)
    {
        print("trigger enter with: " + other.gameObject.name);
        if (other.gameObject.name == "DestroyObj")
        {
            Destroy(other.gameObject);
        }

        if (other.gameObject.name == "Box")
        {
            // Places only while a load is carried; the carried load is child index 1 of the hook.
            if ((Preferences.Instance.Level == 1 || Preferences.Instance.Level == 5) && isPick == true)
            {
                // Setting a parent appends the load as the last child, so index 1 is only right
                // while the hook has exactly one other child ahead of it.
                placingObject = gameObject.transform.GetChild(1).gameObject;
                // Reparenting to parentLoader frees the load from the hook's motion and keeps it
                // with the loader after the handover.
                placingObject.transform.parent = parentLoader.transform;
                if (Preferences.Instance.Level == 1 || Preferences.Instance.Level == 5)
                {
                    // Keeps the slot's x and z angles but forces y to 90 degrees.
                    placingObject.transform.DORotate(
                        new Vector3(level4Positions[count].transform.eulerAngles.x, 90,
                            level4Positions[count].transform.eulerAngles.z), 2f);
                    placingObject.gameObject.GetComponent<BoxCollider>().enabled = false;
                    int placement = count;
                    // Moves to the slot's world position over 2 seconds while the hook is free to
                    // move away.
                    placingObject.transform.DOMove(level4Positions[count].transform.position, 2)
                        .OnComplete(() =>
                        {
                            // count is raised right after the tween starts, so the check uses this
                            // placement's own index: only the third placement (index 2) hands over,
                            // once, when its move finishes.
                            if (placement == 2)
                            {
                                print("SwitchToLoader");
                                SwithToLoader();
                            }
                        });
                }
                else if (Preferences.Instance.Level == 9)
                {
                    placingObject.transform.DORotate(
                        new Vector3(level9Positions[count].transform.eulerAngles.x, 90,
                            level9Positions[count].transform.eulerAngles.z), 2f);
                    placingObject.gameObject.GetComponent<BoxCollider>().enabled = false;
                    placingObject.transform.DOMove(level9Positions[count].transform.position, 2)
                        .OnComplete(() =>
                        {
                            if (count >= 2)
                            {
                                print("SwitchToLoader");
                                SwithToLoader();
                            }
                        });
                }

                // Both are reset as soon as the tweens start, so a new pickup can happen
                // mid-tween; for example, the first Box sends the load to slot 0 and leaves count
                // at 1.
                isPick = false;
                count++;
            }
            else if ((Preferences.Instance.Level == 8 || Preferences.Instance.Level == 10) && isPick == true)
            {
                placingObject = gameObject.transform.GetChild(1).gameObject;
                // The tween drives localRotation, which becomes world rotation once the next lines
                // clear the parent.
                placingObject.transform.DOLocalRotate(
                    new Vector3(other.transform.localEulerAngles.x, other.transform.localEulerAngles.y,
                        other.transform.localEulerAngles.z), 2f);
                placingObject.gameObject.GetComponent<BoxCollider>().enabled = false;
                placingObject.transform.parent = null;
                // Here count rises only when the move ends, so level 8 completes on the second
                // finished move and level 10 flashes the screen on the third.
                placingObject.transform.DOMove(other.transform.position, 2).OnStepComplete(() =>
                {
                    count++;
                    if (count >= 2 && Preferences.Instance.Level == 8)
                    {
                        FindObjectOfType<GameManager>().LevelComplete();
                    }
                    else if (Preferences.Instance.Level == 10 && count >= 3)
                    {
                        FindObjectOfType<GameManager>().BlinkingScreen();
                        StartCoroutine(WaitToBlinking1());
                    }
                });
                
               
                isPick = false;
                // Removing the target trigger stops the same spot from receiving a second load;
                // the move's end point was already read above.
                Destroy(other.gameObject);
                
            }
        }

        if (other.gameObject.name == "Cube")
        {
            // While carrying, touching a "Cube" hides it and keeps a reference in myAnimObject.
            if (isPick == true)
            {
                myAnimObject = other.gameObject;
                myAnimObject.SetActive(false);
            }
        }
    }

    private void SwithToLoader()
    {
        // The flash starts now; the actual switch follows 2 seconds later in WaitToBlinking.
        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToBlinking());
    }

    /// <summary>
    /// Hands control from crane to loader: enables driving and RCC control, lets physics move the
    /// loader, hides crane objects and controls, and shows the mission text and arrows.
    /// </summary>
    IEnumerator WaitToBlinking()
    {
        yield return new WaitForSeconds(2f);
        animatedObj.SetActive(false);
        driveControlls.SetActive(true);
        loaderRCC.canControl = true;
        loaderRCC.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        mCranFreak.SetActive(false);
        mCranControlls.SetActive(false);
        loaderRCC.transform.gameObject.isStatic = false;
        FindObjectOfType<MissionAI>().txtStory.text = "Drive loader to the construction site";
        FindObjectOfType<GameManager>().ShowInstructions();
        level1Arrows.SetActive(true);
        level5Arrows.SetActive(true);
        freeRegCamera.SetActive(false);
        // Swaps to the car camera and points it at the loader.
        carCamera.SetActive(true);
        carCamera.GetComponent<RCC_Camera>().playerCar = loaderRCC.gameObject.transform;
        animatedObj.SetActive(false);
        craneM.SetActive(false);
    }

    IEnumerator WaitToBlinking1()
    {
        yield return new WaitForSeconds(2f);
    }

    private void FinalAnimation()
    {
    }

    IEnumerator WaitToComplete()
    {
        // Waits 31 seconds before calling StartCredits.
        yield return new WaitForSeconds(31f);
        StartCredits();
    }

    void StartCredits()
    {
    }
}
