using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part for the title menu and the opening story: it builds the objects that the StartMenu
// and FirstMovie scenes hold, clicks Start once the buttons show, and runs frames until GameMain is asked for.
public static class Program
{
    static GameObject buttons;
    static buttonScript menu;
    static TextMeshProUGUI story;

    public static void Main()
    {
        Engine.Scene("StartMenu", () =>
        {
            Audio("BGM");
            buttons = new GameObject("buttons");
            buttons.SetActive(false);
            GameObject selectB = new GameObject("selectB");
            selectB.SetActive(false);
            menu = new GameObject("menu").AddComponent<buttonScript>();
            Engine.Set(menu, "buttonA", new GameObject("Start").AddComponent<Button>(), "buttonB", new GameObject("Quit").AddComponent<Button>(),
                "buttons", buttons, "select", new GameObject("select"), "selectB", selectB, "sceneAnime", new GameObject("transition").AddComponent<Animator>());
        });
        Engine.Scene("FirstMovie", () =>
        {
            Audio("train", "next");
            GameObject eyes = new GameObject("eyes");
            eyes.AddComponent<Animator>();
            eyes.SetActive(false);
            story = new GameObject("Text").AddComponent<TextMeshProUGUI>();
            firstScenceCtrl movie = new GameObject("movie").AddComponent<firstScenceCtrl>();
            movie.talkingSpeed = 0.05f;
            Engine.Set(movie, "Text", story, "anime", new GameObject("player").AddComponent<Animator>(), "eyes", eyes,
                "scenceAnime", new GameObject("transition").AddComponent<Animator>());
        });

        SceneManager.LoadScene("StartMenu");
        string scene = null, typed = "";
        bool clicked = false;
        while (Engine.scene != "GameMain")
        {
            Engine.Frame();
            // A line is whole once the next one clears it.
            string text = story?.text ?? "";
            if (text.Length < typed.Length)
            {
                Console.WriteLine(typed);
            }
            typed = text;
            if (Engine.scene != scene)
            {
                scene = Engine.scene;
                Console.WriteLine($"-- scene {scene}");
            }
            if (scene == "StartMenu" && buttons.activeSelf && !clicked)
            {
                Console.WriteLine($"buttons shown, {Engine.selected.name} selected: Start clicked");
                menu.StartGame();
                clicked = true;
            }
        }
    }

    static void Audio(params string[] names)
    {
        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.sounds = Array.ConvertAll(names, n => new sound { name = n, clip = new AudioClip { name = n }, loop = n != "next", volume = 1, pitch = 1 });
    }
}
