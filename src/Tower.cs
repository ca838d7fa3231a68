/*
 * Runs a rotating tower that fires a volley of four projectiles every 2.5 seconds while an enemy
 * hero stands in its trigger. The charge timer runs on each client, but only the client owning the
 * hero sends the shot as an RPC to all, so every client spawns the projectiles locally. The owner
 * id is streamed from the tower's Photon owner.
 */
using UnityEngine;

public class Tower : Photon.MonoBehaviour
{
    public int IDowner;
    public GameObject StrelaPrefab;
    public GameObject spawnstrel1;
    public GameObject spawnstrel2;
    public GameObject spawnstrel3;
    public GameObject spawnstrel4;
    public GameObject Bshna;
    public float tm;
    // Use this for initialization
    void Start()
    {
        
    }
    void FixedUpdate()
    {
        // Spins the visual part 2 degrees clockwise per physics step.
        Bshna.transform.Rotate(Vector3.forward * -2.0f);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerStay2D(Collider2D other2D)
    {
        
        // Heroes whose view owner matches IDowner do not charge the timer; the timer is shared, so
        // several enemies in range add time together.
        if (other2D.gameObject.tag == "PlayerGame" && other2D.gameObject.GetComponent<PhotonView>().ownerId != IDowner)
        {
            tm += Time.deltaTime;
            if (tm > 2.5f)
            {
                // Only the client of the hero in range sends the shot, and only when its own hero
                // does not belong to the tower's owner.
                if (other2D.gameObject.GetComponent<PhotonView>().isMine && GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>().Player.GetComponent<PhotonView>().ownerId != gameObject.GetComponent<Tower>().IDowner)
                {
                    photonView.RPC("OnSpawnStrel", PhotonTargets.All, GameObject.FindWithTag("NewCam").gameObject.GetComponent<ControllerHero>().Player.GetComponent<PhotonView>().ownerId);
                    
                   
                }
                // The reset runs whether or not this client sent the RPC.
                tm = 0;
            }
        }
    }

    [PunRPC]
    void OnSpawnStrel(int ownerID)
    {
        // One projectile per spawn point, using that point's position and rotation.
        Instantiate(StrelaPrefab, spawnstrel1.transform.position, spawnstrel1.transform.rotation);
        Instantiate(StrelaPrefab, spawnstrel2.transform.position, spawnstrel2.transform.rotation);
        Instantiate(StrelaPrefab, spawnstrel3.transform.position, spawnstrel3.transform.rotation);
        Instantiate(StrelaPrefab, spawnstrel4.transform.position, spawnstrel4.transform.rotation);
    }
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(GetComponent<Tower>().IDowner);
            
        }
        else
        {
            GetComponent<Tower>().IDowner = (int)stream.ReceiveNext();
            
        }
    }
}
