/*
 * Holds a tutorial element still for 6 seconds, slides it upward at 230 units per second, then
 * destroys it at 10 seconds.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour
{
    float t;

    void Update()
    {
        t += Time.deltaTime;
        if (t > 6)
        {
            transform.localPosition += new Vector3(0, 230 * Time.deltaTime, 0);
        }
        if (t > 10)
        {
            Destroy(gameObject);
        }
    }
}
