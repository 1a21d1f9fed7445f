/*
 * These tests cover talks that start when the player enters a trigger: plain typed talks, the
 * conductor and blood talks, the memo with its flashlight-and-space rule, the phone that waits for
 * the radio panel, the broken cellphone, and both control panels. Each follows one pattern: place
 * a trigger with named fields, MoveTo its x, then step lines with Next or Press. Each then checks
 * text, the event hold, audio and which objects are shown or destroyed.
 */
using Cinemachine;
using UnityEngine;
using Xunit;

// Talks on triggers.
public class TalkTests : World
{
    [Fact]
    public void ATalkTypesItsLinesTakesSpaceOnlyOnWholeLinesAndHoldsThePlayerToTheEnd()
    {
        Game(1);
        Trigger<eventTextController>(100, 10, "nextBtn", next, "Text", text, "sentences", new[] { "ab", "cd" }, "talkingSpeed", 0.1f);
        MoveTo(100);
        Assert.True(ctrl.isEvent);
        // At talkingSpeed 0.1, only the first character is typed on entry. Space pressed mid-line
        // does not advance the talk: 0.2 s later the text is the whole first line, not the second.
        Assert.Equal("a", text.text);
        Press(KeyCode.Space);
        Engine.Run(0.2f);
        Assert.Equal("ab", text.text);
        Assert.Equal("ab", Next());
        Assert.True(ctrl.isEvent);
        Assert.Equal("cd", Next());
        // After the last line the text is cleared and the hold is released.
        Assert.Equal("", text.text);
        Assert.False(ctrl.isEvent);
    }

    [Fact]
    public void ConductorTalkShowsItsImageAndGoes()
    {
        Game(1);
        GameObject image = Hidden("eventImage");
        conductorEvent talk = Trigger<conductorEvent>(100, 10, "Text", text, "sentences", new[] { "x" }, "eventImage", image, "nextBtn", next);
        MoveTo(100);
        Assert.True(ctrl.isEvent);
        Assert.Equal("x", Next());
        Assert.True(image.activeSelf);
        Assert.False(talk);
    }

    [Fact]
    public void BloodTalkLightsTheFlashlightShakesAtLineTwoAndGivesTheFirstKey()
    {
        Game(1);
        CMManager cm = Add<CinemachineVirtualCamera>("vcam").gameObject.AddComponent<CMManager>();
        Trigger<bloodEvent>(100, 10, "Text", text, "sentences", new[] { "1", "2", "3" }, "nextBtn", next, "cam", cm.gameObject, "flashLigh", flashLight);
        MoveTo(100);
        // The flashlight and the first key are both set on entry, before any line is stepped.
        Assert.True(flashLight.flashOn);
        Assert.True(gm.firstKey);
        Next();
        Assert.True(Playing("shock"));
        Assert.True(cm.shake);
        // The shake that starts with line two is over within 0.55 s.
        Engine.Run(0.55f);
        Assert.False(cm.shake);
        Next();
        Assert.True(ctrl.isEvent);
        Assert.Equal("3", Next());
        Assert.False(ctrl.isEvent);
    }

    [Fact]
    public void MemoReadsOnFirstTouchThenOnlyUnderTheFlashlightWithSpace()
    {
        Game(1);
        GameObject monster = Hidden("monster"), item = Hidden("item"), space = Hidden("space");
        Trigger<memoScript>(100, 10, "Text", text, "sentences", new[] { "memo" }, "Player", player, "GameManager", gm.gameObject,
            "monster", monster, "space", space, "item", item, "nextBtn", next, "flashLigh", flashLight);
        MoveTo(100);
        Assert.True(Playing("memo"));
        Assert.True(flashLight.flashOn);
        Assert.Equal("memo", Next());
        Assert.False(ctrl.isEvent);
        Assert.True(monster.activeSelf && item.activeSelf);

        // Stopping the memo sound and switching the flashlight off make the next checks show a
        // fresh read, not the first one.
        audio.Stop("memo");
        flashLight.flashOn = false;
        // The flash object is placed on the memo at x 100, and the 0.05 s runs let its contact
        // register. Space does nothing while the flashlight is off. Once it is on, the space
        // prompt shows and Space reads the memo again.
        flash.transform.position = new Vector3(100, 0);
        Engine.Run(0.05f);
        Press(KeyCode.Space);
        Assert.False(Playing("memo"));
        flashLight.flashOn = true;
        Engine.Run(0.05f);
        Assert.True(space.activeSelf);
        Press(KeyCode.Space);
        Assert.True(Playing("memo"));
        Assert.True(ctrl.isEvent);
        Assert.Equal("memo", Next());
    }

