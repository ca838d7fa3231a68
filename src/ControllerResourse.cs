using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the NewCam object: the player's food and the kill feed texts.
/// </summary>
public class ControllerResourse : MonoBehaviour
{
    public int food;
    public Text[] _TextsKill;
}
