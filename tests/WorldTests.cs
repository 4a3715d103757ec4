/*
 * These tests cover world objects: bot health indicators, spawners over long waits, distance
 * culling of scenery and props launched by touch. Names lists the names of objects currently found
 * by a tag. FindGameObjectsWithTag returns only active objects, so culled scenery drops out of the
 * list.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static string[] Names(string tag)
    {
        return Array.ConvertAll(GameObject.FindGameObjectsWithTag(tag), g => g.name);
    }

    [Fact]
    public void HealthIndicatorLightsTheSegmentsOfTheHealthLeftAndFacesTheCamera()
    {
        Play.Start(3, 50);
        HealthIndicator indicator = GameObject.Find("ZebraHealth").GetComponent<HealthIndicator>();
        // A zebra at 10 health lights front segments 0 to 4 and back segments 5 to 9, so half the
        // indicator shows.
        indicator.botc.healthCurrent = 10;
        Play.Do("wait 0.1");
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(i < 5, indicator.ind[i].activeSelf);
            Assert.Equal(i >= 5, indicator.indb[i].activeSelf);
        }
        Vector3 toCamera = GameObject.Find("Camera").transform.position - indicator.transform.position;
        // The normalized direction to the camera matches the indicator's forward vector within
        // three decimals.
        Assert.Equal(0, Vector3.Distance(toCamera / toCamera.magnitude, indicator.transform.forward), 3);
    }

    [Fact]
    public void SpawnersBringBotsFromResourcesWithinTheBandUnderTheCapAndFishBelowTheWater()
    {
        Play.Start(1, 50);
        Play.Do("wait 600");
        // After 600 s there are exactly two animals. The spawned one is one of four Resources
        // prefabs at (40, 0.5, 0) under _Bots, and a fish sits at z = 40 below y = -1.5.
        GameObject bot = GameObject.FindGameObjectsWithTag("Animal")[1];
        Assert.Contains(bot.name, new string[] { "BotCrocodile", "BotHippo", "BotRhino", "BotZebra" });
        Assert.Equal(new Vector3(40, 0.5f, 0), bot.transform.position);
        Assert.True(bot.transform.parent == GameObject.Find("_Bots").transform);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Animal").Length);
        Assert.Contains(GameObject.FindGameObjectsWithTag("food"), f => f.name == "BotFish" && f.transform.position.z == 40 && f.transform.position.y < -1.5f);

        UnityEngine.Object.Destroy(bot);
        for (int i = 0; i < 4; i++)
        {
            // Four extra zebras plus the one left make 5. After another 600 s the count is still
            // 5, so no spawn happens at that count.
            UnityEngine.Object.Instantiate(Resources.Load("BotZebra") as GameObject, new Vector3(-40, 0, 10 * i), Quaternion.identity);
        }
        Play.Do("wait 600");
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Animal").Length);

        UnityEngine.Object.Destroy(GameObject.Find("BotZebra(Clone)"));
        // With the player moved to x = 200, the four remaining animals stay at 4 through another
        // 600 s.
        Play.Do("put Player 200 0 0", "wait 600");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Animal").Length);
    }

    [Fact]
    public void DistanceCullingSwitchesSceneryOffBeyondItsDistanceAndBackOnWithin()
    {
        Play.Start(3, 50);
        Play.Do("wait 0.1");
        // Visible trees keep the dino tag. From the start position Tree0 to Tree3 show, and at
        // (100, 0, 20) Tree3 to Tree7 show.
        Assert.Equal(new string[] { "Tree0", "Tree1", "Tree2", "Tree3" }, Names("dino"));
        Play.Do("put Player 100 0 20", "wait 0.1");
        Assert.Equal(new string[] { "Tree3", "Tree4", "Tree5", "Tree6", "Tree7" }, Names("dino"));
    }

    [Fact]
    public void PropIsLaunchedOnlyOnTheFirstTouchByThePlayer()
    {
        Play.Start(3, 50);
        Rigidbody body = GameObject.Find("Barrel").GetComponent<Rigidbody>();
        // The trForward trigger applies no force. Only the player's first touch adds the upward
        // force and the torque, and the second touch adds nothing.
        Play.Do("touch trForward Barrel");
        Assert.Equal(Vector3.zero, body.force);
        Play.Do("touch Player Barrel", "touch Player Barrel");
        Assert.Equal(new Vector3(0, 1400, 0), body.force);
        Assert.Equal(new Vector3(30000, 0, 0), body.torque);
    }
}
