/*
 * Caches the HP component from the same GameObject at start; the update and Photon callbacks are
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaveRoom : Photon.MonoBehaviour {
    public HP _HP;
    void Start () {
        _HP = gameObject.GetComponent<HP>();
    }

    void Update () {

    }


    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }
}
