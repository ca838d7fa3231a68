/*
 * Sets a first-take flag whenever the object is enabled; its Photon serialization and remote-copy
 * update branch have empty bodies.
 */
using UnityEngine;

public class PlayerSync : Photon.MonoBehaviour
{
    private Quaternion rotation;
    private bool firstTake;
    private bool YesRot;

    private void OnEnable()
    {
        firstTake = true;
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
    }

    private void Update()
    {
        if (!photonView.isMine)
        {
        }
    }
}
