/*
 * Counts placements through Instruments, which is called once per placed object. The count
 * triggers level-specific events: the instruments tween on level 4, sliding in the next
 * placingObjectsParent group, and LevelComplete. StartBlinking enables the collider, and except on
 * level 6 the blinking, of only the selected object.
 */
using UnityEngine;
using DG.Tweening;

public class MusicalInstrument : MonoBehaviour {

	public GameObject instruments;
	public GameObject[] placingObjects, placingObjectsParent;
	public int count;

	int parentCount = 0;

	public void Instruments()
	{
		count++;
		// Once the count reaches 4 on level 4, every later call restarts this tween toward the
		// same target.
		if (count >= 4 && Preferences.Instance.Level == 4) 
		{
			instruments.transform.DOLocalMoveZ (3.727203f, 2f).SetEase(Ease.OutBounce);
		}
		// Level 6 never completes from this method.
		if (count >= placingObjects.Length &&  Preferences.Instance.Level != 6) 
		{
			FindObjectOfType<GameManager> ().LevelComplete ();
		}
		if (Preferences.Instance.Level == 3) 
		{
			// On level 3, for example, counts 6 and 12 each advance to the next group, so
			// placingObjectsParent needs one entry for each batch.
			if (count % 6 == 0) 
			{
				AnimateParent ();
			}
		}
		else if (Preferences.Instance.Level == 4) 
		{
			if (count % 4 == 0) 
			{
				AnimateParent ();
			}
		}
		else if (Preferences.Instance.Level == 5 || Preferences.Instance.Level == 9) 
		{
			if (count % 7 == 0) 
			{
				AnimateParent ();
			}
		}

	}

	public void AnimateParent()
	{
		placingObjectsParent [parentCount].gameObject.transform.DOLocalMoveX (0,2f);
		parentCount++;
	}

	public void StartBlinking(int objectNumber)
	{
		// If objectNumber is outside the array, every collider ends up disabled. Level 6 never
		// touches AnimatObjects, so objects on that level do not need the component.
		for (int i = 0; i < placingObjects.Length; i++) 
		{
			if (i == objectNumber) 
			{
				placingObjects [i].GetComponent<BoxCollider> ().enabled = true;
				if (Preferences.Instance.Level != 6) 
				{
					placingObjects [i].GetComponent<AnimatObjects> ().blinking = true;
					placingObjects [i].GetComponent<AnimatObjects> ().BlinkingObject ();
				}
			} 
			else 
			{
				placingObjects [i].GetComponent<BoxCollider> ().enabled = false;
				if (Preferences.Instance.Level != 6) 
				{
					placingObjects [i].GetComponent<AnimatObjects> ().blinking = false;
				}
			}
		}
	}

}
