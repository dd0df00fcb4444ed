/*
 * Builds a well piece by piece when this object, with isAllow set, enters a trigger tagged Well.
 * The children of the Well are the targets. For each child, ConstructionMagic spawns a copy of
 * placingPrefab at this object's position with that child's mesh and material, and tweens the copy
 * to the child's position and scale over timeSpeed. When the tween completes, the method calls
 * itself with the next index. The chain stops after the last child, or earlier at level-specific
 * limits, where Common schedules LevelComplete three seconds later; level 2 instead switches once
 * to the roof task.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class WellConstruction : MonoBehaviour
{
    public GameObject placingPrefab;
    public GameObject level1NewCamTarget;
    public bool isAllow;
    private int total;
    private int current;
    private GameObject temp;
    private Vector3 currentPos;
    private Vector3 currentScale;
    private Vector3 orgScale;
    private Quaternion currentRot;


    [Header("For Second Task")]
    public GameObject placingRoofPart;
    public GameObject roof;
    public GameObject placingWallPart;
    public GameObject cameOldPosition;
    public GameObject highLighter;
    /// <summary>
    /// Level 2 runs SecondTask only while this is 0.
    /// </summary>
    public int taskCount;
    private GameObject gb;


    /// <summary>
    /// The seconds each piece takes to move and grow, limited to 0.1–3 in the Inspector.
    /// </summary>
    [Range(0.1f, 3f)]
    public float timeSpeed = 0.5f;

    public void OnTriggerEnter(Collider other)
    {
        // Clearing the tag, disabling the BoxCollider and clearing isAllow keep the same Well from
        // starting a second chain.
        if (other.tag == "Well" && isAllow)
        {
            other.tag = "Untagged";
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            temp = other.gameObject;
            GameObject.FindGameObjectWithTag("Blinking").gameObject.SetActive(false);

            // total, current and temp must be set before ConstructionMagic runs, because it
            // indexes temp's children with them.
            total = temp.transform.childCount;
            current = 0;
            orgScale = transform.localScale;
            ConstructionMagic(current);
            isAllow = false;
            if (Preferences.Instance.Level == 1 || Preferences.Instance.Level == 2 ||
                Preferences.Instance.Level == 8)
            {
                FindObjectOfType<FreeLookCam>().SetTarget(level1NewCamTarget.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 30;
            }
        }
    }


    /// <summary>
    /// Hides placingPrefab and the one active object tagged PickAble that FindGameObjectWithTag
    /// returns.
    /// </summary>
    private void Common()
    {
        StartCoroutine(WaitForComplete());
        placingPrefab.SetActive(false);
        GameObject.FindGameObjectWithTag("PickAble").gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches level 2 to the roof task. It shows the roof parts and the highlighter, points the
    /// free-look camera at cameOldPosition with look angle 180, destroys this object's second child
    /// and clears Hook.isPick. Two seconds later, WaitToBlingScreen shows the new instruction.
    /// </summary>
    private void SecondTask()
    {
        placingRoofPart.SetActive(true);
        roof.SetActive(true);
        FindObjectOfType<FreeLookCam>().m_LookAngle = 180;
        FindObjectOfType<FreeLookCam>().SetTarget(cameOldPosition.transform);
        FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 40;
        highLighter.SetActive(true);
        Destroy(gameObject.transform.GetChild(1).gameObject);
        gameObject.GetComponent<Hook>().isPick = false;


        FindObjectOfType<GameManager>().BlinkingScreen();
        StartCoroutine(WaitToBlingScreen());
    }

    IEnumerator WaitToBlingScreen()
    {
        yield return new WaitForSeconds(2f);
        FindObjectOfType<MissionAI>().txtStory.text = "Pick roof pieces and place them";
        FindObjectOfType<GameManager>().ShowInstructions();
    }

    /// <summary>
    /// n is always equal to current, and each call places temp's child at that index.
    /// </summary>
    private void ConstructionMagic(int n)
    {
        // Every child has been placed, so the mesh of this object is hidden and the level ends.
        if (n >= total)
        {
            transform.GetComponent<MeshRenderer>().enabled = false;

            Common();

            placingPrefab.SetActive(false);
            return;
        }
        else
        {
            // Level 1 ends after 8 pieces and level 8 after 40, whatever total is; for example,
            // level 1 with 20 children ends when n reaches 8.
            if (Preferences.Instance.Level == 1 && n >= 8)
            {
                Common();
                return;
            }
            else
            {
                // At piece 17 on level 2, the roof task starts once and the chain stops, because
                // nothing calls ConstructionMagic again from here.
                if (Preferences.Instance.Level == 2 && n >= 17 && taskCount == 0)
                {
                    SecondTask();

                    taskCount++;

                    current = 0;
                    return;
                }

                if (Preferences.Instance.Level == 8 && n >= 40)
                {
                    Common();
                    return;
                }
            }
        }


        // Example: with total 10 and orgScale (1,1,1), this gives 0.9, then 0.8, and so on.
        orgScale -= new Vector3(orgScale.x / total, orgScale.y / total, orgScale.z / total);

        // The template is scaled almost to zero at once; the copy below is then set back to scale
        // 1 before it grows to the child's scale.
        placingPrefab.transform.DOScale(0.01f, 0);

        currentPos = temp.transform.GetChild(current).transform.position;
        currentRot = temp.transform.GetChild(current).transform.rotation;
        currentScale = temp.transform.GetChild(current).transform.localScale;

        // The copy starts at this object's position with the child's rotation.
        gb = Instantiate(placingPrefab, transform.position, currentRot) as GameObject;
        gb.transform.DOScale(1, 0);
        gb.GetComponent<MeshRenderer>().material = temp.transform.GetChild(current).GetComponent<MeshRenderer>().material;
        gb.transform.SetParent(temp.transform);
        gb.GetComponent<MeshFilter>().mesh = temp.transform.GetChild(current).GetComponent<MeshFilter>().mesh;
        gb.transform.rotation = currentRot;

        // The scale and move tweens share timeSpeed and end together; only the move's OnComplete
        // advances, so each piece waits for the one before it.
        gb.transform.DOScaleX(currentScale.x, timeSpeed);
        gb.transform.DOScaleY(currentScale.y, timeSpeed);
        gb.transform.DOScaleZ(currentScale.z, timeSpeed);

        gb.transform.DOMove(currentPos, timeSpeed).OnComplete(() =>
        {
            current++;
            ConstructionMagic(current);
        });
    }


    IEnumerator WaitForComplete()
    {
        yield return new WaitForSeconds(3);
        FindObjectOfType<GameManager>().LevelComplete();
    }
}
