/*
 * Steps a single red highlight through the cubes: each turns red, then blue after speedCubes
 * seconds, and the index wraps to the first cube, repeating indefinitely.
 */
using DG.Tweening;
using UnityEngine;

public class Lighting : MonoBehaviour
{
    /// <summary>
    /// Index of the cube currently shown red.
    /// </summary>
    private int cubeCount;
    [Header("Decorated Ligh")] public Material simpleMateril;
    [Header("Decorated Ligh")] public Material redColored;
    [Header("Decorated Ligh")] public Material blueColored;
    public GameObject emptyGameObject;
    [Header("For Cube Ilumination")] public MeshRenderer[] cubes;
    private Material colorFullMat;
    public float speedDecoratedLight = 0.5f;
    public float speedCubes = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        IluminateCubes();
    }

   
    private void IluminateCubes()
    {
        // cubes needs at least one renderer, or this index throws on the first call.
        cubes[cubeCount].material = redColored;
        // The scale tween serves only as a speedCubes-second timer; with 3 cubes the red highlight
        // runs 0, 1, 2 and then back to 0.
        emptyGameObject.transform.DOScale(1, speedCubes).OnComplete(() =>
        {
            cubes[cubeCount].material = blueColored;
            cubeCount++;
            if (cubeCount >= cubes.Length)
            {
                cubeCount = 0;
            }

            IluminateCubes();
        });
    }
}
