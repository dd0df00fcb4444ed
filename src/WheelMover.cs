/*
 * Spins this object about each selected local axis, by turnSpeed times direction degrees per
 * frame; more than one axis can be selected.
 */
using UnityEngine;

public class WheelMover : MonoBehaviour {

    [Header("Select any of rotation axis")]
    public bool X;
    public bool Y;
    public bool Z;

    public float turnSpeed = 10f;
    public float direction = 1f;

    void Start () {
	
	}
	
	/// <summary>
	/// The step is not scaled by Time.deltaTime, so degrees per second follow the frame rate; a
	/// direction of -1 reverses the spin.
	/// </summary>
	void Update ()
    {


        if (X)
            transform.Rotate(turnSpeed * direction, 0, 0);
        if (Y)
            transform.Rotate(0,turnSpeed * direction , 0);
        if (Z)
            transform.Rotate(0, 0, turnSpeed * direction);

    }
}
