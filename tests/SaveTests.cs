/*
 * Two level-1 scenarios walk the player by x position into trigger objects and check the game
 * state frame by frame. One covers dying at a monster, respawning at the save point and the
 * earlier talk starting over. The other covers picking up both keys and using them at the last
 * door and the control panel.
 */
using UnityEngine;
using Xunit;

// Death and save points, keys.
public class SaveTests : World
{
    [Fact]
    public void AKillBringsThePlayerBackToTheSavePointAndTheConductorTalkRewinds()
    {
        Game(1);
        saveScript save = Add<saveScript>("savePoint");
        save.gameObject.tag = "savePoint";
        save.transform.position = new Vector3(-500, 0);
        GoToDoor door3 = Add<GoToDoor>("door3");
        GameObject conductorMonster = Hidden("conductorMonster");
        // The talk sits at x 300 and the monster at 600, so the player finishes the talk before
        // reaching the monster.
        conductorMScript talk = Trigger<conductorMScript>(300, 10, "Text", text, "sentences", new[] { "a", "b" }, "door3", door3.gameObject,
            "conductorMonster", conductorMonster, "nextBtn", next, "savePoint", save.gameObject, "flashLigh", flashLight);
        Engine.Set(talk, "box2D", talk.GetComponent<BoxCollider2D>());
        MonsterBScript monster = Trigger<MonsterBScript>(600, 10);
        monster.gameObject.AddComponent<SpriteRenderer>();

        MoveTo(300);
        Assert.Equal("a", Next());
        Assert.Equal("b", Next());
        Assert.False(door3.isRocked);
        Assert.True(conductorMonster.activeSelf);

        MoveTo(600);
        Assert.True(save.dead);
        Assert.True(Playing("monsterEatC"));
        Engine.Frame();
        // A destroyed Unity object compares false, so this checks that the monster is gone one
        // frame after the kill.
        Assert.False(monster);
        Assert.True(ctrl.isEvent);
        Assert.True(door3.isRocked);
        Assert.True(talk.GetComponent<BoxCollider2D>().enabled);
        // Two seconds after the kill, the dead flag and the event hold are cleared and the player
        // stands at the save point's x of -500.
        Engine.Run(2);
        Assert.False(save.dead);
        Assert.False(ctrl.isEvent);
        Assert.Equal(-500, player.transform.position.x);
        Engine.horizontal = 1;
        Engine.Run(0.5f);
        // Starting from -500, half a second of full right input ends at -440. That 60-unit move
        // means the expected walking speed is 120 units per second.
        Assert.Equal(-440, player.transform.position.x, 0.01);

        Engine.horizontal = 0;
        MoveTo(300);
        Engine.Frame();
        // Walking back to x 300 shows the first line again, so the finished talk was reset by the
        // death.
        Assert.Equal("a", text.text);
    }

    [Fact]
    public void KeysOpenTheLastDoorAndTheControlPanel()
    {
        Game(1);
        keyScript lastKey = Trigger<keyScript>(100, 10);
        keyScript controllerKey = Trigger<keyScript>(200, 10, "style", keyScript.Key.controllerKey);
        GoToDoor lastDoor = Add<GoToDoor>("lastDoor");
        Trigger<LastTrainScript>(300, 10, "gameManager", gm.gameObject, "Player", player, "lastDoor", lastDoor.gameObject, "nextBtn", next,
            "Text", text, "sentences", new[] { "open" }, "bossAction", Hidden("bossAction"), "savePointB", Hidden("savePointB"));
        panelTextScript lines = Add<panelTextScript>("panelText", "B", new[] { "key in" });
        Trigger<panelScript>(500, 10, "Text", text, "panelText", lines, "lastMovie", Hidden("lastMovie"), "nextBtn", next);

        MoveTo(100);
        Engine.Frame();
        Assert.True(gm.lastKey);
        Assert.False(lastKey);
        MoveTo(300);
        Assert.Equal("open", Next());
        // With the last key held, the last-door talk ends without the locked sound.
        Assert.False(Playing("locked"));

        MoveTo(200);
        Engine.Frame();
        Assert.True(gm.controllerKey);
        Assert.False(controllerKey);
        MoveTo(500);
        Assert.True(Playing("keyIn"));
        Assert.Equal("key in", Next());
    }
}
