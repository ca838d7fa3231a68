using UnityEngine;

/// <summary>On the NewCam object: the local hero, handed over by SaveVariables.</summary>
public class ControllerHero : MonoBehaviour
{
    public Transform Head;
    public Animator _Animator;
    public GameObject Player;
}
