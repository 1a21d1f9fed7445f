/*
 * Checks doors. Locked doors print a message and hold the player until Space, open doors move the
 * player to a set x through a transition, and train doors read the key flags on gm. Each case
 * builds stage 1, places triggers at x positions and enters them with MoveTo. MoveTo(0) between
 * visits leaves the trigger, so entering again fires it anew. Locked asserts the shared locked
 * message, dismisses it and steps back out.
 */
using UnityEngine;
using Xunit;

// Doors.
public class DoorTests : World
{
    [Fact]
    public void LockedDoorsShowTheirStylesMessageAndTheFourthTakesTwoPresses()
    {
        Game(1);
        // The fourDoor style shows its own text and plays no locked sound. It needs two presses:
        // the first Space swaps in a second line, the second clears the text and releases isEvent.
        Trigger<GoToDoor>(100, 10, "style", GoToDoor.Door.fourDoor, "isRocked", true, "nextBtn", next, "Text", text);
        // A default-style locked door prints the locked message and plays locked, and a single
        // Space ends it and hides the next button.
        Trigger<GoToDoor>(300, 10, "isRocked", true, "nextBtn", next, "Text", text);
        MoveTo(100);
        Assert.Equal("真っ暗で窓からは何も見えない", text.text);
        Assert.False(Playing("locked"));
        Press(KeyCode.Space);
        Assert.Equal("もうあっちの車両には行きたくない。", text.text);
        Assert.True(ctrl.isEvent);
        Press(KeyCode.Space);
        Assert.Equal("", text.text);
        Assert.False(ctrl.isEvent);

        MoveTo(300);
        Assert.Equal("鍵がかかっている", text.text);
        Assert.True(Playing("locked"));
        Press(KeyCode.Space);
        Assert.False(ctrl.isEvent || next.activeSelf);
    }

    [Fact]
    public void AnOpenDoorPutsThePlayerAtItsXAndTheLastDoorAfterTheLastPanelBringsTheBoss()
    {
        Game(1);
        GameObject exitFrom = new GameObject("exitFrom"), goTo = Hidden("goTo"), boss = Hidden("boss");
        Animator transition = Add<Animator>("transition");
        // The last panel is already watched and disabled. With it watched, entering the lastDoor
        // shows the boss, marks the door passed and plays bossCome instead of train.
        panelScriptB lastPanel = Add<panelScriptB>("lastPanel", "watched", true, "enabled", false);
        GoToDoor door = Trigger<GoToDoor>(100, 10, "style", GoToDoor.Door.lastDoor, "playerX", 500f, "exitFrom", exitFrom, "goTo", goTo,
            "transitionAnime", transition, "BossMonster", boss, "lastPanel", lastPanel.gameObject);
        MoveTo(100);
        Assert.True(boss.activeSelf && door.isPass);
        Assert.True(Playing("bossCome"));
        Assert.False(Playing("train"));
        // After 0.25 s the player is at playerX 500, exitFrom is hidden, goTo is shown and the
        // transition got idle then star.
        Engine.Run(0.25f);
        Assert.Equal(new Vector3(500, -22.90768f), player.transform.position);
        Assert.False(exitFrom.activeSelf);
        Assert.True(goTo.activeSelf);
        Assert.True(Playing("door"));
        Assert.Equal(new[] { "idle", "star" }, transition.triggers);
    }

    [Fact]
    public void TrainDoorsStayLockedUntilTheirKeysThenTakeThePlayerOn()
    {
        Game(1);
        GameObject exitFrom = new GameObject("exitFrom"), goTo = Hidden("goTo"), bossAction = Hidden("bossAction"), savePointB = Hidden("savePointB");
        Animator transition = Add<Animator>("transition");
        Trigger<FirstTrainScript>(100, 10, "gameManager", gm.gameObject, "Player", player, "nextBtn", next, "transitionAnime", transition,
            "Text", text, "exitFrom", exitFrom, "goTo", goTo);
        GoToDoor lastDoor = Add<GoToDoor>("lastDoor");
        LastTrainScript last = Trigger<LastTrainScript>(300, 10, "gameManager", gm.gameObject, "Player", player, "lastDoor", lastDoor.gameObject,
            "nextBtn", next, "Text", text, "sentences", new[] { "open" }, "bossAction", bossAction, "savePointB", savePointB,
            "transitionAnime", transition, "exitFrom", exitFrom, "goTo", goTo);
        // The trigger's own BoxCollider2D is stored in box so its later removal can be checked.
        Engine.Set(last, "box", last.GetComponent<BoxCollider2D>());
        // Each train door is first tried without its key; setting firstKey or lastKey then lets
        // the same door open.
        Locked(100);
        gm.firstKey = true;
        MoveTo(100);
        Assert.True(Playing("door"));
        // The first train door moves the player to -1906 after 0.25 s and keeps isEvent until
        // about a second later.
        Engine.Run(0.25f);
        Assert.Equal(-1906, player.transform.position.x);
        Assert.True(ctrl.isEvent);
        Engine.Run(1);
        Assert.False(ctrl.isEvent);

        Locked(300);
        gm.lastKey = true;
        MoveTo(300);
        // With lastKey the door first reads its one sentence, shows bossAction and savePointB and
        // sets watched. Leaving and coming back then moves the player to 8799.
        Assert.Equal("open", Next());
        Assert.True(bossAction.activeSelf && savePointB.activeSelf && last.watched);
        MoveTo(0);
        MoveTo(300);
        Engine.Run(0.25f);
        Assert.Equal(8799, player.transform.position.x);
        // Once lastDoor.isPass is set, the next frame removes the last train trigger's collider.
        lastDoor.isPass = true;
        Engine.Frame();
        Assert.False(last.GetComponent<BoxCollider2D>());
    }

    /// <summary>
    /// The train doors' locked message ends in a period, unlike the plain locked door's.
    /// </summary>
    void Locked(float x)
    {
        MoveTo(x);
        Assert.Equal("鍵がかかっている。", text.text);
        Press(KeyCode.Space);
        Assert.False(ctrl.isEvent);
        MoveTo(0);
    }
}
