/*
 * Stage-0 story scenes are checked here: waking up, the opening conductor talk with its image
 * change and scene transition, a slow fourth line racing that change, and the EventBox that swaps
 * objects as gm.eventStage goes from 0 to 2. Each test picks the stage with Game and wires
 * components through named fields. It then moves time forward with Next, Frame and Run, and checks
 * visibility, audio and the event hold.
 */
using UnityEngine;
using Xunit;

// Waking up and the opening talk, story stages.
public class StoryTests : World
{
    [Fact]
    public void WakingUpShowsThePlayerAtTheSecondLineAndReleasesItAtTheEnd()
    {
        Game(0);
        firstPlayer wake = Add<firstPlayer>("seat", "player", player, "Text", text, "nextBtn", next);
        SpriteRenderer seat = wake.gameObject.AddComponent<SpriteRenderer>();
        Engine.Frame();
        // Before any line is shown, the player sprite is fully transparent and input is held by
        // the event.
        Assert.Equal(0, player.GetComponent<SpriteRenderer>().color.a);
        Assert.True(ctrl.isEvent);

        Assert.Equal("ここはどこ...？", Next());
        Engine.Frame();
        // After the first line, the test expects the player's alpha at 255 and the seat's at 0, so
        // the player is shown and the seat hidden.
        Assert.Equal(255, player.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0, seat.color.a);
        // Three more lines pass with the player still held. The fifth line is the last, and one
        // frame after it the hold ends and the scene object is destroyed.
        for (int i = 0; i < 3; i++)
        {
            Next();
        }
        Assert.True(ctrl.isEvent);
        Assert.Equal("とりあえず、車掌に聞いてみるか。", Next());
        Engine.Frame();
        Assert.False(ctrl.isEvent);
        Assert.False(wake);
    }

    [Fact]
    public void OpeningTalkTurnsTheImageAtLineFourAndEndsWithTheTransition()
    {
        Game(0);
        FirstEvent firstEvent = Trigger<FirstEvent>(200, 10);
        firstEvent.gameObject.SetActive(false);
        GameObject startImage = new GameObject("startImage"), changeImage = new GameObject("changeImage"), flashExplan = Hidden("flashExplan");
        Animator image = startImage.AddComponent<Animator>(), transition = Add<Animator>("transition");
        flashExplan.AddComponent<explanScript>();
        Add<EventSceneController>("talk", "Text", text, "sentences", new[] { "1", "2", "3", "4", "5" }, "firstEvent", firstEvent.gameObject,
            "startImage", startImage, "changeImage", changeImage, "nextBtn", next, "Player", player, "flashExplan", flashExplan, "transitionAnime", transition);
        Engine.Frame();
        Assert.True(Playing("conductor"));
        MoveTo(200);
        Assert.True(ctrl.isEvent);

        Next();
        Next();
        Assert.Equal("3", Next());
        // On the frame after line three is done, the start image gets its change flag, the text
        // turns red and the conductor sound stops.
        Engine.Frame();
        Assert.True(image.GetBool("change"));
        Assert.Equal(new Color(1, 0, 0, 1), text.color);
        Assert.False(Playing("conductor"));
        // Counting from that frame, turnBack plays by 0.7 s while the stage is still 0. By 2.0 s
        // both images are destroyed and the stage is 1.
        Engine.Run(0.7f);
        Assert.True(Playing("turnBack"));
        Assert.Equal(0, gm.eventStage);
        Engine.Run(1.3f);
        Assert.False(startImage);
        Assert.False(changeImage);
        Assert.Equal(1, gm.eventStage);
        Assert.Equal("5", Next());
        Assert.True(Playing("train"));
        Assert.True(flashExplan.activeSelf);
        // At 0.3 s after line five, the transition has received idle then star and the first event
        // is gone. The hold ends by 1.3 s and the explanation object is destroyed by 6.6 s.
        Engine.Run(0.3f);
        Assert.Equal(new[] { "idle", "star" }, transition.triggers);
        Assert.False(firstEvent);
        Engine.Run(1);
        Assert.False(ctrl.isEvent);
        Engine.Run(5.3f);
        Assert.False(flashExplan);
    }

    [Fact]
    public void ALineFourSlowerThanTheImageTurnIsTypedWholeBeforeLineFive()
    {
        Game(0);
        GameObject startImage = new GameObject("startImage");
        startImage.AddComponent<Animator>();
        // The nine-character fourth line at talkingSpeed 0.5 types for longer than the roughly
        // two-second image turn seen in the opening test. After Run(5) the text must already show
        // line five.
        Add<EventSceneController>("talk", "Text", text, "sentences", new[] { "1", "2", "3", "slow line", "5" }, "talkingSpeed", 0.5f,
            "firstEvent", new GameObject("firstEvent"), "startImage", startImage, "changeImage", new GameObject("changeImage"), "nextBtn", next, "Player", player);
        Next();
        Next();
        Next();
        Engine.Run(5);
        Assert.Equal("5", text.text);
    }

    [Fact]
    public void StagesOneAndTwoShowTheirObjectsAndLockDoorsThreeAndFour()
    {
        Game(0);
        string[] names = { "bloodContductor", "fistItem", "blood", "deadBox", "memo", "memo2", "deadMan", "capBox", "savePoint0", "savePointA" };
        GameObject[] shown = System.Array.ConvertAll(names, Hidden);
        GameObject smellEvent = new GameObject("smellEvent");
        GoToDoor door3 = Add<GoToDoor>("door3"), door4 = Add<GoToDoor>("door4");
        EventBoxScript box = Add<EventBoxScript>("EventBox", "smellEvent", smellEvent, "gameManager", gm.gameObject, "door3", door3.gameObject, "door4", door4.gameObject);
        for (int i = 0; i < names.Length; i++)
        {
            Engine.Set(box, names[i], shown[i]);
        }
        // At stage 0 only the smell event exists. Stage 1 removes it, shows the first two objects
        // and leaves blood hidden. Stage 2 destroys the first object, shows all the rest and locks
        // doors three and four.
        Engine.Frame();
        Assert.True(smellEvent);

        gm.eventStage = 1;
        Engine.Frame();
        Assert.False(smellEvent);
        Assert.True(shown[0].activeSelf && shown[1].activeSelf);
        Assert.False(shown[2].activeSelf);

        gm.eventStage = 2;
        Engine.Frame();
        Assert.False(shown[0]);
        Assert.All(shown[1..], o => Assert.True(o.activeSelf));
        Assert.True(door3.isRocked && door4.isRocked);
    }
}
