using UnityEngine;
using UnityEngine.UI;

/// <summary>On the NewCam object.</summary>
public class ControllerResourse : MonoBehaviour
{
    public int food;
    public Text[] _TextsKill;
}
