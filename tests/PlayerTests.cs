/*
 * These tests cover the player's movement, jump, swimming air, bites, eating, food-lock targeting,
 * hunger and XP levels. Every case starts level 3 through Play.Start, so the game runs unpaused.
 * Yaw turns a transform's forward vector into a heading in degrees. AirCycle steps single engine
 * frames until one air tick has changed air or health, so assertions land right after one tick.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    static float Yaw(Transform t)
    {
        // Atan2(x, z) measures the angle from +Z toward +X around the vertical axis; for example,
        // forward (1, 0, 0) gives 90.
        return (float)(Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI);
    }

    // Runs frames until the next air cycle changes air or health.
    static void AirCycle(PlayerController pc)
    {
        int air = pc.airCurrent;
        int health = pc.healthCurrent;
        // Checking health as well as air lets the loop end on a tick where air is already 0 and
        // only health drops.
        while (pc.airCurrent == air && pc.healthCurrent == health)
        {
            Engine.Frame();
        }
    }

    [Fact]
    public void JoystickTurnsTwiceAsFastOnLandAndMovesAtRunSpeed()
    {
        PlayerController pc = Play.Start(3, 100);
        Transform player = pc.player.transform;
        // Holding the joystick fully right for 0.04 s on land turns the player to a heading of 8
        // degrees. The walk animation plays, and the joystick background alpha is 0.1.
        Play.Do("joy 1 0", "wait 0.04");
        Assert.Equal(8, Yaw(player), 3);
        Assert.True(GameObject.Find("MeshPlayer").GetComponent<Animation>().IsPlaying("walk"));
        Assert.Equal(0.1f, GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color.a);

        Vector3 start = player.position;
        Play.Do("joy 0 1", "wait 1");
        // One second of full forward stick covers 7 * 31 / 30, about 7.233 units, and switches to
        // the run animation.
        Assert.Equal(7 * 31 / 30f, Vector3.Distance(start, player.position), 3);
        Assert.True(GameObject.Find("MeshPlayer").GetComponent<Animation>().IsPlaying("run"));

        // Putting the player at y = -3 sinks it into water. There, a single joy 1 0 step with no
        // wait adds only 2 degrees of heading.
        Play.Do("put Player 0 -3 0");
        float yaw = Yaw(player);
        Play.Do("joy 1 0");
        Assert.Equal(yaw + 2, Yaw(player), 3);
    }

    [Fact]
    public void JumpPlaysItsSoundAndLaunchesTowardTrJumpOncePerJump()
    {
        PlayerController pc = Play.Start(3, 50);
        Rigidbody body = pc.player.GetComponent<Rigidbody>();
        Play.Do("press PlayerJump");
        Assert.True(Play.Playing("soundJump"));
        // The launch velocity is the offset from the player to trJump, scaled by 3 and then by
        // 0.7.
        Assert.Equal((pc.trJump.position - pc.player.transform.position) * 3 * 0.7f, body.velocity);
        body.velocity = Vector3.zero;
        // A second press within 0.5 s adds no velocity, so a jump cannot be repeated mid-air.
        Play.Do("press PlayerJump", "wait 0.5");
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Fact]
    public void UnderwaterAirDrainsWarnsInRedAndDrownsThenLandRefills()
    {
        PlayerController pc = Play.Start(3, 50);
        // Under water with swimming on, the fog end is 100 and the player drifts past z = 2.
        Play.Do("put Player 0 -3 0", "press SwimSet true", "wait 1");
        Assert.True(pc.swimBtn.activeSelf);
        Assert.Equal(100, RenderSettings.fogEndDistance);
        Assert.True(pc.player.transform.position.z > 2);
        // One tick takes air from 21 to 19. At that low level the FadeRedOO overlay is almost
        // opaque.
        pc.airCurrent = 21;
        AirCycle(pc);
        Assert.Equal(19, pc.airCurrent);
        Assert.True(GameObject.Find("FadeRedOO").GetComponent<GUITexture>().color.a > 0.9f);
        // With no air left, a tick costs 2 health, taking it from 50 to 48.
        pc.airCurrent = 0;
        AirCycle(pc);
        Assert.Equal(48, pc.healthCurrent);

        // Back at y = 0 the fog end returns to 140. One tick lifts air from 95 to 100, and a
        // second later the red fade is fully clear.
        Play.Do("put Player 0 0 0");
        Assert.Equal(140, RenderSettings.fogEndDistance);
        pc.airCurrent = 95;
        AirCycle(pc);
        Assert.Equal(100, pc.airCurrent);
        Play.Do("wait 1");
        Assert.Equal(0, GameObject.Find("FadeRed").GetComponent<GUITexture>().color.a);
    }

    [Fact]
    public void BitesKillTheZebraOnceForItsCounterAndXpAndLeaveItsBodyToEat()
    {
        PlayerController pc = Play.Start(3, 50);
        GameObject zebra = GameObject.Find("BotZebra");
        // Nothing touches trForward yet, so this bite leaves the zebra at 20 health. It only sets
        // the player's velocity to six times its forward vector.
        Play.Do("press PlayerAttack");
        Assert.Equal(20, zebra.GetComponent<BotController>().healthCurrent);
        Assert.Equal(pc.player.transform.forward * 6, pc.player.GetComponent<Rigidbody>().velocity);
        Play.Do("wait 1", "touch trForward BotZebra");
        // Four bites one second apart kill the zebra. The kill counts once and gives 50 XP.
        for (int i = 0; i < 4; i++)
        {
            Play.Do("press PlayerAttack", "wait 1");
        }
        Assert.True(Play.Playing("soundDamage2") || Play.Playing("soundDamage3"));
        Assert.Equal(1, pc.counterZebra);
        Assert.Equal(50, pc.GetXP());
        // The carcass is retagged food and gets a DeadAnimal component. It can be eaten only after
        // a fresh touch, and eating destroys it.
        Assert.Equal("food", zebra.tag);
        Assert.NotNull(zebra.GetComponent<DeadAnimal>());
        Play.Do("untouch trForward BotZebra", "touch trForward BotZebra", "press PlayerFood");
        Assert.True(zebra == null);
    }

    [Fact]
    public void EatingAFishRaisesTheStatsCountsItAndDestroysIt()
    {
        PlayerController pc = Play.Start(3, 50);
        GameObject fish = GameObject.Find("BotFish");
        Play.Do("touch trForward BotFish");
        Assert.True(pc.btnFood.activeSelf);
        // Eating the fish raises health from 50 to 55 and food from 50 to 60.
        Play.Do("press PlayerFood");
        Assert.True(fish == null);
        Assert.Equal(1, pc.counterFish);
        Assert.Equal(55, pc.healthCurrent);
        Assert.Equal(60, pc.foodCurrent);
    }

    [Fact]
    public void FoodLockHoldsTheTargetForItsTimeUnlessTheFoodIsBeyondElevenUnits()
    {
        PlayerController pc = Play.Start(3, 50);
        // After the fish leaves trForward, touching a car still reports food, because the lock
        // holds the earlier target.
        Play.Do("touch trForward BotFish", "untouch trForward BotFish", "touch trForward Car");
        Assert.Equal("food", pc.PTC.coltag);
        // Moving the fish 20 units away breaks the lock at once, since 20 is beyond eleven units.
        Play.Do("put BotFish 0 0 20");
        Assert.Equal("null", pc.PTC.coltag);
        // At 5 units the lock runs out on its own after 1.3 s.
        Play.Do("put BotFish 0 0 5", "touch trForward BotFish", "wait 1.3", "untouch trForward BotFish");
        Assert.Equal("null", pc.PTC.coltag);
    }

    [Fact]
    public void HungerTakesFoodThenHealthAndRestRegainsEnergyUpToTheCap()
    {
        PlayerController pc = Play.Start(3, 50);
        // Food at 2 absorbs the first 6.1 s interval, so health stays 50. By 12.2 s food is 0 and
        // health has dropped to 49.
        pc.foodCurrent = 2;
        Play.Do("wait 6.1");
        Assert.Equal(50, pc.healthCurrent);
        Play.Do("wait 6.1");
        Assert.Equal(0, pc.foodCurrent);
        Assert.Equal(49, pc.healthCurrent);
        // Energy at 99 rises over 300 s but stops at 100.
        pc.foodCurrent = 100;
        pc.energyCurrent = 99;
        Play.Do("wait 300");
        Assert.Equal(100, pc.energyCurrent);
    }

    [Fact]
    public void XpPastEachThresholdRaisesThePlayerLevelOnce()
    {
        PlayerController pc = Play.Start(3, 50);
        // XP of 301 crosses a threshold and plays the coin sound, and 601 brings the player level
        // to 3. An explicit UpdateXP after SetXP(45) is expected to give 4.
        pc.SetXP(301);
        Play.Do("wait 0.1");
        Assert.True(Play.Playing("soundCoin"));
        pc.SetXP(601);
        Play.Do("wait 0.1");
        Assert.Equal(3, pc.GetPLEVEL());
        pc.SetXP(45);
        pc.UpdateXP();
        Assert.Equal(4, pc.GetPLEVEL());
    }
}
