using UnityEngine;

public class BotController : MonoBehaviour
{
    public int healthMax;
    public int healthCurrent;
    public int xp;
    bool dead;
    PlayerController plc;

    void Awake()
    {
        healthCurrent = healthMax;
        plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
    }

    void Update()
    {
        // At no health the bot dies once: its kind's counter and its XP go to the player, and its
        // body stays as food.
        if ((dead == false) && (healthCurrent <= 0))
        {
            dead = true;
            if (name == "BotZebra")
            {
                plc.counterZebra++;
            }
            else if (name == "BotHippo")
            {
                plc.counterHippo++;
            }
            else if (name == "BotRhino")
            {
                plc.counterRhino++;
            }
            else if (name == "BotCrocodile")
            {
                plc.counterCrocodile++;
            }
            plc.SetXP(plc.GetXP() + xp);
            gameObject.AddComponent<DeadAnimal>();
            gameObject.tag = "food";
        }
    }
}
