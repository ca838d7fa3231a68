/*
 * Replicates a hero's health, armor, clan name and device identifier over Photon, writing them on
 * the owning client and reading them back in the same order on the others.
 */
using UnityEngine;

public class SyncHP : Photon.MonoBehaviour
{
    public UnityEngine.UI.Image ImageHp;
    public HP _HP;
    public int Points;
    public ControllerResourse _ControllerResourse;
    // Use this for initialization
    void Start()
    {
        // Each client stamps its own device identifier; on remote copies the stream later
        // overwrites it.
        _HP.DeviceId = SystemInfo.deviceUniqueIdentifier;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(_HP._HP);
            stream.SendNext(_HP.Armor);
            stream.SendNext(_HP.ClanName);
            stream.SendNext(_HP.DeviceId);

        }
        else
        {
            // Reads must match the write order and types: float, int, string, string.
            this._HP._HP = (float)stream.ReceiveNext();
            this._HP.Armor = (int)stream.ReceiveNext();
            this._HP.ClanName = (string)stream.ReceiveNext();
            this._HP.DeviceId = (string)stream.ReceiveNext();
        }
    }
}
