using UnityEngine;

/// <summary>
/// On each player: health, armour, clan name and device id.
/// </summary>
public class HP : MonoBehaviour
{
    public float _HP;
    public int Armor;
    public string ClanName;
    public string DeviceId;
}
