/*
 * Hides and reshows objects tagged dino by their distance from this object, checking five per
 * frame in round-robin order so the cost per frame stays fixed. Only objects active when Awake
 * runs are collected, and destroyed entries are skipped.
 */
using UnityEngine;

public class optimizeLOD : MonoBehaviour
{
    public float dist;
    public bool on;
    int index;
    GameObject [] g;
    Vector3 vdist;

    void Awake()
    {
        g = GameObject.FindGameObjectsWithTag("dino");
        Debug.Log("<color=red>OBJS:" + g.Length + "</color>");
    }

    void Update()
    {
        if (on == true && g.Length > 0)
        {
            // The index wraps, so with fewer than five objects some are checked more than once per
            // frame.
            for (int i = 1; i <= 5; i++)
            {

                index += 1;
                if (index >= g.Length)
                {
                    index = 0;
                }
                if (g[index] != null)
                {
                    vdist = g[index].transform.position - transform.position;

                    // At exactly dist, an active object is hidden and an inactive one is shown.
                    if ( g[index].activeSelf == true)
                    {
                        if (vdist.magnitude >= dist)
                        {
                            g[index].SetActive(false);
                        }
                    }
                    else
                    {
                        if (vdist.magnitude <= dist)
                        {
                            g[index].SetActive(true);
                        }
                    }
                }
            }
        }
    }
}
