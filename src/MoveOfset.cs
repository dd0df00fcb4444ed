using UnityEngine;

/// <summary>
/// Scrolls the main texture sideways over time for a moving-surface effect.
/// </summary>
public class MoveOfset : MonoBehaviour {

	public Renderer rend;
	public float scrollSpeed = 0.5f;

	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		float offset = Time.time * scrollSpeed;
		// Accessing material creates a per-renderer copy, so only this object scrolls.
		rend.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
	}
}
