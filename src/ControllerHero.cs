using UnityEngine;

/// <summary>
/// On the NewCam object: the local hero's head, animator and player object, handed over by SaveVariables.
/// </summary>
public class ControllerHero : MonoBehaviour
{
    public Transform Head;
    public Animator _Animator;
    public GameObject Player;
}
