using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a level through the example's scene from a save (level 1 stays paused), and reaches the
/// scene's objects.
/// </summary>
static class Play
{
    public static PlayerController Start(int level, int health)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelCurrent", level);
        PlayerPrefs.SetInt("PHEALTH", health);
        PlayerPrefs.SetInt("PENERGY", health);
        PlayerPrefs.SetInt("PFOOD", health);
        Level.Start();
        return GameObject.Find("GameManager").GetComponent<PlayerController>();
    }

    public static GameManager Gm
    {
        get { return GameObject.Find("GameManager").GetComponent<GameManager>(); }
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    public static bool Playing(string sound)
    {
        return GameObject.Find(sound).GetComponent<AudioSource>().isPlaying;
    }

    // Resumes level 1 and kills the scene's zebra with one bite.
    public static void WinLevelOne()
    {
        Do("press ChangeState Game", "touch trForward BotZebra");
        GameObject.Find("BotZebra").GetComponent<BotController>().healthCurrent = 5;
        Do("press PlayerAttack", "wait 0.1");
    }
}
