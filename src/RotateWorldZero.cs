using UnityEngine;

/// <summary>
/// Resets to world rotation every frame, cancelling any rotation inherited from the parent.
/// </summary>
public class RotateWorldZero : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.identity;
	}
}
