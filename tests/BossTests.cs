/*
 * Drives the boss scenes end to end through the shared World fixture. Each test builds a stage
 * with Game and wires scene objects into a component as name and value pairs. It then advances
 * simulated time with Engine.Frame and Engine.Run and asserts on positions, on flags of ctrl and
 * gm, and on which sounds are Playing. Run calls add up, so each checkpoint is measured from the
 * one before it, and moving a step shifts every later one. The Boss helper gives the stage-4 boss
 * all its doors, save points and prompts, so the hiding and fire cases differ only in placement
 * and speed.
 */
using Cinemachine;
using UnityEngine;
using Xunit;

// Boss.
public class BossTests : World
{
    [Fact]
    public void BossActionShakesTalksRunsTheRedLinesThenFreesThePlayerBesideTheBoss()
    {
        Game(3);
        // Stage 3 with the player at 7300; the later x check of 7387 is 87 to the right of this
        // start.
        player.transform.position = new Vector3(7300, 0);
        CMManager cm = Add<CinemachineVirtualCamera>("vcam").gameObject.AddComponent<CMManager>();
        GameObject hide = Hidden("hideButton"), boss = Hidden("boss"), phone = Hidden("phone"), bossEvent2 = Hidden("bossEvent2");
        // Fields are given as name then value; the sentences array holds the two lines that Next
        // later reads out in order, t1 then t2.
        Add<BossAction>("bossAction", "player", player, "came", cm.gameObject, "hideButton", hide, "flash", flash, "bossEvent", Hidden("bossEvent"),
            "bossEvent2", bossEvent2, "bossEvent3", Hidden("bossEvent3"), "bossEvent4", Hidden("bossEvent4"), "boss", boss, "phone", phone,
            "nextBtn", next, "Text", text, "sentences", new[] { "t1", "t2" });
        // One frame is enough for the scene to begin: eventStage becomes 4, the phone shows and
        // isEvent freezes the player before any dialogue.
        Engine.Frame();
        Assert.Equal(4, gm.eventStage);
        Assert.True(Playing("shake") && cm.shake && phone.activeSelf && ctrl.isEvent);
        Assert.Equal("!?", text.text);
        Assert.True(player.GetComponent<Animator>().GetBool("fall"));
        // After 1.5 s flash has been destroyed, so its bool conversion is false. The player has
        // been placed at 7387 with the collider offset raised to 8.
        Engine.Run(1.5f);
        Assert.False(flash);
        Assert.Equal(7387, player.transform.position.x);
        Assert.Equal(new Vector2(0, 8), player.GetComponent<BoxCollider2D>().offset);
        // Three more seconds stop both shakes and start the break sound, and only then do the two
        // sentences come out through Next.
        Engine.Run(3);
        Assert.False(cm.shake || Playing("shake"));
        Assert.True(Playing("break"));
        Assert.Equal("t1", Next());
        Assert.Equal("t2", Next());
        // 11.2 s after the lines, bossEvent2 is shown and the text turns red while the player is
        // still held.
        Engine.Run(11.2f);
        Assert.True(bossEvent2.activeSelf);
        Assert.Equal(new Color(1, 0, 0, 1), text.color);
        Assert.True(ctrl.isEvent);
        // The last 13.2 s bring the boss, the hide prompt and the bossCome sound, free the player
        // and reset the collider offset to zero.
        Engine.Run(13.2f);
        Assert.True(boss.activeSelf && hide.activeSelf && Playing("bossCome"));
        Assert.False(ctrl.isEvent);
        Assert.Equal(new Vector2(0, 0), player.GetComponent<BoxCollider2D>().offset);
    }

    /// <summary>
    /// Builds stage 4 with a boss trigger at x and the given speed. The door starts locked and
    /// door6 unlocked, so the fire case can see both flip.
    /// </summary>
    BossMonsterScript Boss(float x, float speed)
    {
        Game(4);
        BossMonsterScript boss = Trigger<BossMonsterScript>(x, 10, "speed", speed, "Text", text, "player", player, "nextTarget", new GameObject("nextTarget"),
            "hideBtn", Hidden("hideBtn"), "Firelight", Hidden("Firelight"), "door", Add<GoToDoor>("door", "isRocked", true).gameObject,
            "door6", Add<GoToDoor>("door6").gameObject, "savePointD", Hidden("savePointD"), "savePoint", Add<saveScript>("savePoint").gameObject);
        boss.gameObject.AddComponent<SpriteRenderer>();
        boss.gameObject.AddComponent<Animator>();
        boss.gameObject.tag = "boss";
        return boss;
    }

