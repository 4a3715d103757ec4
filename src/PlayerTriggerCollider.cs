/*
 * Records the tag and object that the player's trigger last touched, in coltag and colobj, for
 * PlayerController. Touching food locks that record for 1.2 seconds so exits and new contacts
 * can't replace it, and touching a car sets the player's health to zero.
 */
using UnityEngine;

public class PlayerTriggerCollider : MonoBehaviour
{
    public string coltag;
    public GameObject colobj;
    public float freezet;
    public float d;

    void Update()
    {
        // While the food lock runs, the record is dropped early once the food is more than 11
        // units away.
        freezet -= Time.deltaTime;
        if (freezet < 0)
        {
            freezet = 0;
        }
        else
        {
            if ((freezet >= 0)&&(coltag == "food")&&(colobj!=null))
            {
                d = Vector3.Distance(colobj.transform.position, transform.position);
                if (d>11)
                {
                    freezet = 0;
                    colobj = null;
                    coltag = "null";
                }
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // New contacts are ignored during a food lock; the string "null" marks an empty record.
        if (freezet == 0)
        {
            if (col.gameObject != null)
            {
                colobj = col.gameObject;
                coltag = col.gameObject.tag;
                if (coltag == "food")
                {
                    freezet = 1.2f;
                }
                else if (coltag == "car")
                {
                    // Looks up the PlayerController on the object named GameManager on every car
                    // contact; Update then treats zero health as a death.
                    GameObject.Find("GameManager").GetComponent<PlayerController>().healthCurrent = 0;
                }
            }
            else
            {
                coltag = "null";
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Exits clear the record only when no food lock is running.
        if (freezet == 0)
        {
            colobj = null;
            coltag = "null";
        }
    }
}
