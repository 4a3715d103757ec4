/*
 * Runs the player for each frame the GameManager is in its Game state. It reads the joystick from
 * gm.JoyPos to move and turn, runs the jump, eat and attack timers, drains food and air, copies
 * health, energy, food and air into the Bar widgets, and checks the current level's kill goal to
 * call a win or a loss. Awake must run first, because it loads saved player data through
 * GameManager, restores the stats (resetting them to 25 after a death), writes the mission text
 * and places the player at a spawn point. The jumpf, eatf and attackf timers act as a shared lock:
 * most actions start only while all three are zero, and AnimUpdate counts them back down. XP and
 * PLEVEL are stored in gm.playerInfo, not in this class.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public GameObject swimBtn;
    public GameObject goBarOO;

    public GameObject player;
    /// <summary>
    /// Filled once in Awake with every active object tagged food.
    /// </summary>
    public GameObject[] foods;
    /// <summary>
    /// Filled in Awake from the Animal tag; SpawnBot refreshes it whenever it tries to spawn.
    /// </summary>
    public GameObject[] animals;
    /// <summary>
    /// Both fade objects are found by name in Awake and started by Swim once air drops below 20.
    /// </summary>
    public GameObject FadeRed;
    public GameObject FadeRedOO;

    /// <summary>
    /// Overwritten every Game frame from energy as energy / 20 + 2, so 60 energy gives a speed of
    /// 5.
    /// </summary>
    public float runSpeed;
    public float turnSpeed;
    public float attackSpeed;
    public float jumpSpeed;
    /// <summary>
    /// Jump target; the jump velocity is (trJump - player position) * jumpSpeed * 0.7.
    /// </summary>
    public Transform trJump;
    /// <summary>
    /// Update sets its z scale to 0.4 every frame, except for one frame roughly each second, when
    /// it is shrunk to 0.01.
    /// </summary>
    public Transform trForward;
    public Transform trCenter;

    public int healthMax;
    public int healthCurrent;
    public int energyMax;
    public int energyCurrent;
    public int foodMax;
    public int foodCurrent;
    /// <summary>
    /// Kept between 0 and 100; Swim lowers it by 2 per tick under water and raises it by 10 per
    /// tick above water.
    /// </summary>
    public int airCurrent;

    /// <summary>
    /// In-level bars, refreshed from the int stats every Game frame.
    /// </summary>
    public Bar barHealth;
    public Bar barEnergy;
    public Bar barFood;
    public Bar barOO;

    /// <summary>
    /// Bars on the evolve screen; BuyXP raises them and WINWIN copies the in-level values into
    /// them.
    /// </summary>
    public Bar barHealthE;
    public Bar barEnergyE;
    public Bar barFoodE;

    public Text counterXP;
    public Text counterLEVEL;

    public Text winXP;
    public Text evolveXP;

    /// <summary>
    /// Holds PLEVEL as loaded, before Awake raises it to at least 1.
    /// </summary>
    public int PPL;

    /// <summary>
    /// Each *timer field is how long an action lasts; its *f partner counts down from that value in
    /// AnimUpdate and reads zero while the action is idle.
    /// </summary>
    public float jumptimer;
    public float jumpf;
    public bool inair;
    public float eattimer;
    public float eatf;
    public float attacktimer;
    public float attackf;

    /// <summary>
    /// Reports the tag and object that the player's trigger is touching; attacks and eating both
    /// read it.
    /// </summary>
    public PlayerTriggerCollider PTC;
    /// <summary>
    /// Shown only while food is in contact; PlayerFood does nothing while it is hidden.
    /// </summary>
    public GameObject btnFood;

    /// <summary>
    /// Compared against the per-level goals at the end of Update.
    /// </summary>
    public int counterCrocodile;
    public int counterHippo;
    public int counterRhino;
    public int counterZebra;
    public int counterFish;

    /// <summary>
    /// Taken from the same GameObject in Awake.
    /// </summary>
    GameManager gm;
    /// <summary>
    /// Food drain timer; one food point is lost every 6 seconds.
    /// </summary>
    float t;

    Animation anim;
    /// <summary>
    /// Number of XP thresholds already passed during this level, from 0 to 5.
    /// </summary>
    int lvl;

    /// <summary>
    /// tbtn wraps to zero each second in Update.
    /// </summary>
    float tbtn;
    /// <summary>
    /// trft drives the trForward scale pulse; oot is the 0.75 second air tick used by Swim.
    /// </summary>
    float trft;
    float oot;
    /// <summary>
    /// Set through SwimSet; while true, Swim pushes the player forward under water.
    /// </summary>
    bool swimbool;

    /// <summary>
    /// AnimUpdate maps 0 to idle, 1 to run, 2 to runBite, 3 and 4 to biteLow and 5 to walk; under
    /// water the swim clip plays whatever the value.
    /// </summary>
    public int animstate;

    public Text TEXTMISS;
    public Sprite[] SPRITEMISS;
    public GameObject textmission;
    public GameObject[] tutorials;
    /// <summary>
    /// L1TR is the spawn point for odd levels and L2TR for even levels.
    /// </summary>
    public Transform L1TR;
    public Transform L2TR;

    /// <summary>
    /// Searches the scene by exact name on every call and plays that object's AudioSource, so a
    /// sound object must exist under each name passed in.
    /// </summary>
    public void SoundPlay(string s)
    {
        Debug.Log ("snd:" + s);
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Runs after Awake, so gm is already set; level 1 opens paused with tutorials[8] showing.
    /// </summary>
    void Start()
    {
        if (gm.playerInfo.LevelCurrent == 1)
        {
            gm.ChangeState("Pause");
            this.tutorials[8].SetActive(true);
        }
        Debug.Log("<color=green><b>Level "+ gm.playerInfo.LevelCurrent + " was loaded...</b></color>");
    }

    /// <summary>
    /// Costs are 50 XP for health, 20 for energy and 100 for food, and each purchase adds 5 to the
    /// evolve bar and saves it to playerInfo. A purchase is skipped when XP is too low or the bar
    /// already equals its pmax; for example, XP 120 with "food" leaves 20 XP and PFOOD raised by 5.
    /// </summary>
    public void BuyXP(string s)
    {
        if (s == "health")
        {
            if (gm.playerInfo.XP >= 50)
            {
                if (barHealthE.pcur != barHealthE.pmax)
                {
                    gm.playerInfo.XP -= 50;
                    barHealthE.SetCurrent(barHealthE.pcur + 5);
                    gm.playerInfo.PHEALTH = barHealthE.pcur;
                }
            }
        }
        if (s == "energy")
        {
            if (gm.playerInfo.XP >= 20)
            {
                if (barEnergyE.pcur != barEnergyE.pmax)
                {
                    gm.playerInfo.XP -= 20;
                    barEnergyE.SetCurrent(barEnergyE.pcur + 5);
                    gm.playerInfo.PENERGY = barEnergyE.pcur;
                }
            }
        }
        if (s == "food")
        {
            if (gm.playerInfo.XP >= 100)
            {
                if (barFoodE.pcur != barFoodE.pmax)
                {
                    gm.playerInfo.XP -= 100;
                    barFoodE.SetCurrent(barFoodE.pcur + 5);
                    gm.playerInfo.PFOOD = barFoodE.pcur;
                }
            }
        }
        // The label refreshes even when nothing was bought or the string matched none of the three
        // options.
        evolveXP.text = "XP " + gm.playerInfo.XP.ToString();
    }

    /// <summary>
    /// The order matters here: each bar gets its maximum before SetCurrent, and LoadPlayerData must
    /// run before playerInfo is read.
    /// </summary>
    void Awake()
    {
        goBarOO = GameObject.Find("BarOO");
        barOO = goBarOO.GetComponent<Bar>();

        // FindGameObjectsWithTag returns only objects that are active at this moment.
        animals = GameObject.FindGameObjectsWithTag("Animal");
        foods = GameObject.FindGameObjectsWithTag("food");

        FadeRed = GameObject.Find("FadeRed");
        FadeRedOO = GameObject.Find("FadeRedOO");
        gm = GetComponent<GameManager>();
        anim = GameObject.Find("MeshPlayer").GetComponent<Animation>();
        animstate = 0;
        jumptimer = .8f;
        eattimer = 1f;
        attacktimer = .8f;

        barHealth.SetMax(healthMax);
        barEnergy.SetMax(energyMax);
        barFood.SetMax(foodMax);
        barOO.SetMax(100);
        gm.LoadPlayerData();
        healthCurrent = gm.playerInfo.PHEALTH;
        energyCurrent = gm.playerInfo.PENERGY;
        foodCurrent = gm.playerInfo.PFOOD;
        airCurrent = 100;
        // XP starts at zero on every level load, so the thresholds checked in Update count only XP
        // earned in this level.
        gm.playerInfo.XP = 0;

        // Copied before the clamp below, so PPL can still be 0 or negative.
        PPL = gm.playerInfo.PLEVEL;

        if (gm.playerInfo.PLEVEL <= 1)
        {
            gm.playerInfo.PLEVEL = 1;
        }

        // A saved health of zero or less restores health, energy and food to 25 and takes one
        // PLEVEL away, never going below 1.
        if (healthCurrent <= 0)
        {
            gm.playerInfo.PHEALTH = 25;
            gm.playerInfo.PENERGY = 25;
            gm.playerInfo.PFOOD = 25;
            healthCurrent = gm.playerInfo.PHEALTH;
            energyCurrent = gm.playerInfo.PENERGY;
            foodCurrent = gm.playerInfo.PFOOD;
            gm.playerInfo.PLEVEL -= 1;
            if (gm.playerInfo.PLEVEL <= 1)
            {
                gm.playerInfo.PLEVEL = 1;
            }
        }


        barHealth.SetCurrent(healthCurrent);
        barEnergy.SetCurrent(energyCurrent);
        barFood.SetCurrent(foodCurrent);
        barOO.SetCurrent(airCurrent);
        gm.playerInfo.XP = 0;


        // Levels 1 to 8 each get a mission line; any other level leaves the text as set in the
        // scene.
        if (gm.playerInfo.LevelCurrent == 1)
        {
            textmission.GetComponent<Text>().text = "Find and kill zebra";
        }
        else if (gm.playerInfo.LevelCurrent == 2)
        {
            textmission.GetComponent<Text>().text = "Find and kill 2 hippopotamus";
        }
        else if (gm.playerInfo.LevelCurrent == 3)
        {
            textmission.GetComponent<Text>().text = "Kill 4 rhino";
        }
        else if (gm.playerInfo.LevelCurrent == 4)
        {
            textmission.GetComponent<Text>().text = "Kill 7 zebras";
        }
        else if (gm.playerInfo.LevelCurrent == 5)
        {
            textmission.GetComponent<Text>().text = "Kill 10 zebras";
        }
        else if (gm.playerInfo.LevelCurrent == 6)
        {
            textmission.GetComponent<Text>().text = "Kill 10 rhinos and 10 zebras";
        }
        else if (gm.playerInfo.LevelCurrent == 7)
        {
            textmission.GetComponent<Text>().text = "Kill 25 crocodiles";
        }
        else if (gm.playerInfo.LevelCurrent == 8)
        {
            textmission.GetComponent<Text>().text = "YOU MUST SURVIVE!";
            // Level 8 has no kill list, so the mission button is hidden.
            GameObject.Find("btnMis").SetActive(false);
        }

        TEXTMISS.text = textmission.GetComponent<Text>().text;


        // Odd levels start at L1TR and even levels at L2TR; level 3, for example, gives 3 % 2 == 1
        // and uses L1TR.
        if (gm.playerInfo.LevelCurrent % 2 == 1)
        {
            player.transform.position = L1TR.transform.position;
        }
        else
        {
            player.transform.position = L2TR.transform.position;
        }
    }

    public int GetXP()
    {
        return gm.playerInfo.XP;
    }

    public void SetXP(int x)
    {
        gm.playerInfo.XP = x;
    }

    public int GetPLEVEL()
    {
        return gm.playerInfo.PLEVEL;
    }

    public void SetPLEVEL(int x)
    {
        gm.playerInfo.PLEVEL = x;
    }

    /// <summary>
    /// Integer division sets PLEVEL to XP / 10, so 47 XP becomes level 4.
    /// </summary>
    public void UpdateXP()
    {
        SetPLEVEL(GetXP() / 10);
    }

    /// <summary>
    /// With no action running and little forward input (|y| below 0.1), it picks idle for a light
    /// sideways push (|x| below 0.6) and the walk clip otherwise.
    /// </summary>
    public void RotatePlayer()
    {
        if ((jumpf == 0) && (eatf == 0) && (attackf == 0) && (Mathf.Abs(gm.JoyPos.y) < 0.1f))
        {
            if (Mathf.Abs(gm.JoyPos.x) < 0.6f)
            {
                animstate = 0;
            }
            else
            {
                animstate = 5;
            }
        }

        // -1.5 is the water height used throughout this class; turning on land is twice as fast as
        // under water.
        if (player.transform.position.y > -1.5f)
        {
            // The amount is in degrees per frame and is not scaled by deltaTime; x = 0.5 with a
            // turnSpeed of 4 turns 4 degrees per frame on land and 2 under water.
            player.transform.Rotate(new Vector3(0, gm.JoyPos.x * turnSpeed * 2, 0));
        }
        else
        {
            player.transform.Rotate(new Vector3(0, gm.JoyPos.x * turnSpeed, 0));
        }
    }

    public void SwimSet(bool b)
    {
        swimbool = b;
    }

    /// <summary>
    /// oot is reset to exactly zero once it passes 0.75, and only that frame counts as a tick in
    /// the checks below.
    /// </summary>
    public void Swim()
    {
        oot += Time.deltaTime;
        if (oot > 0.75f)
        {
            oot = 0;
        }

        // Under water, each tick costs 2 air. Starting from 100, air falls to 18 on the 41st tick,
        // about 31 seconds, and both red fades start.
        if (player.transform.position.y <= -1.5f) //Вода
        {
            if (oot == 0)
            {
            airCurrent -= 2;
            if (airCurrent < 20)
            {
                FadeRedOO.GetComponent<FadeRed>().StartFade();
                FadeRed.GetComponent<FadeRed>().StartFade();
            }
            // After about 51 ticks, air would go below zero; it is held at 0, and every later tick
            // costs 2 health instead.
            if (airCurrent < 0)
            {
                airCurrent = 0;
                healthCurrent -= 2;
            }
            }

            if (swimbool == true)
            {
                if (player.transform.position.y <= -1.5f)
                {
                    player.transform.Translate(transform.forward * runSpeed * Time.deltaTime);
                }
                else
                {
                    swimbool = false;
                }
            }

            if ((jumpf == 0) && (eatf == 0) && (attackf == 0))
            {
                animstate = 1; //плавание
            }

            // The activeSelf check makes the button and fog change happen once per move between
            // water and land; fog ends at 100 under water and at 140 on land.
            if (swimBtn.activeSelf == false)
            {
                swimBtn.SetActive(true);
                RenderSettings.fogEndDistance = 100;
            }
        }
        else
        {
            // Above water, each tick restores 10 air, up to the cap of 100.
            if (oot == 0)
            {
            airCurrent += 10;
            if (airCurrent > 100)
            {
                airCurrent = 100;
            }
            }
            if (swimBtn.activeSelf == true)
            {
                swimBtn.SetActive(false);
                RenderSettings.fogEndDistance = 140;
            }
        }
    }

    /// <summary>
    /// Moves only while no jump, eat or attack is running.
    /// </summary>
    public void MovePlayer()
    {
        if ((jumpf == 0) && (eatf == 0) && (attackf == 0))
        {

            // On land gravity is on, and forward movement scales with stick y; input above 0.2
            // also picks the run clip.
            if (player.transform.position.y > -1.5f)
            {
                player.GetComponent<Rigidbody>().useGravity = true;

                if (gm.JoyPos.y > 0.2f)
                {
                    animstate = 1; //бег
                }
                if (gm.JoyPos.y > 0)
                {
                    player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y );
                }
                else if (gm.JoyPos.y < 0.2f)
                {
                    animstate = 5; //ходьба назад
                    player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y / 2 );
                }
            }
            else
            {
                // Under water gravity is off, forward drift follows |y| at 5 units per second,
                // stick y also moves the player up or down at runSpeed, and a constant 2 units per
                // second sinks the player when the stick is centred.
                player.transform.Translate(transform.forward * Mathf.Abs(gm.JoyPos.y) * Time.deltaTime * 5 );

                player.transform.Translate(Vector3.up * runSpeed * gm.JoyPos.y * Time.deltaTime);
                player.transform.Translate(Vector3.down * Time.deltaTime * 2);
                player.GetComponent<Rigidbody>().useGravity = false;
            }
             
            
        }
    }

    /// <summary>
    /// Runs only when idle. Random.Range with ints excludes its upper bound, so Range(1, 5) == 2 is
    /// a 1-in-4 chance to spend one energy point, and energy never falls below 0.
    /// </summary>
    public void PlayerAttack()
    {
        if ((jumpf == 0) && (eatf == 0) && (attackf == 0))
        {
            SoundPlay("soundPlayerAttack");

            if (UnityEngine.Random.Range(1, 5) == 2)
            {
                energyCurrent -= 1;
            }
            if (energyCurrent < 0)
            {
                energyCurrent = 0;
            }

            // attackf is set just before the test below, so that test depends only on attacktimer
            // being above 0.2 (Awake sets it to 0.8).
            attackf = attacktimer;

            Debug.Log (PTC.coltag + attackf);
            // A hit on an Animal-tagged contact takes 5 health from its BotController.
            if ( attackf> 0.2 && PTC.coltag =="Animal")
            {
                if (PTC.colobj != null)
                {
                PTC.colobj.GetComponent<BotController>().healthCurrent -= 5;
                }
                // Range(1, 4) yields 1 to 3, so soundDamage3 plays one time in three and
                // soundDamage2 the rest.
                if (UnityEngine.Random.Range(1, 4) == 2)
                {
                    SoundPlay("soundDamage3");
                }
                else
                {
                    SoundPlay("soundDamage2");
                }
            }
            animstate = 4;
            // The lunge replaces the rigidbody's velocity rather than adding to it.
            player.GetComponent<Rigidbody>().velocity = ((player.transform.forward) * attackSpeed);

        }
    }

    /// <summary>
    /// Only starts eating; the food is consumed in DinoEvents while eatf is above 0.2.
    /// </summary>
    public void PlayerFood()
    {
        if (btnFood.activeSelf == true)
        {
            if ((jumpf == 0) && (eatf == 0) && (attackf == 0))
            {
                animstate = 3;
                eatf = eattimer;
                Debug.Log("FOOD+");
            }
        }
    }

    /// <summary>
    /// Only sets the timer; the next AnimUpdate sees jumpf above zero while inair is false and
    /// applies the jump velocity once.
    /// </summary>
    public void PlayerJump()
    {
        if ((jumpf == 0) && (eatf == 0) && (attackf == 0))
        {
            animstate = 1; //бег
            SoundPlay("soundJump");
            jumpf = jumptimer;
        }
    }

    /// <summary>
    /// Food contact shows the eat button. While eatf is above 0.2, the food is consumed on the next
    /// frame, giving +5 health, +5 energy and +10 food, counting a fish only when the object is
    /// named BotFish, then destroyed.
    /// </summary>
    public void DinoEvents()
    {
        if (PTC.coltag == "food")
        {

            if (PTC.colobj != null)
            {
                btnFood.SetActive(true);
                if (eatf > 0.2f)
                {
                    healthCurrent += 5;
                    energyCurrent += 5;
                    foodCurrent += 10;
                    if (PTC.colobj.name == "BotFish")
                    {
                        counterFish++;
                        Debug.Log("Fish eat");
                    }
                    Destroy(PTC.colobj);
                    btnFood.SetActive(false);
                    SoundPlay("soundEat");
                }
            }
            else
            {
                // A food tag whose object has already been destroyed hides the button.
                btnFood.SetActive(false);
            }
        }
        else
        {
            btnFood.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down all three action timers by deltaTime and holds each at zero.
    /// </summary>
    public void AnimUpdate()
    {
        jumpf -= Time.deltaTime;
        if (jumpf < 0)
        {
            inair = false;
            jumpf = 0;
        }

        // inair ensures the jump velocity is applied once per jump; with trJump 2 units away and a
        // jumpSpeed of 5, the launch speed is 2 * 5 * 0.7 = 7.
        if (inair == false)
        {
            if (jumpf > 0)
            {
                inair = true;
                player.GetComponent<Rigidbody>().velocity = (((trJump.position) - player.transform.position) * jumpSpeed * 0.7f);
            }
        }

        eatf -= Time.deltaTime; 
        if(eatf<0)
        {
            eatf = 0;
        }

        // While an attack runs, this forces animstate 4 every frame, overriding what movement
        // chose.
        attackf -= Time.deltaTime;
        if (attackf < 0)
        {
            attackf = 0;
        }
        else
        {
            animstate = 4; //атака
        }

        // Under water the swim clip always plays, whatever animstate holds.
        if (player.transform.position.y <= -1.5f)
        {
            anim.CrossFade("swim");
        }
        else
        {
            if (animstate == 0)
            {
                anim.CrossFade("idleStand");
            }
            else if (animstate == 1)
            {
                anim.CrossFade("run");
            }
            else if (animstate == 2)
            {
                anim.CrossFade("runBite");
            }
            else if (animstate == 3)
            {
                anim.CrossFade("biteLow");
            }
            else if (animstate == 4)
            {
                anim.CrossFade("biteLow");
            }
            else if (animstate == 5)
            {
                anim.CrossFade("walk");
            }
        }
    }

    /// <summary>
    /// Copies the in-level bars into the evolve bars and into playerInfo, so the next level loads
    /// with these values, then shows the XP, hides the object named GameMenu and hands off to
    /// gm.Win.
    /// </summary>
    public void WINWIN()
    {
        barHealthE.SetCurrent(barHealth.pcur);
        barEnergyE.SetCurrent(barEnergy.pcur);
        barFoodE.SetCurrent(barFood.pcur);
        gm.playerInfo.PHEALTH = barHealth.pcur;
        gm.playerInfo.PENERGY = barEnergy.pcur;
        gm.playerInfo.PFOOD = barFood.pcur;

        gm.playerInfo.XP = GetXP();

        SoundPlay("soundWin");
        GameObject.Find("GameMenu").SetActive(false);
        winXP.text = "XP " + GetXP().ToString();
        evolveXP.text = "XP " + GetXP().ToString();
        gm.playerInfo.XP = GetXP();

        gm.Win();
    }

    /// <summary>
    /// The scale pulse and tbtn advance every frame, even outside the Game state.
    /// </summary>
    void Update()
    {
        trForward.localScale = new Vector3(0.35f, 2.28f, 0.4f);
        trft += Time.deltaTime;
        if (trft > 1)
        {
            trft = 0;
            trForward.localScale = new Vector3(0.35f, 2.28f, 0.01f);
        }

        tbtn += Time.deltaTime;
        if (tbtn > 1)
        {
            tbtn = 0;
        }


        // Everything else, including drains, timers and win checks, runs only in the Game state,
        // so pausing freezes them.
        if (gm.gameState == GameManager.GameState.Game)
        {
            // Thresholds are 300, 600, 1000, 1500 and 2000 XP; each one raises PLEVEL once, and at
            // most one threshold passes per frame, so jumping from 0 to 700 XP takes two frames.
            if (lvl == 0)
            {
                if (gm.playerInfo.XP > 300)
                {
                    lvl++;
                    gm.playerInfo.PLEVEL += 1;
                    SoundPlay("soundCoin");
                }
            }
            else if (lvl == 1)
            {
                if (gm.playerInfo.XP > 600)
                {
                    lvl++;
                    gm.playerInfo.PLEVEL += 1;
                    SoundPlay("soundCoin");
                }
            }
            else if (lvl == 2)
            {
                if (gm.playerInfo.XP > 1000)
                {
                    lvl++;
                    gm.playerInfo.PLEVEL += 1;
                    SoundPlay("soundCoin");
                }
            }
            else if (lvl == 3)
            {
                if (gm.playerInfo.XP > 1500)
                {
                    lvl++;
                    gm.playerInfo.PLEVEL += 1;
                    SoundPlay("soundCoin");
                }
            }
            else if (lvl == 4)
            {
                if (gm.playerInfo.XP > 2000)
                {
                    lvl++;
                    gm.playerInfo.PLEVEL += 1;
                    SoundPlay("soundCoin");
                }
            }

            // One food point every 6 seconds, so 25 food lasts about 150 seconds; at zero food,
            // health drops by one every 6 seconds instead.
            t += Time.deltaTime;
            if (t > 6)
            {
                t = 0;
                foodCurrent -= 1;
                if (foodCurrent <= 0)
                {
                    healthCurrent -= 1;
                    foodCurrent = 0;
                }
            }

            barHealth.SetCurrent(healthCurrent);
            barEnergy.SetCurrent(energyCurrent);
            barFood.SetCurrent(foodCurrent);
            barOO.SetCurrent(airCurrent);

            counterXP.text = gm.playerInfo.XP.ToString();
            counterLEVEL.text = gm.playerInfo.PLEVEL.ToString();



            AnimUpdate();
            DinoEvents();

            // RotatePlayer runs only with some sideways input, so its idle and walk choice also
            // needs x to be nonzero.
            if (gm.JoyPos.x < 0)
            {
                RotatePlayer();
            }
            else if (gm.JoyPos.x > 0)
            {
                RotatePlayer();
            }


            // The joystick backdrop is found by name every frame; it is invisible when the stick
            // is centred and at 0.1 alpha otherwise.
            if ((gm.JoyPos.x == 0) && (gm.JoyPos.y == 0))
            {
                GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color = new Color(1, 1, 1, 0.1f);
            }

            if (gm.JoyPos.y > 0.1f || gm.JoyPos.y < 0.2f)
            {
                MovePlayer();
            }

            // A centred stick with no eat or jump sets idle; a running attack still switches to 4
            // in the next AnimUpdate.
            if ((gm.JoyPos.y == 0) && (gm.JoyPos.x == 0) && (eatf == 0) && (jumpf == 0))
            {
                animstate = 0; //покой
            }

            // Resting gives energy: Range(1, 300) yields 1 to 299, so each frame has a 1-in-299
            // chance of one point, about one point every 5 seconds at 60 fps, capped at 100.
            if ((gm.JoyPos.y == 0) && (gm.JoyPos.x == 0))
            {
                if (UnityEngine.Random.Range(1, 300) == 7)
                {
                    energyCurrent += 1;
                }
                if (energyCurrent >= 100)
                {
                    energyCurrent = 100;
                }
            }

            // Energy 0 gives a speed of 2 and energy 100 gives 7.
            runSpeed = energyCurrent / 20f + 2f;

            // On death, both the saved and live stats reset to 25 before gm.Lose, so the next load
            // starts from 25.
            if (healthCurrent <= 0)
            {
                gm.playerInfo.PHEALTH = 25;
                gm.playerInfo.PENERGY = 25;
                gm.playerInfo.PFOOD = 25;
                healthCurrent = 25;
                foodCurrent = 25;
                energyCurrent = 25;
                SoundPlay("soundDie");
                gm.Lose();
            }

            // Each level's win check reads the kill counters; level 8 needs 1000 zebras.
            if (gm.playerInfo.LevelCurrent == 1)
            {
                if (counterZebra >= 1)
                {
                    WINWIN();
                }
            }
            else if (gm.playerInfo.LevelCurrent == 2)
            {
                if (counterHippo >= 2)
                {
                    WINWIN();
                }
            }
            else if (gm.playerInfo.LevelCurrent == 3)
            {
                if (counterRhino >= 4)
                {
                    WINWIN();
                }
            }
            else if (gm.playerInfo.LevelCurrent == 4)
            {
                if (counterZebra >= 7)
                {
                    WINWIN();
                }
            }
            else if (gm.playerInfo.LevelCurrent == 5)
            {
                if (counterZebra >= 10)
                {
                    WINWIN();
                }
            }
            else if (gm.playerInfo.LevelCurrent == 6)
            {
                if ((counterZebra >= 10) && (counterRhino >= 10))
                {
                    WINWIN();
                }
            }
            else if (gm.playerInfo.LevelCurrent == 7)
            {
                if (counterCrocodile >= 25)
                {
                    WINWIN();
                }
            }
            else if (gm.playerInfo.LevelCurrent == 8)
            {
                if (counterZebra >= 1000)
                {
                    WINWIN();
                }
            }

            // Air and swimming are handled last, after movement for this frame.
            Swim();
        }
    }
}
