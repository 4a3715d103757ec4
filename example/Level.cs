/*
 * Builds the level as plain objects: Start makes Build the engine's scene builder, loads the scene
 * and runs its first frame. Build registers the bot prefabs first. It then creates the manager
 * object that carries GameManager and PlayerController, the player with its child points, the menu
 * and the hidden screens, and last the bots, props, trees and spawners. Each script's inspector
 * fields are filled before any script wakes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the level scene in code, as the scene file would hold it, with the
/// fields the inspector would set, and registers the bot prefabs that SpawnBot loads.
/// </summary>
public static class Level
{
    public static void Start()
    {
        // Any scene name rebuilds this same level, so a reload through SceneManager.LoadScene
        // starts it over once the old objects are destroyed.
        Engine.buildScene = sceneName => Build();
        // No Awake runs while Build does, so every object exists first; BotController.Awake needs
        // that to find the GameManager object.
        Engine.Load("Level");
        // The first frame runs before the player can act.
        Engine.Frame();
    }

    static void Build()
    {
        // Resources.Add takes each prefab out of the scene, so it is never woken, updated or found
        // by name; a reload replaces it under the same path.
        Resources.Add("BotCrocodile", MakeBot("BotCrocodile", "Animal", 25, 60));
        Resources.Add("BotHippo", MakeBot("BotHippo", "Animal", 40, 120));
        Resources.Add("BotRhino", MakeBot("BotRhino", "Animal", 30, 80));
        Resources.Add("BotZebra", MakeBot("BotZebra", "Animal", 20, 50));
        Resources.Add("BotFish", MakeBot("BotFish", "food", 0, 0));

        // BotController.Awake and the host both look this object up by this name.
        GameObject manager = Make("GameManager", null, 0, 0, 0);
        GameManager gm = manager.AddComponent<GameManager>();
        PlayerController pc = manager.AddComponent<PlayerController>();
        // PlayerController's fields are set here before its Awake or Start can run.
        pc.runSpeed = 2;
        pc.turnSpeed = 2;
        pc.attackSpeed = 6;
        pc.jumpSpeed = 3;
        pc.healthMax = 100;
        pc.energyMax = 100;
        pc.foodMax = 100;
        pc.SPRITEMISS = new Sprite[0];

        GameObject player = Make("Player", null, 10, 0, 10);
        player.tag = "playercat";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        optimizeLOD lod = player.AddComponent<optimizeLOD>();
        lod.dist = 60;
        lod.on = true;
        pc.player = player;
        Make("MeshPlayer", player.transform, 0, 0, 0).AddComponent<Animation>();
        Make("Camera", player.transform, 0, 5, -8);
        pc.trJump = Make("trJump", player.transform, 0, 2, 3).transform;
        pc.trCenter = Make("trCenter", player.transform, 0, 0.5f, 0).transform;
        GameObject trForward = Make("trForward", player.transform, 0, 0, 1.5f);
        trForward.AddComponent<Collider>();
        pc.PTC = trForward.AddComponent<PlayerTriggerCollider>();
        pc.trForward = trForward.transform;
        pc.L1TR = Make("L1TR", null, 0, 0, 0).transform;
        pc.L2TR = Make("L2TR", null, 0, 0, -30).transform;

        // This menu starts shown, while children of the hidden screens below stay out of
        // GameObject.Find and FindObjectsOfType until their screen is shown.
        Transform menu = Panel("GameMenu", null, true).transform;
        pc.barHealth = MakeBar("barHealth", menu);
        pc.barEnergy = MakeBar("barEnergy", menu);
        pc.barFood = MakeBar("barFood", menu);
        MakeBar("BarOO", menu);
        pc.counterXP = MakeText("counterXP", menu);
        pc.counterLEVEL = MakeText("counterLEVEL", menu);
        pc.textmission = MakeText("textmission", menu).gameObject;
        Panel("btnMis", menu, true);
        pc.swimBtn = Panel("swimBtn", menu, false);
        pc.btnFood = Panel("btnFood", menu, false);
        Make("SingleJoyBack", menu, 0, 0, 0).AddComponent<GUITexture>();
        pc.TEXTMISS = MakeText("TEXTMISS", null);
        // At fadeSpeed 1 and the engine's 30 frames a second, an overlay loses 1/30 of its alpha
        // each frame and is clear after 30 frames.
        foreach (string fade in new string[] { "FadeRed", "FadeRedOO" })
        {
            GameObject overlay = Make(fade, null, 0, 0, 0);
            overlay.AddComponent<GUITexture>();
            overlay.AddComponent<FadeRed>().fadeSpeed = 1;
        }
        foreach (string sound in new string[] { "soundPlayerAttack", "soundDamage2", "soundDamage3", "soundEat", "soundJump", "soundWin", "soundCoin", "soundDie" })
        {
            Make(sound, null, 0, 0, 0).AddComponent<AudioSource>();
        }

        GameObject win = Panel("WinScreen", null, false);
        pc.barHealthE = MakeBar("barHealthE", win.transform);
        pc.barEnergyE = MakeBar("barEnergyE", win.transform);
        pc.barFoodE = MakeBar("barFoodE", win.transform);
        pc.winXP = MakeText("winXP", win.transform);
        pc.evolveXP = MakeText("evolveXP", win.transform);
        gm.winScreen = win;
        gm.loseScreen = Panel("LoseScreen", null, false);
        pc.tutorials = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            pc.tutorials[i] = Panel("Tutorial" + (i + 1), null, false);
            pc.tutorials[i].AddComponent<TutorSc>();
        }

        Make("_Bots", null, 0, 0, 0);
        // This zebra, unlike the prefab, stays in the scene, wakes on load with 20 health and is
        // updated each frame.
        GameObject zebra = MakeBot("BotZebra", "Animal", 20, 50);
        zebra.transform.position = new Vector3(0, 0, 6);
        HealthIndicator indicator = Make("ZebraHealth", zebra.transform, 0, 2.5f, 0).AddComponent<HealthIndicator>();
        indicator.botc = zebra.GetComponent<BotController>();
        indicator.ind = new GameObject[10];
        indicator.indb = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            indicator.ind[i] = Make("ZebraHealthOn" + i, indicator.transform, 0, 0, 0);
            indicator.indb[i] = Make("ZebraHealthOff" + i, indicator.transform, 0, 0, 0);
        }
        MakeBot("BotFish", "food", 0, 0).transform.position = new Vector3(3, -3, 3);
        MakeBot("Car", "car", 0, 0).transform.position = new Vector3(-20, 0, 0);
        GameObject prop = MakeBot("Barrel", "Untagged", 0, 0);
        prop.transform.position = new Vector3(5, 0, 0);
        prop.AddComponent<Rigidbody>();
        prop.AddComponent<RotateOnTriggerEnter>();
        for (int i = 0; i < 8; i++)
        {
            // x runs from 0 to 105 in steps of 15.
            Make("Tree" + i, null, i * 15, 0, 20).tag = "dino";
        }
        MakeSpawner("SpawnerLand", 40, 0, 0);
        MakeSpawner("SpawnerWater", 0, -5, 40);
    }

    // x, y and z place the object within its parent.
    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.SetParent(parent);
        }
        // This is set after SetParent, which keeps the world position, so these values are offsets
        // from the parent: the Camera under Player at (10, 0, 10) ends at (10, 5, 2).
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    // Tagged "panel" so that the host's look lists the ones shown.
    static GameObject Panel(string name, Transform parent, bool shown)
    {
        GameObject g = Make(name, parent, 0, 0, 0);
        g.tag = "panel";
        // Nothing wakes here during loading; a hidden panel's scripts wake when SetActive(true) is
        // called later.
        g.SetActive(shown);
        return g;
    }

    static Bar MakeBar(string name, Transform parent)
    {
        Bar bar = Make(name, parent, 0, 0, 0).AddComponent<Bar>();
        // SetCurrent divides by pmax: with 100, a value of 40 gives width 0.4, and 130 is held at
        // 100.
        bar.pmax = 100;
        return bar;
    }

    static Text MakeText(string name, Transform parent)
    {
        return Make(name, parent, 0, 0, 0).AddComponent<Text>();
    }

    // A contact body: a bot when it has health, else food, a car or a prop.
    static GameObject MakeBot(string name, string tag, int health, int xp)
    {
        GameObject g = Make(name, null, 0, 0, 0);
        g.tag = tag;
        g.AddComponent<Collider>();
        // Only positive health adds a BotController; health 0 gives a plain food, car or prop
        // body.
        if (health > 0)
        {
            BotController bot = g.AddComponent<BotController>();
            bot.healthMax = health;
            bot.xp = xp;
        }
        return g;
    }

    static void MakeSpawner(string name, float x, float y, float z)
    {
        GameObject g = Make(name, null, x, y, z);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<MeshFilter>();
        g.AddComponent<SpawnBot>();
    }
}
