/*
 * Makes a UI bar follow a target Transform each frame and removes itself when the target is gone.
 * It also syncs the clan label over Photon: the owning client loads the label from PlayerPrefs and
 * streams it, and other clients overwrite theirs with what they receive.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPBarPosition : Photon.MonoBehaviour
{
    public Transform ObjectPositions;
    public Text TextNickName;
    public Text TextClan;
    public Image ImageBar;
    public Image ImageBarArmor;
    public GameObject ImageBarArmorParent;

    void Start()
    {
        if (photonView.isMine)
        {
            if (PlayerPrefs.GetString("MyNameClan") != string.Empty)
            {
                TextClan.text = PlayerPrefs.GetString("MyNameClan");
            }
       
        }

   
    }

    void Update()
    {
        if (ObjectPositions != null)
        {
            transform.position = ObjectPositions.position;

        }
        else
        {
            // Unity reports a destroyed object as null, so the bar also goes when its target is
            // destroyed.
            Destroy(gameObject);
        }
    }

 

    void FixedUpdate()
    {
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(TextClan.text);
        }
        else
        {
            TextClan.text = (string)stream.ReceiveNext();
        }
    }
}
