using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player-list entry showing a name and number. OwnerID ties the entry to a player.
/// </summary>
public class PanelInfoPlayer : MonoBehaviour {

    public Text TextName;
    public Text Number;
	// Use this for initialization
	void Start () {
		
	}

    public GameObject AddPlayerBut;
    public GameObject DeletePlayerBut;
	// Update is called once per frame
	void Update () {
   
    }

    public void OnTextName(string name,int num)
    {
        TextName.text = name;
        // Concatenating with an empty string turns the int into text.
        Number.text = ""+num;
    }
    public int OwnerID;
}
