/*
 * Holds an Assigned flag that Start sets to false.
 */
using UnityEngine;

public class Ponit : MonoBehaviour
{
    
    public bool Assigned;

	void Start () {
        Assigned = false;
	
	}
	
	void Update () {
	
	}
}
