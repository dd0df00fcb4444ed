/*
 * Swings circularLight between three x angles in half-second steps, setting the light red, green
 * and then white as each step ends, and loops forever.
 */
using DG.Tweening;
using UnityEngine;

public class LightingCircular : MonoBehaviour
{
    [Header("Stage Lights")] public GameObject circularLight;
    public Light thisLigh;
    public float firstAngle = 100f;
    public float secondAngle = 60;
    public float thirdAngle = 90;

    // Start is called before the first frame update
    void Start()
    {
        CirculateLigh();
    }

    private void CirculateLigh()
    {
        // Each completed rotation starts the next, and the last calls back into this method, so
        // the chain never stops.
        circularLight.transform.DORotate(new Vector3(firstAngle, 0, 0), 0.5f).OnComplete(() =>
        {
            thisLigh.color = Color.red;
            circularLight.transform.DORotate(new Vector3(secondAngle, 0, 0), 0.5f).OnComplete(() =>
            {
                thisLigh.color = Color.green;
                circularLight.transform.DORotate(new Vector3(thirdAngle, 0, 0), 0.5f).OnComplete(() =>
                {
                    thisLigh.color = Color.white;
                    CirculateLigh();
                });
            });
        });
    }
}
