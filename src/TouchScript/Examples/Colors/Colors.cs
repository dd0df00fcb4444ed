/*
 * Spawns Total copies of Prefab under the child named Container, each at a random local position
 * and with a random color from the nine-color list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Examples.Colors
{
    public class Colors : MonoBehaviour
    {

        public Transform Prefab;
        public int Total = 10;

        private List<Color> colors = new List<Color> { Color.blue, Color.cyan, Color.gray, Color.green, Color.magenta, Color.red, Color.white, Color.yellow, Color.black };

        private void Start()
        {
            var container = transform.Find("Container");
            for (var i = 0; i < Total; i++)
            {
                var t = Instantiate(Prefab);
                t.SetParent(container);
                // The integer Random.Range excludes its maximum, so x and y run from -100 to 99.
                t.localPosition = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), 0);
                // Setting material instead of sharedMaterial gives each copy its own material
                // instance, so each copy can have its own color.
                t.GetComponent<Renderer>().material.color = colors[Random.Range(0, colors.Count)];
            }
        }
    }
}
