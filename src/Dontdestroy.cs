/*
 * Keeps the first instance alive across scene loads and destroys any later copy, using a static
 * Transform as the marker.
 */
using UnityEngine;

public class Dontdestroy : MonoBehaviour {
    public static Transform playerTransform;

    void Awake () {
    if (playerTransform)
        {
            
            Destroy(this.gameObject);
        }
    else
    {
        
            DontDestroyOnLoad(transform.gameObject);
            playerTransform = this.transform;
        }
    }
}
