/*
 * Shows kill messages in a scrolling list of texts held by the resource controller; the OnKill RPC
 * adds a message, then ignores further ones for five seconds while Update counts down.
 */
using UnityEngine;

public class TextKills :Photon.MonoBehaviour {
    public ControllerResourse _ControllerResourse;
    public int onekill;
    float tmKill;
    void Start()
    {
        if (_ControllerResourse == null)
        {
            // Falls back to the object tagged NewCam when no controller was assigned.
            _ControllerResourse = GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerResourse>();
        }
    }
	
	// Update is called once per frame
	void Update () {
      if (onekill == 1)
        {
            tmKill += Time.deltaTime;
            if (tmKill >= 5)
            {
                onekill = 0;
                tmKill = 0;
            }
        }
	}
    [PunRPC]
    void OnKill(string textKill)
    {
        if (onekill == 0)
        {
            // Shifts texts toward index 0, dropping the oldest: with three slots, 0 takes 1's
            // text, 1 takes 2's, and 2 then receives textKill.
            for (int i = 0; i < _ControllerResourse._TextsKill.Length - 1; i++)
            {
                _ControllerResourse._TextsKill[i].text = _ControllerResourse._TextsKill[i + 1].text;
            }
            _ControllerResourse._TextsKill[_ControllerResourse._TextsKill.Length - 1].text = textKill;
            onekill = 1;
        }
    }
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }
}
