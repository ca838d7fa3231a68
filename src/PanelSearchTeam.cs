using UnityEngine;

/// <summary>
/// Has no behaviour; the component only marks the panel.
/// </summary>
public class PanelSearchTeam : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
