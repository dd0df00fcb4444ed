/*
 * Picks a random Skyboxes material once on Awake and makes it the scene skybox, with its rotation
 * reset to zero.
 */
using UnityEngine;

public class SkyboxChanger : MonoBehaviour {

    public Material[] Skyboxes;
    int randomNumber;

    public void Awake() {       
        // The integer overload excludes the upper bound, so the index stays inside the array.
        this.randomNumber = Random.Range(0, this.Skyboxes.Length);
        this.ChangeSkybox();
    }

    public void ChangeSkybox() {       
        RenderSettings.skybox = this.Skyboxes[this.randomNumber];
        RenderSettings.skybox.SetFloat("_Rotation", 0f);
    }
}
