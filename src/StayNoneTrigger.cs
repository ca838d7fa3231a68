/*
 * Keeps a GoStay flag that is false while the trigger overlaps a block, resource or tower, and
 * true otherwise.
 */
using UnityEngine;

public class StayNoneTrigger : MonoBehaviour
{
    public bool GoStay = true;

    private void Awake()
    {
        GoStay = true;
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        GoStay = true;
    }

    private void Update()
    {
    }

    private void OnTriggerStay2D(Collider2D other2D)
    {
        if (other2D.gameObject.tag == "BlockItems" || other2D.gameObject.tag == "Wood" ||
            other2D.gameObject.tag == "Stone" || other2D.gameObject.tag == "Food" || other2D.gameObject.tag == "Tower")
        {
            GoStay = false;
        }
    }

    private void OnTriggerExit2D(Collider2D other2D)
    {
        // Any exit sets true, but a blocking overlap that remains clears it again on the next stay
        // callback.
        GoStay = true;
    }
}
