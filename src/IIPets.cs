/*
 * Moves a pet forward at a constant speed and eases its facing toward a random point, picking a
 * new point on a timer or on any 2D collision. Nothing moves until the pet's OwnerID is nonzero.
 * Clients whose hero's PhotonView owner differs from that id remove this component, so only the
 * owning client drives the movement.
 */
using UnityEngine;

public class IIPets : Photon.MonoBehaviour {
    public int gog;
    public Vector3 target;
    public float speed;
    public float tm;
    public float tmnew;

    void Start () {
        speed = 1;
        tmnew = 5;
    }

 
    void Update () {
        if (gameObject.GetComponent<PetsSinhoFasa>().OwnerID != 0)
        {
            // gog latches the ownership check so it runs only once, on the first frame an owner is
            // set.
            if (gog == 0)
            {
                if (GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>().Player.GetComponent<PhotonView>().ownerId != gameObject.GetComponent<PetsSinhoFasa>().OwnerID)
                {
                    Destroy(GetComponent<IIPets>());
                }
                gog = 1;
            }
        }

        if (gog == 1)
        {
            transform.position += transform.forward * speed * Time.deltaTime;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(transform.position - target), 1f * Time.deltaTime);
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, 90, -180);
            tm += Time.deltaTime;
            if (tm >= tmnew)
            {
                target = new Vector3(Random.Range(-67, 38), Random.Range(-47, 14), 0);
                // The integer overload excludes the upper bound, so after the first 5-second wait
                // every wait is 2 seconds.
                tmnew = Random.Range(2, 3);
                tm = 0;
            }
        }  

    }

    public void OnCollisionEnter2D()
    {
        target = new Vector3(Random.Range(-67, 38), Random.Range(-47, 14), 0);
        tm = 0;
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }

}
