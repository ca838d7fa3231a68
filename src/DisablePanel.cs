/*
 * Hides this GameObject once 2.5 seconds of frame time have accumulated, resetting the timer
 * first.
 */
using UnityEngine;

public class DisablePanel : MonoBehaviour {
    public float tm;

    void Start () {
	}

	void Update () {
        tm += Time.deltaTime;
        if (tm >= 2.5f)
        {
            tm = 0f;
            gameObject.SetActive(false);
        }
    }
}
