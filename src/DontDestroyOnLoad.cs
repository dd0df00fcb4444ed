/*
 * Keeps the first instance's GameObject across scene loads and destroys any later one, using a
 * static flag shared by every instance.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    static bool created = false;

    void Awake()
    {
        Debug.Log("Dont destroy : " + gameObject.name);
        if (!created)
        {
            
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {

            Destroy(this.gameObject);
        }
    }
}
