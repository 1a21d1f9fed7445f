/*
 * Covers the closing stretch: the key panel that ends in the last cutscene, the final monologue
 * that leads to the Ending scene, and the credits and typed phone call that return to StartMenu.
 * Each case wires scene objects into the script it exercises, then advances time in cumulative
 * steps. Engine.scene records which scene was loaded. The typing loops poll one frame at a time
 * and record a line whenever the shown text gets shorter, since each new line restarts typing from
 * empty.
 */
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Finale.
public class FinaleTests : World
{
    [Fact]
    public void PanelWithTheKeyTakesTheMatchThenTheClosingCutsceneLoadsLastStage()
    {
        Game(4);
        // The player starts holding a lit match and the key, so entering the panel plays keyIn,
        // and the first line takes the match away.
        ctrl.hasMatch = ctrl.isMatch = gm.controllerKey = true;
        Animator anime = player.GetComponent<Animator>();
        CMManager cm = Add<CinemachineVirtualCamera>("vcam").gameObject.AddComponent<CMManager>();
        Image black = Add<Image>("black");
        black.gameObject.SetActive(false);
        GameObject blackDoor = Hidden("blackDoor"), lastMovie = Hidden("lastMovie");
        Animator scene = Add<Animator>("scence");
        Engine.Set(lastMovie.AddComponent<lastMovieScript>(), "player", player, "came", cm.gameObject, "black", black.gameObject, "blackDoor", blackDoor,
            "scence", scene.gameObject, "Text", text);
        panelTextScript lines = Add<panelTextScript>("panelText", "B", new[] { "b1", "b2" });
        Trigger<panelScript>(100, 10, "Text", text, "panelText", lines, "lastMovie", lastMovie, "nextBtn", next);
        MoveTo(100);
        Assert.True(Playing("keyIn"));
        Assert.Equal("b1", Next());
        Assert.False(ctrl.hasMatch || ctrl.isMatch || anime.GetBool("getMatch"));
        Assert.True(anime.GetBool("ctrl"));
        Assert.Equal("b2", Next());
        Assert.True(lastMovie.activeSelf);

        // One frame after lastMovie is shown it starts: movie mode, big shake, and the shake and
        // trainStop sounds.
        Engine.Frame();
        Assert.True(ctrl.movie && cm.bigshake && Playing("shake") && Playing("trainStop"));
        // Checkpoints add up: black shows at 3.1 s, the alpha and match at 10.2 s, the door at
        // 11.7 s, the player hidden at 14.3 s, stay and end at 15.3 s and LastStage at 16.3 s.
        Engine.Run(3.1f);
        Assert.True(black.gameObject.activeSelf);
        Assert.False(cm.bigshake);
        Engine.Run(7.1f);
        Assert.Equal(0.7921569f, black.color.a);
        Assert.True(Playing("match") && ctrl.isMatch);
        Engine.Run(1.5f);
        Assert.True(blackDoor.activeSelf && Playing("doorOpen"));
        Engine.Run(2.6f);
        Assert.False(player.activeSelf || ctrl.movie);
        Engine.Run(1);
        Assert.Equal(new[] { "stay", "end" }, new[] { anime.triggers[0], scene.triggers[0] });
        Engine.Run(1);
        Assert.Equal("LastStage", Engine.scene);
    }

    [Fact]
    public void LastMonologueThenItsTriggerWalksThePlayerOffToTheEnding()
    {
        Game(4);
        // With lastScence set, one frame starts the monologue without train sound and holds the
        // player with isEvent and isMatch.
        gm.lastScence = true;
        Animator scene = Add<Animator>("scene");
        Trigger<lastTextScript>(-200, 10, "player", player, "Text", text, "nextBtn", next, "anime", scene);
        Engine.Frame();
        Assert.False(Playing("train"));
        Assert.True(ctrl.isEvent && ctrl.isMatch);
        Assert.Equal("周囲の景色は真っ暗で何も見えない", Next());
        // The two middle lines are skipped unchecked; the fourth ends the monologue and releases
        // isEvent.
        Next();
        Next();
        Assert.Equal("ここは一体...？", Next());
        Assert.False(ctrl.isEvent);

        // Entering the trigger at -200 starts movie mode and walks the player past -300 within 1.6
        // s. It fires end and loads Ending by 4.6 s.
        MoveTo(-200);
        Assert.True(ctrl.movie);
        Engine.Run(1.6f);
        Assert.True(player.transform.position.x < -300);
        Assert.Equal(new[] { "end" }, scene.triggers);
        Engine.Run(3);
        Assert.Equal("Ending", Engine.scene);
    }

    [Fact]
    public void CreditsRollThenThePhoneCallReturnsToTheStartMenu()
    {
        Audio();
        text = Add<TextMeshProUGUI>("credits");
        AudioSource music = text.gameObject.AddComponent<AudioSource>();
        GameObject lastMove = Hidden("lastMove");
        TextMeshProUGUI call = Add<TextMeshProUGUI>("call");
        GameObject bg = new GameObject("bg");
        Engine.Set(lastMove.AddComponent<lastphone>(), "anime", Add<Animator>("phone"), "Text", call, "bg", bg, "talkingSpeed", 0.05f);
        Engine.Set(text.gameObject.AddComponent<endingScipt>(), "Text", text, "lastMove", lastMove);
        // Times add up: music and the first credit at 3.1 s, the last line at 47.1 s, volume 0.4
        // at 51.1 s and 0 at 56.1 s. lastMove appears only by 59.1 s.
        Engine.Run(3.1f);
        Assert.True(music.isPlaying);
        Assert.Equal("制作  Sample Studio", text.text);
        Engine.Run(44);
        Assert.Equal("Thank you for playing.", text.text);
        Engine.Run(4);
        Assert.Equal(0.4f, music.volume);
        Engine.Run(5);
        Assert.Equal(0, music.volume);
        Assert.False(lastMove.activeSelf);
        Engine.Run(3);
        Assert.True(lastMove.activeSelf);

        List<string> lines = new List<string>();
        string typed = "";
        // The loop is capped at 3000 frames and stops once a scene loads. Each drop in text length
        // marks a finished line, so nine drops mean nine spoken lines, the sixth checked word for
        // word.
        for (int i = 0; i < 3000 && Engine.scene == null; i++)
        {
            Engine.Frame();
            if (call.text.Length < typed.Length)
            {
                lines.Add(typed);
            }
            typed = call.text;
        }
        Assert.Equal(9, lines.Count);
        Assert.Equal("お兄ちゃん！お願いだから、返事して...！", lines[5]);
        Assert.False(bg.activeSelf);
        Assert.Equal("StartMenu", Engine.scene);
    }
}
