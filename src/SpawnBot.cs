/*
 * Acts as a spawn point that rolls a number every 1.5 seconds and may instantiate an animal prefab
 * from Resources just above itself. Points placed below y -1.5 spawn only BotFish, and the others
 * spawn crocodiles, hippos, rhinos or zebras. A spawn needs the player between 20 and 80 units
 * away, fewer than five objects tagged Animal, and no animal within 15 units. Awake removes the
 * point's own mesh, so it is not drawn.
 */
using UnityEngine;

public class SpawnBot : MonoBehaviour
{
    PlayerController plc;
    Transform pl;
    float d;
    float md;
    float t;
    float timer;
    int max;
    GameObject g;
    int rnd;
    float dhi, dlow;
    Transform trBots;

    public bool isFish;

    void Awake()
    {
        max = 5;
        timer = 1.5f;

        // These are squared distances, compared against sqrMagnitude to avoid a square root; dlow
        // is 20 squared.
        dhi = 6400; //80
        dlow = 400;

        trBots = GameObject.Find("_Bots").transform;
        pl = GameObject.Find("Player").transform;
        plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());
        if (transform.position.y < -1.5f)
        {
            isFish = true;
        }
    }

    void Start()
    {
        // Gives PlayerController an animal list that includes objects created since its own Awake.
        plc.animals = GameObject.FindGameObjectsWithTag("Animal");
    }

    void CreateBot(string botName, float h)
    {
        d = (transform.position - pl.position).sqrMagnitude;
        if ((d < dhi) && (d > dlow))
        {
            plc.animals = GameObject.FindGameObjectsWithTag("Animal");
            // max caps live animals at five across all spawn points, since the count comes from
            // the whole scene.
            if ((plc.animals.Length >= 0) && (plc.animals.Length < max))
            {
                // md starts far above 15, so an empty scene always passes the spacing test.
                md = 99999;
                for (int i = 0; i < plc.animals.Length; i++)
                {
                    d = Vector3.Distance(plc.animals[i].transform.position, transform.position);
                    // Distances of 0.001 or less are ignored, which excludes an animal standing
                    // exactly on the spawn point.
                    if ((d > 0.001f) && (d < md))
                    {
                        md = d;
                    }
                }
                if (md > 15)
                {
                    // The int overload of Range gives a yaw from 0 to 358 degrees; h lifts the
                    // spawn, or spreads fish between -1 and 1.
                    g = Instantiate(Resources.Load(botName) as GameObject, transform.position + new Vector3(0, h, 0), Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0)));
                    g.transform.SetParent(trBots);
                    // Renaming removes the "(Clone)" suffix that Instantiate adds, so the object
                    // is named exactly BotFish when DinoEvents checks for it.
                    g.name = botName;
                    Debug.Log("<color=green>Created bot name: </color>" + botName);
                }
            }
        }
    }

    void Update()
    {
        t += Time.deltaTime;
        if (t > timer)
        {
            t = 0;
            // Range(1, 60) yields 1 to 59, so fish points spawn on 2 of 59 rolls and land points
            // give each species 1 of 59.
            rnd = Random.Range(1, 60);
            if (isFish == true)
            {
                if (rnd < 3)
                {
                    CreateBot("BotFish", Random.Range(-1f, 1f));
                }
            }
            else
            {
            if (rnd == 2)
            {
                CreateBot("BotCrocodile", 0.5f);
            }
            if (rnd == 3)
            {
                CreateBot("BotHippo", 0.5f);
            }
            if (rnd == 4)
            {
                CreateBot("BotRhino", 0.5f);
            }
            if (rnd == 5)
            {
                CreateBot("BotZebra", 0.5f);
            }
        }
        }
    }
}
