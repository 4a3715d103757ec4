/*
 * Launches this rigidbody once, pushing it upward and spinning it about the x axis, when a
 * playercat-tagged collider enters.
 */
using UnityEngine;

public class RotateOnTriggerEnter : MonoBehaviour
{
    bool launched;

    void OnTriggerEnter(Collider col)
    {
        if ((launched==false)&&(col.tag =="playercat"))
        {
            launched = true;
            GetComponent<Rigidbody>().AddForce(new Vector3(0, 1400, 0));
            GetComponent<Rigidbody>().AddTorque(new Vector3(30000, 0, 0));
        }
    }
}
