/*
 * Mirrors whether the player object, this object's circle collider and the health bar are active,
 * so a change on the owning client shows on the other clients.
 */
using UnityEngine;

public class SyncPlayerRestart : Photon.MonoBehaviour
{
    public GameObject Player;
    public GameObject HpBar;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(Player.activeSelf);
            stream.SendNext(gameObject.GetComponent<CircleCollider2D>().enabled);
            stream.SendNext(HpBar.activeSelf);


        }
        else
        {
            // Values are read in the order they were written: player active, collider enabled,
            // health bar active.
            this.Player.SetActive((bool)stream.ReceiveNext());
            this.gameObject.GetComponent<CircleCollider2D>().enabled=(bool)stream.ReceiveNext();
            if (HpBar != null)
            {
                this.HpBar.SetActive((bool)stream.ReceiveNext());
            }

        }
    }
}
