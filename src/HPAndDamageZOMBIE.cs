/*
 * Holds a zombie's hit points; the example starts it at 10.
 */
using UnityEngine;

public class HPAndDamageZOMBIE : MonoBehaviour
{
    public int Hp;
}
