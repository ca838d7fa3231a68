/*
 * Picks one of three pet objects at random on start and, every ten seconds while a resource
 * controller is linked, adds 2 food to it. Photon serialization sends the pets' three active flags
 * from the owner and applies them on remote copies, so observers show the owner's pick.
 */
using System;
using UnityEngine;

public class PETS : Photon.MonoBehaviour
{
    public ControllerResourse _ControllerResourse;
    public GameObject Pet1;
    public GameObject Pet2;
    public GameObject Pet3;

    public float tm;

    // Use this for initialization
    private void Start()
    {
        // Integer Range excludes 3, so rnd is 0, 1 or 2 and exactly one pet is turned on.
        int rnd = UnityEngine.Random.Range(0, 3);
        if (rnd == 0)
        {
            Pet1.SetActive(true);
        }

        if (rnd == 1)
        {
            Pet2.SetActive(true);
        }

        if (rnd == 2)
        {
            Pet3.SetActive(true);
        }
    }

    private void FixedUpdate()
    {
    }

    private void Update()
    {
        if (_ControllerResourse != null)
        {
            tm += Time.deltaTime;
            if (tm >=10)
            {
                _ControllerResourse.food += 2;
                tm = 0;
            }
        }
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(Pet1.activeSelf);
            stream.SendNext(Pet2.activeSelf);
            stream.SendNext(Pet3.activeSelf);
        }
        else
        {
            Pet1.SetActive((bool) stream.ReceiveNext());
            Pet2.SetActive((bool) stream.ReceiveNext());
            Pet3.SetActive((bool) stream.ReceiveNext());
        }
    }
}
