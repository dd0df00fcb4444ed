/*
 * Handles what this object's particles hit. At level 15, hitting "Water" starts the WaterTank
 * fill. Each object tagged "Finish" that is hit moves to local height 0.158 over 3 s, and at level
 * 11 the level completes once no object keeps that tag.
 */
using DG.Tweening;
using UnityEngine;

public class SandParticles : MonoBehaviour
{
    public GameObject surface;
    public GameObject stand;
    public GameObject[] roadParts;
    int count;
    // Use this for initialization
    void Start()
    {

    }

    void OnParticleCollision(GameObject other)
    {
        print("Paticle coll with : " + other.gameObject.name);
        if (other.gameObject.name == "Water" && (Preferences.Instance.Level == 15))
        {
            FindObjectOfType<WaterTank>().FillingWater();
        }
        if (other.gameObject.tag == "Finish")
        {
            // Retagging at once stops later particles from starting the same tween, and drops the
            // object from the Finish search below.
            other.gameObject.tag = "Untagged";
            other.gameObject.transform.DOLocalMoveY(0.158f, 3f).OnComplete(() => 
            {
                if ((GameObject.FindGameObjectsWithTag("Finish").Length <= 0) && (Preferences.Instance.Level == 11))
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                }
            });
        }
    }

    void UpTheSurface()
    {
        // The excavator's attempt picks the step: 0 moves the surface to local height -1, and 1
        // moves it to 0 and then completes the level.
        if (FindObjectOfType<ExcavatorControl>().attempt == 0)
        {
            surface.transform.DOLocalMoveY(-1f, 2f);
        }
        else if (FindObjectOfType<ExcavatorControl>().attempt == 1)
        {
            surface.transform.DOLocalMoveY(0, 2f).OnComplete(() => 
            {
                FindObjectOfType<GameManager>().LevelComplete();
            });
        }
    }
}
