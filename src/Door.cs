/*
 * Holds door state and sends its clan name to every client over Photon RPCs; receivers accept it
 * only with the door owner's id.
 */
using UnityEngine;

public class Door : Photon.MonoBehaviour
{
    public int Hp = 15;
    public bool Player;
    public bool Damage;
    public int IdOwner;
    public string ClanName;
    public int Open;
    public float SpeedDoor = 5;
    public GameObject DoorRot;
    void Start()
    {

    }

    [PunRPC]
    private void networkDestroy()
    {
        Destroy(gameObject);
    }

    [PunRPC]
    private void OnRPCNameClan(string _nameClan, int _idowner)
    {
        // Compares the sent owner id with this door's own PhotonView owner before taking the name.
        if (GetComponent<PhotonView>().ownerId == _idowner)
        {
            ClanName = _nameClan;
        }
    }

    void Update()
    {

    }

    public void OnNameClan()
    {
        photonView.RPC("OnRPCNameClan", PhotonTargets.All, ClanName, GetComponent<PhotonView>().ownerId);
    }
}
