using UnityEngine;

/// <summary>
/// Links a trigger collider to the visible figure that KillScript hides and scores.
/// </summary>
public class ManScript : MonoBehaviour {
	
	public GameObject man;
	// Use this for initialization
	void Start () {
	
	}
}
