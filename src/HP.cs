/*
 * Plain per-player data: health, armour, clan name and device id.
 */
using UnityEngine;

public class HP : MonoBehaviour
{
    public float _HP;
    public int Armor;
    public string ClanName;
    public string DeviceId;
}