    [Fact]
    public void HidingSendsTheBossToTheNextDoorAndItLeavesThreeSecondsLater()
    {
        BossMonsterScript boss = Boss(5000, 100);
        // The boss moves at speed 100 toward a target 100 to the right. After 1.2 s it stands at x
        // 5100 with y 0, not the target's 50.
        Field(boss, "nextTarget").transform.position = new Vector3(5100, 50);
        GameObject prompt = Field(boss, "hideBtn");
        // A hiding spot at 5659 shows its prompt while the player stands in it; H hides the
        // player, plays sit and hides the prompt again.
        Trigger<hideScript>(5659, 10, "Player", player, "hide", prompt);
        MoveTo(5659);
        Assert.True(prompt.activeSelf);
        Press(KeyCode.H);
        Assert.True(ctrl.isHide && Playing("sit"));
        Assert.False(prompt.activeSelf);
        Engine.Run(1.2f);
        Assert.Equal(new Vector3(5100, 0), boss.transform.position);
        Assert.True(Playing("door"));
        // Three seconds after the door sound, the boss object and the prompt are destroyed and the
        // player leaves hiding.
        Engine.Run(3);
        Assert.False(ctrl.isHide);
        Assert.True(Playing("train"));
        Assert.False(boss || prompt);
    }

    [Fact]
    public void TouchKillsAndAMatchSetsTheBossOnFireWhileThePlayerIsWalkedAway()
    {
        // Speed 0 keeps the boss at 6600, so walking to 6600 is a touch that marks the save point
        // dead.
        BossMonsterScript boss = Boss(6600, 0);
        saveScript save = Field(boss, "savePoint").GetComponent<saveScript>();
        save.transform.position = new Vector3(6500, 0);
        MoveTo(6600);
        Assert.True(save.dead && Playing("bossEat"));
        // After 2.1 s the player has been moved back to the save point's x of 6500.
        Engine.Run(2.1f);
        Assert.Equal(6500, player.transform.position.x);

        // A match-tagged object with a collider on the boss's spot sets it on fire on the next
        // frame and unlocks the door.
        GameObject match = new GameObject("match") { tag = "match" };
        match.transform.position = new Vector3(6600, 0);
        match.AddComponent<BoxCollider2D>();
        Engine.Frame();
        Assert.True(ctrl.isEvent && Playing("fire") && Playing("bossScreen"));
        Assert.False(Field(boss, "door").GetComponent<GoToDoor>().isRocked);
        Engine.Run(2.5f);
        Assert.Equal("いまのうちだ！", text.text);
        // 0.8 s after the message, the player has been walked left from 6500 to between 6355 and
        // 6362, and both isEvent and movie are cleared.
        Engine.Run(0.8f);
        Assert.InRange(player.transform.position.x, 6355, 6362);
        Assert.False(ctrl.isEvent || ctrl.movie);
        // The fire ends with door6 locked, savePointD shown and the boss object destroyed.
        Assert.True(Field(boss, "door6").GetComponent<GoToDoor>().isRocked && Field(boss, "savePointD").activeSelf);
        Assert.False(boss);
    }

    [Fact]
    public void LastBossChasesPastMinus902KeepsTheFirstDoorLockedAndKills()
    {
        Game(4);
        saveScript save = Add<saveScript>("savePoint");
        GoToDoor firstDoor = Add<GoToDoor>("firstDoor");
        lastBossScript boss = Trigger<lastBossScript>(-1500, 10, "player", player, "firstDoor", firstDoor.gameObject, "savePoint", save.gameObject);
        boss.gameObject.AddComponent<SpriteRenderer>();
        // With the player at -1000 the boss at -1500 stays put and firstDoor stays locked.
        MoveTo(-1000);
        Engine.Run(0.5f);
        Assert.Equal(-1500, boss.transform.position.x);
        Assert.True(firstDoor.isRocked);
        // At -900 it starts chasing and moves about 63 in 0.5 s, from -1500 to -1437.
        MoveTo(-900);
        Engine.Run(0.5f);
        Assert.Equal(-1437, boss.transform.position.x, 3.0);
        // Walking onto the boss kills: next frame bossEat plays, the boss goes back to -1500 and
        // is deactivated.
        MoveTo(boss.transform.position.x);
        Engine.Frame();
        Assert.True(Playing("bossEat"));
        Assert.Equal(-1500, boss.transform.position.x);
        Assert.False(boss.gameObject.activeSelf);
    }
}
