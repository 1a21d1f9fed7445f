using System;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds and wires what a scene holds, as the engine's scenes would, for the tests: one engine world at a time.
public abstract class World
{
    /// <summary>
    /// Playing looks sounds up by these names. A name missing here makes Array.Find return null,
    /// which throws.
    /// </summary>
    static readonly string[] soundNames = { "BGM", "train", "next", "conductor", "turnBack", "falldown", "roop", "roop2", "monster",
        "monsterC", "monsterC2", "monsterEatA", "monsterEatB", "monsterEatC", "monsterDead", "locked", "door", "open", "phone", "shock",
        "radio", "keyIn", "memo", "turnOn", "match", "throw", "sit", "bossCome", "bossEat", "bossScreen", "fire", "shake", "break",
        "heart", "bossOut", "trainStop", "smork", "doorOpen" };

    protected AudioManager audio;
    protected GameManager gm;
    protected GameObject player, flash, matchLight, next;
    protected CharacterController2D ctrl;
    protected FlashLightController flashLight;
    protected TextMeshProUGUI text;

    protected World()
    {
        // xUnit makes a new instance for each test, so every test starts from an empty engine
        // world. The assembly attribute keeps tests from sharing it at once.
        Engine.Reset();
    }

    protected AudioManager Audio()
    {
        audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.sounds = Array.ConvertAll(soundNames, n => new sound { name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1 });
        return audio;
    }

    protected bool Playing(string name)
    {
        return Array.Find(audio.sounds, s => s.name == name).source.isPlaying;
    }

    // The GameMain world: sounds, the game manager at a stage, the player light, the player with its flashlight, the text and its next marker.
    protected void Game(int stage)
    {
        Audio();
        gm = Add<GameManager>("GameManager", "eventStage", stage);
        gm.gameObject.tag = "gameManager";
        new GameObject("playerLight").tag = "playerLight";
        player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        // With the 1.5 scale below this is 30 by 60 in the world. At x 0 the player's edge is at
        // 15, clear of a 10-wide box at x 100, whose edge is at 95.
        player.AddComponent<BoxCollider2D>().size = new Vector2(20, 40);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        ctrl = player.AddComponent<CharacterController2D>();
        player.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        flash = new GameObject("flash") { tag = "flash" };
        // Keeps the beam far from every trigger box at y 0 until a test moves it.
        flash.transform.position = new Vector3(0, 1000);
        flash.AddComponent<AudioSource>();
        flash.AddComponent<UnityEngine.Experimental.Rendering.Universal.Light2D>();
        CircleCollider2D beam = flash.AddComponent<CircleCollider2D>();
        beam.isTrigger = true;
        beam.radius = 30;
        flashLight = flash.AddComponent<FlashLightController>();
        Engine.Set(flashLight, "anime", player.GetComponent<Animator>(), "player", ctrl);
        matchLight = new GameObject("matchLight");
        Engine.Set(ctrl, "flashManager", flash, "matchLight", matchLight);
        text = Add<TextMeshProUGUI>("Text");
        next = new GameObject("nextBtn");
        // Starts hidden because Next reads it showing as the sign that a line is typed whole.
        next.SetActive(false);
    }

    protected static T Add<T>(string name, params object[] fields) where T : Component, new()
    {
        T c = new GameObject(name).AddComponent<T>();
        Engine.Set(c, fields);
        return c;
    }

    // A private object field, as a scene holds it.
    protected static GameObject Field(object target, string name)
    {
        // Throws if the field does not exist or does not hold a GameObject.
        return (GameObject)target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
    }

    // A trigger box of the given width at x, as tall as the player.
    protected static T Trigger<T>(float x, float width, params object[] fields) where T : Component, new()
    {
        T c = Add<T>(typeof(T).Name, fields);
        c.transform.position = new Vector3(x, 0);
        BoxCollider2D box = c.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, 40);
        return c;
    }

    protected static GameObject Hidden(string name)
    {
        GameObject o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    protected void MoveTo(float x)
    {
        player.transform.position = new Vector3(x, 0);
        // One frame lets the trigger enter and exit callbacks run for the new position.
        Engine.Frame();
    }

    protected static void Press(KeyCode key)
    {
        Engine.Press(key);
        // The key is seen by the Update calls of this one frame.
        Engine.Frame();
    }

    // Waits for the whole line, then Space; gives the line that Space closed.
    protected string Next()
    {
        // At most 600 frames. If the marker never shows, Space is pressed anyway and the partial
        // text is returned, so a stuck line fails an assertion instead of hanging.
        for (int i = 0; i < 600 && !next.activeSelf; i++)
        {
            Engine.Frame();
        }
        string line = text.text;
        Press(KeyCode.Space);
        return line;
    }
}
