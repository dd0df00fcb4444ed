/*
 * Plays a chained DOTween unload: tilt the pivot, show the unload object while another object
 * slides down, then tilt back and hide it.
 */
using UnityEngine;
using DG.Tweening;

public class ExtraMixture : MonoBehaviour
{
    public GameObject mixturePivit;
    public GameObject unoadObject;
    public GameObject emptyGameObject;

    public void UnloadMixture()
    {
        // Each step starts in the previous OnComplete, so the unload takes 2 + 3 + 2 = 7 seconds.
        mixturePivit.transform.DOLocalRotate(new Vector3(-35.393f, 85.568f, 99), 2).OnComplete(() =>
        {
            unoadObject.SetActive(true);
            emptyGameObject.transform.DOLocalMoveY(-35.393f, 3).OnComplete(() =>
            {
                mixturePivit.transform.DOLocalRotate(new Vector3(-35.393f, 85.568f, 7.633f), 2);
                unoadObject.SetActive(false);
            });
        });
    }
}