    [Fact]
    public void AnUnreadMemoDoesNotOpenFromStageFour()
    {
        // From stage 4, an unread memo neither holds the player nor plays its sound on entry.
        Game(4);
        Trigger<memoScript>(100, 10, "Text", text, "sentences", new[] { "memo" }, "Player", player, "GameManager", gm.gameObject,
            "space", Hidden("space"), "nextBtn", next, "flashLigh", flashLight);
        MoveTo(100);
        Assert.False(ctrl.isEvent);
        Assert.False(Playing("memo"));
    }

    [Fact]
    public void PhoneAnswersOnlyAfterTheRadioPanelAndEndsAtStageTwo()
    {
        Game(1);
        panelScript panel = Add<panelScript>("panel", "Text", text, "panelText", Add<panelTextScript>("panelText"), "nextBtn", next);
        Animator phoneLight = Add<Animator>("phoneLight");
        phoneLight.enabled = false;
        phoneScript phone = Trigger<phoneScript>(100, 10, "Text", text, "sentences", new[] { "hello" }, "panel", panel.gameObject, "nextBtn", next,
            "phoneLight", phoneLight);
        MoveTo(100);
        Assert.False(ctrl.isEvent);
        // Leaving to x 0 and coming back makes a fresh entry, now with the panel watched. The
        // phone light turns on, the call runs, the stage becomes 2 and the phone is destroyed.
        MoveTo(0);
        panel.watched = true;
        MoveTo(100);
        Assert.True(phoneLight.enabled);
        Assert.Equal("hello", Next());
        Assert.Equal(2, gm.eventStage);
        Assert.False(ctrl.isEvent);
        Assert.False(phone);
    }

    [Fact]
    public void ThePhoneIsBrokenOnlyAfterTheBossHitIt()
    {
        Game(1);
        GameObject phoneLight = new GameObject("phoneLight");
        Trigger<cellphoneScript>(100, 10, "flash", phoneLight, "Player", player, "nextBtn", next, "Text", text);
        MoveTo(100);
        Assert.Equal("", text.text);
        MoveTo(0);
        // A boss-tagged object entering the same trigger plays the phone sound and destroys the
        // light. Only after that does the player's touch show the broken-phone line with the next
        // button, and one Space clears it.
        Trigger<SpriteRenderer>(100, 10).gameObject.tag = "boss";
        Engine.Frame();
        Assert.True(Playing("phone"));
        Assert.False(phoneLight);
        MoveTo(100);
        Assert.Equal("携帯が壊れている。", text.text);
        Assert.True(ctrl.isEvent && next.activeSelf);
        Press(KeyCode.Space);
        Assert.Equal("", text.text);
        Assert.False(ctrl.isEvent);
    }

    [Fact]
    public void RadioPanelPlaysLinesAWithTheRadioFromLineThreeToFive()
    {
        Game(1);
        panelTextScript lines = Add<panelTextScript>("panelText");
        panelScript panel = Trigger<panelScript>(100, 10, "Text", text, "panelText", lines, "lastMovie", Hidden("lastMovie"), "nextBtn", next);
        MoveTo(100);
        // The panel uses its default seven lines. The radio is playing after the second and third
        // steps and has stopped after the fourth. watched turns true only when the seventh line is
        // stepped.
        Assert.Equal("難しそうな操作。", Next());
        Assert.False(Playing("radio"));
        Next();
        Assert.True(Playing("radio"));
        Next();
        Assert.True(Playing("radio"));
        Next();
        Assert.False(Playing("radio"));
        Next();
        Next();
        Assert.False(panel.watched);
        Assert.Equal("他の操作には鍵が必要だそうだ。", Next());
        Assert.True(panel.watched);
        Assert.False(ctrl.isEvent);
    }

    [Fact]
    public void TrainPanelTurnsTheLightOnAfterLineThreeThenGivesTheMatch()
    {
        Game(1);
        panelTextScript lines = Add<panelTextScript>("panelText", "C", new[] { "c1", "c2", "c3" });
        GameObject match = Hidden("match"), trainLight = Hidden("trainLight"), savePointC = Hidden("savePointC"), explan = Hidden("matchExplan");
        panelScriptB panel = Trigger<panelScriptB>(100, 10, "Text", text, "panelText", lines, "match", match, "trainLight", trainLight,
            "savePointC", savePointC, "nextBtn", next, "matchExplan", explan);
        MoveTo(100);
        Next();
        Next();
        Assert.False(trainLight.activeSelf);
        // Finishing the third and last line turns the train light on, shows the match, save point
        // and explanation, and gives the player the match.
        Assert.Equal("c3", Next());
        Assert.True(Playing("turnOn"));
        Assert.True(trainLight.activeSelf && match.activeSelf && savePointC.activeSelf && explan.activeSelf);
        Assert.True(ctrl.hasMatch && panel.watched);
        Assert.False(ctrl.isEvent);
    }
}
