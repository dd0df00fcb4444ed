/*
 * Plants a tree at each "TreePosition" marker this object enters, completes the level after 15
 * plantings, and ends the game below a fixed height.
 */
using UnityEngine;
using DG.Tweening;

public class TreeTransplant : MonoBehaviour
{
	public GameObject instantiatPoint;
	public GameObject tree;
	public GameObject positionA;
    public Transform[] treePositions;

    private int count;
    void Update()
    {
        if (gameObject.transform.position.y <= -114.59f)
        {
            FindObjectOfType<GameManager>().GameOver();
        }
    }
    void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "TreePosition") 
		{
        	GameObject c = other.transform.FindChild ("Pos").gameObject;
			GameObject b = Instantiate (tree, instantiatPoint.transform.position, new Quaternion (0, 0, 0, 0)) as GameObject;
			b.transform.parent = null;
			b.transform.DOScale (0.6741218f, 0.5f);
			// The end point is read now, before the marker and its Pos child are destroyed below.
			// count rises only when a move ends, so the fifteenth finished move completes the
			// level.
			b.transform.DOMove (c.transform.position, 0.5f).OnComplete (() => 
                {
					count++;
					if(count >= 15)
					{
						FindObjectOfType<GameManager> ().LevelComplete ();
					}
                });
			Destroy (other.gameObject);
		}
		
	}
}
