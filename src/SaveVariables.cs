/*
 * Hands this player's head, animator and object to the ControllerHero found on the object tagged
 * NewCam.
 */
using UnityEngine;

public class SaveVariables : Photon.MonoBehaviour
{
    public Transform Head;
    public Animator _Animator;

    // Use this for initialization
    private void Start()
    {
        // Each field is set only while empty, so the first instance to start claims it and later
        // ones leave it; an object tagged NewCam with a ControllerHero must exist, or the lookup
        // throws.
        if (GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>().Head == null)
        {
            GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>().Head = Head;
        }

        if (GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>()._Animator == null)
        {
            GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>()._Animator = _Animator;
        }

        if (GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>().Player == null)
        {
            GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>().Player = gameObject;
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
    }
}
