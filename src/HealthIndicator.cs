/*
 * Draws a segmented health bar for one bot, lighting ind segments up to the bot's health fraction,
 * showing indb segments for the rest, and turning to face the camera.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour
{
    GameObject cameraObject;
    public BotController botc;
    public GameObject[] ind;
    public GameObject[] indb;
    public float proc;

    void Awake()
    {
        cameraObject = GameObject.Find("Camera");
    }

    void Update()
    {
        for (int i = 0; i < ind.Length; i++)
        {
            // Health scaled to tenths, minus 0.1 so a full bar lights exactly ten segments; for
            // example, 45 of 100 gives 4.4, lighting segments 0 to 4, while zero health gives -0.1
            // and lights none.
            proc = (float)botc.healthCurrent / botc.healthMax * 10f - 0.1f;
            if (proc > i)
            {
                ind[i].SetActive(true);
                indb[i].SetActive(false);
            }
            else
            {
                ind[i].SetActive(false);
                indb[i].SetActive(true);
            }
        }
        transform.LookAt(cameraObject.transform.position);
    }
}
