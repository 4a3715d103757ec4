/*
 * These tests drive the level flow through the Play helpers. Each case clears or seeds PlayerPrefs
 * and calls Level.Start. It then reads the PlayerController and GameManager components on the
 * GameManager object and checks the game state, mission text, spawn point and bar values. Later
 * cases chain steps: win level one, spend XP on a stat, then press NextLevel. Every case starts by
 * clearing PlayerPrefs, so no saved level or stat leaks from one test to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void NewGameStartsLevelOnePausedAtL1WithTheTutorialAndResumes()
    {
        PlayerPrefs.DeleteAll();
        Level.Start();
        PlayerController pc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        // Level one opens paused with tutorial panel 8 showing, so a player who has not acted yet
        // cannot be hurt.
        Assert.Equal(GameManager.GameState.Pause, Play.Gm.gameState);
        Assert.True(pc.tutorials[8].activeSelf);
        Assert.Equal("Find and kill zebra", pc.textmission.GetComponent<Text>().text);
        Assert.Equal("Find and kill zebra", pc.TEXTMISS.text);
        // Level one places the player at the L1TR marker.
        Assert.Equal(pc.L1TR.position, pc.player.transform.position);
        // Nothing saved is a lost run: 25 in each stat, the player level kept at 1.
        Assert.Equal(25, pc.barHealth.pcur);
        Assert.Equal(1, Play.Gm.playerInfo.PLEVEL);
        // Nothing moves until the ChangeState button is pressed with Game.
        Play.Do("press ChangeState Game");
        Assert.Equal(GameManager.GameState.Game, Play.Gm.gameState);
    }

    [Fact]
    public void LostRunAtAnEvenLevelResetsStatsDropsTheLevelAndStartsAtL2()
    {
        PlayerPrefs.DeleteAll();
        // A save holding a level, a player level and energy but no PHEALTH counts as a lost run.
        // The stats go back to 25 each, and player level 3 drops by one, to 2.
        PlayerPrefs.SetInt("LevelCurrent", 2);
        PlayerPrefs.SetInt("PLEVEL", 3);
        PlayerPrefs.SetInt("PENERGY", 80);
        Level.Start();
        PlayerController pc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        Assert.Equal("Find and kill 2 hippopotamus", pc.TEXTMISS.text);
        Assert.Equal(pc.L2TR.position, pc.player.transform.position);
        Assert.Equal(25, pc.barEnergy.pcur);
        Assert.Equal(2, Play.Gm.playerInfo.PLEVEL);
    }

    [Fact]
    public void LevelEightHidesTheMissionButton()
    {
        // Play.Start(8, 50) saves level 8 and 50 in health, energy and food before starting.
        Assert.Equal("YOU MUST SURVIVE!", Play.Start(8, 50).TEXTMISS.text);
        // GameObject.Find returns null for an object that is inactive or destroyed, so either
        // outcome passes.
        Assert.True(GameObject.Find("btnMis") == null);
    }

    [Fact]
    public void TutorialPanelSlidesUpAfterSixSecondsAndIsGoneAtTen()
    {
        GameObject panel = Play.Start(1, 50).tutorials[8];
        float y = panel.transform.localPosition.y;
        // The panel holds still through 5.5 s and has moved up by 6.5 s. By 10.5 s it is
        // destroyed, and Unity's overloaded == makes it equal null.
        Play.Do("wait 5.5");
        Assert.Equal(y, panel.transform.localPosition.y);
        Play.Do("wait 1");
        Assert.True(panel.transform.localPosition.y > y);
        Play.Do("wait 4");
        Assert.True(panel == null);
    }

    [Fact]
    public void KillingTheZebraWinsLevelOneAndSavesTheBarsWithinTheirMaximum()
    {
        PlayerController pc = Play.Start(1, 50);
        // Health is forced above the 100 maximum, so the saved PHEALTH shows the value clamped to
        // 100.
        pc.healthCurrent = 103;
        Play.WinLevelOne();
        Assert.Equal(GameManager.GameState.Win, Play.Gm.gameState);
        Assert.Equal(2, Play.Gm.playerInfo.LevelCurrent);
        Assert.True(Play.Gm.winScreen.activeSelf);
        Assert.True(GameObject.Find("GameMenu") == null);
        Assert.Equal("XP 50", pc.winXP.text);
        Assert.Equal(100, Play.Gm.playerInfo.PHEALTH);
    }

    [Fact]
    public void EvolvePaysXpForFiveMoreAndIsRefusedWhenXpIsShortOrTheBarFull()
    {
        PlayerController pc = Play.Start(1, 50);
        Play.WinLevelOne();
        int energy = pc.barEnergyE.pcur;
        // The zebra kill leaves 50 XP. Energy is bought first: XP falls to 30, so energy costs 20
        // and adds 5. Health is then refused with 30 XP, while the next test buys it with 50, so
        // its price is above 30.
        Play.Do("press BuyXP energy", "press BuyXP health");
        Assert.Equal(30, pc.GetXP());
        Assert.Equal(energy + 5, Play.Gm.playerInfo.PENERGY);
        Assert.Equal(50, pc.barHealthE.pcur);
        // Even with 500 XP, a food bar already at 100 refuses the purchase and keeps the XP.
        pc.SetXP(500);
        pc.barFoodE.SetCurrent(100);
        Play.Do("press BuyXP food");
        Assert.Equal(500, pc.GetXP());
    }

    [Fact]
    public void NextLevelButtonStartsLevelTwoWithTheStoredStats()
    {
        Play.Start(1, 50);
        Play.WinLevelOne();
        // Health bought at 50 becomes 55, and level two starts from that stored value, not paused.
        Play.Do("press BuyXP health", "press NextLevel");
        PlayerController pc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        Assert.Equal(GameManager.GameState.Game, Play.Gm.gameState);
        Assert.Equal("Find and kill 2 hippopotamus", pc.TEXTMISS.text);
        Assert.Equal(55, pc.barHealth.pcur);
    }

    [Fact]
    public void TouchingACarKillsAndRetryStartsTheSameLevelWithTwentyFiveInEachStat()
    {
        Play.Start(3, 50);
        // A car touching the trForward trigger kills the player at once.
        Play.Do("touch trForward Car");
        Assert.Equal(GameManager.GameState.Lose, Play.Gm.gameState);
        Assert.True(Play.Gm.loseScreen.activeSelf);
        Assert.True(Play.Playing("soundDie"));
        // On the lose screen, NextLevel replays level 3 with every stat at 25.
        Play.Do("press NextLevel");
        PlayerController pc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        Assert.Equal(3, Play.Gm.playerInfo.LevelCurrent);
        Assert.Equal(25, pc.barHealth.pcur);
        Assert.Equal(25, pc.barEnergy.pcur);
    }
}
