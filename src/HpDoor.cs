/*
 * Component with no behaviour; both Unity callbacks are empty.
 */
using UnityEngine;

public class HpDoor : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}
}
