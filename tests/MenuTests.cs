/*
 * Exercises the title menu, the opening story and the sound manager. Menu wires buttonScript to
 * two buttons, the hidden button group, the selectB switch and the transition animator, and keeps
 * them in fields for the asserts. The opening story is measured by polling frame by frame. Each
 * poll records every finished typed line, every change of the train volume and whether the eyes
 * object was ever shown.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Title menu, opening story, sounds.
public class MenuTests : World
{
    /// <summary>
    /// Filled by Menu at the start of each menu case; xUnit builds a new instance per case, so
    /// nothing carries over.
    /// </summary>
    buttonScript menu;
    GameObject buttons, selectB;
    Button buttonA, buttonB;
    Animator transition;

    void Menu()
    {
        Audio();
        buttons = Hidden("buttons");
        selectB = Hidden("selectB");
        buttonA = Add<Button>("Start");
        buttonB = Add<Button>("Quit");
        transition = Add<Animator>("transition");
        menu = Add<buttonScript>("menu", "buttonA", buttonA, "buttonB", buttonB, "buttons", buttons, "select", new GameObject("select"),
            "selectB", selectB, "sceneAnime", transition);
    }

    [Fact]
    public void TitleMenuShowsItsButtonsAndStartsTheStory()
    {
        Menu();
        // The buttons appear between 1.9 and 2.1 s with Start selected. Showing selectB moves the
        // selection to Quit on the next frame.
        Engine.Run(1.9f);
        Assert.True(Playing("BGM"));
        Assert.False(buttons.activeSelf);
        Engine.Run(0.2f);
        Assert.True(buttons.activeSelf);
        Assert.Same(buttonA.gameObject, Engine.selected);
        selectB.SetActive(true);
        Engine.Frame();
        Assert.Same(buttonB.gameObject, Engine.selected);

        // StartGame fires end at once but loads FirstMovie only after about 3 s: no scene at 2.9
        // s, loaded by 3.1 s.
        menu.StartGame();
        Assert.Equal(new[] { "end" }, transition.triggers);
        Engine.Run(2.9f);
        Assert.Null(Engine.scene);
        Engine.Run(0.2f);
        Assert.Equal("FirstMovie", Engine.scene);
    }

    [Fact]
    public void QuitWaitsForTheTransition()
    {
        Menu();
        // Quitting also fires end and quits only between 1.4 and 1.6 s.
        menu.QuitGame();
        Engine.Run(1.4f);
        Assert.False(Engine.quit);
        Engine.Run(0.2f);
        Assert.True(Engine.quit);
        Assert.Equal(new[] { "end" }, transition.triggers);
    }

    [Fact]
    public void OpeningStoryTypesFourteenLinesThenLoadsGameMain()
    {
        Audio();
        Animator anime = Add<Animator>("player");
        GameObject eyes = Hidden("eyes");
        Animator eyesAnime = eyes.AddComponent<Animator>();
        text = Add<TextMeshProUGUI>("Text");
        Add<firstScenceCtrl>("movie", "Text", text, "anime", anime, "eyes", eyes, "scenceAnime", Add<Animator>("scene"), "talkingSpeed", 0.05f);
        // For the first 3.45 s the train sound plays and nothing has been typed.
        Engine.Run(3.45f);
        Assert.True(Playing("train"));
        Assert.Equal("", text.text);

        List<string> lines = new List<string>();
        // Seeded with 1 so the list starts from the initial volume; the expected steps after it
        // are 0.3, 0.2 and 0.1.
        List<float> volumes = new List<float> { 1 };
        AudioSource train = System.Array.Find(audio.sounds, s => s.name == "train").source;
        string typed = "";
        bool eyesOpened = false;
        // Up to 5000 frames, ending early once the story loads a scene.
        for (int i = 0; i < 5000 && Engine.scene == null; i++)
        {
            Engine.Frame();
            if (text.text.Length < typed.Length)
            {
                lines.Add(typed);
            }
            typed = text.text;
            // Only changes are stored, so a volume set to the same value on many frames counts
            // once.
            if (train.volume != volumes[volumes.Count - 1])
            {
                volumes.Add(train.volume);
            }
            // OR-ed each frame because the eyes can be shown and hidden again before the loop
            // ends.
            eyesOpened |= eyes.activeSelf;
        }
        Assert.Equal("GameMain", Engine.scene);
        Assert.Equal(14, lines.Count);
        Assert.Equal("あぁ...疲れた。", lines[0]);
        Assert.Equal("...？", lines[13]);
        Assert.Equal(new[] { 1, 0.3f, 0.2f, 0.1f }, volumes);
        Assert.Equal(new[] { "tired", "sleepy", "sleep" }, anime.triggers);
        Assert.True(eyesOpened);
        Assert.Equal(new[] { "close" }, eyesAnime.triggers);
        Assert.True(Playing("next"));
    }

    [Fact]
    public void EachSoundGetsItsOwnSourceThatPlayStopAndFadeOutReach()
    {
        AudioClip clip = new AudioClip { name = "a" };
        // Sound a loops at volume 0.5 and pitch 1.2 with a clip; b has no clip. After one frame
        // each sound has its own AudioSource carrying those settings.
        sound a = new sound { name = "a", clip = clip, loop = true, volume = 0.5f, pitch = 1.2f };
        sound b = new sound { name = "b", volume = 1, pitch = 1 };
        audio = Add<AudioManager>("AudioManager", "sounds", new[] { a, b });
        Engine.Frame();
        Assert.Same(clip, a.source.clip);
        Assert.True(a.source.loop);
        Assert.Equal(0.5f, a.source.volume);
        Assert.Equal(1.2f, a.source.pitch);
        Assert.NotSame(a.source, b.source);

        audio.Play("a");
        Assert.True(a.source.isPlaying);
        Assert.False(b.source.isPlaying);
        // FadeOut with 0.2 sets the volume to exactly 0.2 at once, before any frame passes.
        audio.FadeOut("a", 0.2f);
        Assert.Equal(0.2f, a.source.volume);
        audio.Stop("a");
        Assert.False(a.source.isPlaying);
    }
}
