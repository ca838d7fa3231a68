/*
 * On first touching a BlockItems object other than its own parent, turns toward it, shows the
 * linking piece, then removes its collider and itself so this happens once.
 */
using UnityEngine;

public class Zabor : MonoBehaviour {
    public GameObject MyParentBlock;
    public GameObject EnableBlock;
    public GameObject rotObj;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerStay2D(Collider2D other2D)
    {
        if (other2D.gameObject.tag == "BlockItems" && other2D.gameObject.GetInstanceID()!=MyParentBlock.GetInstanceID())
        {
            // LookRotation around the forward axis points the local up vector at the other block.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, other2D.gameObject.transform.position - transform.position);
            EnableBlock.SetActive(true);
            Destroy(GetComponent<CircleCollider2D>());
            Destroy(GetComponent<Zabor>()); 
        }
    }
}
