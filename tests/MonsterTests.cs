/*
 * Checks the monsters: the light-driven flash monster, the conductor that chases then burns, the
 * spawners and their rearming box, the chaser that flees light, and the follower and proximity
 * sound. Monster places a trigger and adds a sprite and animator. MonsterOf builds stage 1 with a
 * save point and the hidden objects MonsterScript is given. The save field keeps that save point
 * so its dead flag can be read as the death signal or set to cause one.
 */
using UnityEngine;
using Xunit;

// Monsters.
public class MonsterTests : World
{
    saveScript save;

    T Monster<T>(float x, params object[] fields) where T : Component, new()
    {
        T monster = Trigger<T>(x, 10, fields);
        monster.gameObject.AddComponent<SpriteRenderer>();
        monster.gameObject.AddComponent<Animator>();
        return monster;
    }

    MonsterScript MonsterOf(MonsterScript.Monster kind, float x)
    {
        Game(1);
        save = Add<saveScript>("savePoint");
        return Monster<MonsterScript>(x, "player", player, "savePoint", save.gameObject, "savePoint0", Hidden("savePoint0").AddComponent<saveScript>().gameObject, "monsterN", kind,
            "speed", 200f, "fireLight", Hidden("fireLight"), "controllerKey", Hidden("controllerKey"));
    }

    [Fact]
    public void FlashMonsterComesOnlyWhileLitAndKillsWhenTouchedLit()
    {
        // Unlit for 0.5 s the monster stays at 100. Once the flash is placed on it and switched on
        // it moves left within 0.1 s, and touching it while lit kills and plays monsterEatB.
        MonsterScript monster = MonsterOf(MonsterScript.Monster.isFlash, 100);
        Engine.Run(0.5f);
        Assert.Equal(100, monster.transform.position.x);
        flash.transform.position = new Vector3(100, 0);
        flashLight.flashOn = true;
        Engine.Run(0.1f);
        Assert.True(monster.transform.position.x < 100);
        Assert.False(save.dead);
        MoveTo(monster.transform.position.x);
        Engine.Frame();
        Assert.True(save.dead);
        Assert.True(Playing("monsterEatB"));
    }

    [Fact]
    public void ConductorChasesBelow3437WandersPastItAndBurnsToDropTheKey()
    {
        MonsterScript conductor = MonsterOf(MonsterScript.Monster.isConductor, 3000);
        GameObject key = Field(conductor, "controllerKey");
        // With the player at 3300, below 3437, the conductor moves from 3000 to about 3050 in 0.5
        // s.
        MoveTo(3300);
        Engine.Run(0.5f);
        Assert.Equal(3050, conductor.transform.position.x, 2.0);
        // Past 3437 it stops chasing and wanders, ending anywhere from 2144 to 2724 after 3 s.
        MoveTo(3500);
        Engine.Run(3);
        Assert.InRange(conductor.transform.position.x, 2144, 2724);

        // A match-tagged collider on the conductor kills it next frame; the key shows 2.1 s later
        // and the animator's dead bool is set.
        GameObject match = new GameObject("match") { tag = "match" };
        match.transform.position = conductor.transform.position;
        match.AddComponent<BoxCollider2D>();
        Engine.Frame();
        Assert.True(conductor.dead);
        Assert.True(Playing("monsterDead"));
        Engine.Run(2.1f);
        Assert.True(key.activeSelf);
        Assert.True(conductor.GetComponent<Animator>().GetBool("dead"));
    }

    [Fact]
    public void SpawnersPutAMonsterAtTheirXAndSwitchOffAndTheBoxRearmsThemAfterADeath()
    {
        Game(1);
        save = Add<saveScript>("savePoint");
        save.gameObject.tag = "savePoint";
        GameObject prefab = Hidden("monsterC");
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<MonsterBScript>();
        // Styles A and B each switch themselves off once entered. A frame later a MonsterBScript
        // copy of the prefab is found at (5040, -22) and monsterC plays.
        monsterMaker makerA = Trigger<monsterMaker>(1000, 10, "monster", prefab, "stlye", monsterMaker.Style.A);
        monsterMaker makerB = Trigger<monsterMaker>(2000, 10, "monster", prefab, "stlye", monsterMaker.Style.B);
        Add<monsterMaker>("Box", "stlye", monsterMaker.Style.Box, "makerA", makerA.gameObject, "makerB", makerB.gameObject, "savePoint", save.gameObject);
        MoveTo(1000);
        MoveTo(2000);
        Assert.False(makerA.gameObject.activeSelf || makerB.gameObject.activeSelf);
        Engine.Frame();
        Assert.Equal(new Vector3(5040, -22), Object.FindObjectOfType<MonsterBScript>().transform.position);
        Assert.True(Playing("monsterC"));

        // Marking the save point dead makes the Box reactivate both spawners on the next frame.
        MoveTo(0);
        save.dead = true;
        Engine.Frame();
        Assert.True(makerA.gameObject.activeSelf && makerB.gameObject.activeSelf);
    }

    [Fact]
    public void ChaserReaches550AndFleesAfterHalfASecondOfLight()
    {
        Game(1);
        save = Add<saveScript>("savePoint");
        save.gameObject.tag = "savePoint";
        MonsterBScript monster = Monster<MonsterBScript>(600, "speed", 100f);
        // With the player at 40 the chaser stays at 600. At 60 it moves 50 in 0.5 s at speed 100,
        // ending at 550.
        MoveTo(40);
        Engine.Run(0.5f);
        Assert.Equal(600, monster.transform.position.x);
        MoveTo(60);
        Engine.Run(0.5f);
        Assert.Equal(550, monster.transform.position.x, 2.0);

        // Once lit it holds still for about 0.3 s with monsterC2 playing, then moves right, and is
        // destroyed by about 0.9 s.
        flash.transform.position = monster.transform.position;
        flashLight.flashOn = true;
        Engine.Frame();
        float lit = monster.transform.position.x;
        Engine.Run(0.3f);
        Assert.True(Playing("monsterC2"));
        Assert.Equal(lit, monster.transform.position.x);
        Engine.Run(0.3f);
        Assert.True(monster.transform.position.x > lit);
        Engine.Run(0.3f);
        Assert.False(monster);
    }

    [Fact]
    public void FollowerChasesUntil3205AndTheMonsterSoundPlaysNearALivingMonster()
    {
        MonsterScript conductor = MonsterOf(MonsterScript.Monster.isConductor, 3000);
        GameObject fist = new GameObject("fist");
        // The follower moves fist toward the player. The monster sound plays only while the player
        // is at the sound trigger at 0 and the conductor is alive.
        FistFollow follow = Add<FistFollow>("follow", "player", player, "monster", fist, "monsterN", FistFollow.Monster.isConductor, "speed", 100f);
        Trigger<monsterSound>(0, 10, "monster", conductor);
        MoveTo(100);
        Assert.True(fist.transform.position.x > 0);
        MoveTo(0);
        Assert.True(Playing("monster"));
        MoveTo(100);
        Assert.False(Playing("monster"));
        MoveTo(0);
        conductor.dead = true;
        Engine.Frame();
        Assert.False(Playing("monster"));
        // Reaching 3205 destroys the follower.
        MoveTo(3205);
        Assert.False(follow);
    }
}
