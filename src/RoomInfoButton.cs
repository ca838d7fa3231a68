using UnityEngine;
using UnityEngine.UI;

public class RoomInfoButton : MonoBehaviour {

	public  Text TextName;
	public  Text TextCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The button's label text is used as the room name, so it must match it exactly.
	/// </summary>
	public void OnConnect()
	{
		PhotonNetwork.JoinRoom (TextName.text);
	}
}
