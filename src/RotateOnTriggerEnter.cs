using UnityEngine;

public class RotateOnTriggerEnter : MonoBehaviour
{
    /// <summary>
    /// Makes sure the launch fires only on the first touch by "playercat".
    /// </summary>
    bool x;

    void OnTriggerEnter(Collider col)
    {
        if ((x==false)&&(col.tag =="playercat"))
        {
            x = true;
            GetComponent<Rigidbody>().AddForce(new Vector3(0, 1400, 0));
            GetComponent<Rigidbody>().AddTorque(new Vector3(30000, 0, 0));
        }
    }
}
