using UnityEngine;

public class PetsSinhoFasa : Photon.MonoBehaviour {
	public int OwnerID;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Only OwnerID is synced, sent by the owner and applied by everyone else.
	/// </summary>
	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.SendNext(GetComponent<PetsSinhoFasa>().OwnerID);
		}
		else
		{
			GetComponent<PetsSinhoFasa>().OwnerID = (int)stream.ReceiveNext();
		}
	}
}
