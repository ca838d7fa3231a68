using UnityEngine;

/// <summary>On each BlockItems block: a struck block gives way and comes back to where it stood.</summary>
public class BackPosition : MonoBehaviour
{
    public Vector3 StartPosition;
    public float Otstup = 0.2f;
    public float SpeedBack = 2;

    void Start()
    {
        StartPosition = transform.position;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, StartPosition, SpeedBack * Time.deltaTime);
    }

    public void OnUdarBack()
    {
        transform.position = StartPosition + transform.up * Otstup;
    }
}
