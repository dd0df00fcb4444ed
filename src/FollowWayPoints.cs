/*
 * Moves the object through the points of a WayPoints path in an endless loop, turning smoothly
 * toward the current target each frame, and stops it when it enters a Destination trigger on level
 * 1.
 */
using UnityEngine;
using DG.Tweening;

public class FollowWayPoints : MonoBehaviour
{
    public float rotationSpeed = 5f;

    public WayPoints pathToFollow;
    public int currentWayPointID = 0;
    public float speed ;
    private float reachDistance = 1.0f;
    public bool loader;
    private Vector3 last_position;
    private Vector3 current_position;



    // Use this for initialization
    void Start()
    {
        last_position = transform.position;
    }

    void Update()
    {
        // Distance is measured before this frame's move, so a point counts as reached when a frame
        // starts within reachDistance (1 unit) of it.
        float distance = Vector3.Distance(pathToFollow.paht_objs[currentWayPointID].position, transform.position);
        transform.position = Vector3.MoveTowards(transform.position, pathToFollow.paht_objs[currentWayPointID].position, Time.deltaTime * speed);

        var rotation = Quaternion.LookRotation(pathToFollow.paht_objs[currentWayPointID].position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);

        
        
        if (distance <= reachDistance)
        {
            currentWayPointID++;
        }
        
        // Wrapping to 0 makes the path loop; with 4 points, index 4 returns to point 0.
        if (currentWayPointID >= pathToFollow.paht_objs.Count)
        {
            currentWayPointID = 0;
        }


    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Destination")
        {
            if (Preferences.Instance.Level == 1)
            {
                speed = 0;
                if (loader)
                {
                }
            }
        }
    }

}
