/*
 * In the editor, rebuilds the path on each gizmo draw from every active child transform in
 * hierarchy order, leaving out this object. It links each point to the one before it with a line
 * and a 0.3 wire sphere.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayPoints : MonoBehaviour
{
	Transform[] thaArray;
	public Color rayColor = Color.red;
	public List<Transform> paht_objs = new List<Transform>();

	void OnDrawGizmos ()
	{
		Gizmos.color = rayColor;

		thaArray = GetComponentsInChildren<Transform> ();
		paht_objs.Clear ();
		foreach  (Transform obg in thaArray)
		{
			if (obg != transform) 
			{
				paht_objs.Add (obg);
			}
		}

		for (int i = 0; i < paht_objs.Count; i++)
		{
			Vector3 pos = paht_objs [i].position;
			if (i > 0) 
			{
				Vector3 prev = paht_objs [i - 1].position;
				Gizmos.DrawLine (prev, pos);
				Gizmos.DrawWireSphere (pos, 0.3f);
			}
		}
	}

}
