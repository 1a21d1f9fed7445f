/*
 * Covers player control and what surrounds it: walking and the scripted walk, what freezes
 * movement, the virtual camera and background, the flashlight and scene lights, and matches.
 * Engine.horizontal sets the input axis read each frame, and Press sends one key. Matches builds
 * stage 4 with a hidden template match, a throw point and matchScript; the thrown copy is then
 * found by its match tag. Several expected values are speed times elapsed time, so changing speeds
 * or durations shifts them.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

// Walking and camera, flashlight and lights, matches.
public class PlayerTests : World
{
    [Fact]
    public void PlayerWalksAtWalkSpeedFacingItsWayAndPlayerMovieWalksIt()
    {
        Game(0);
        Animator anime = player.GetComponent<Animator>();
        // Held left for 0.5 s the player reaches -60, which is 120 units per second, and x scale
        // flips to -1.5 to face left.
        Engine.horizontal = -1;
        Engine.Run(0.5f);
        Assert.Equal(-60, player.transform.position.x, 0.01);
        Assert.Equal(-1.5f, player.transform.localScale.x);
        Assert.True(anime.GetBool("isWalking"));
        Engine.horizontal = 1;
        Engine.Frame();
        Assert.Equal(1.5f, player.transform.localScale.x);
        Assert.True(ctrl.facingRight);

        Engine.horizontal = 0;
        Engine.Frame();
        Assert.False(anime.GetBool("isWalking"));
        // playerMovie(-2) walks the player without input to -178 within 0.5 s and sets isEvent.
        ctrl.playerMovie(-2);
        Engine.Run(0.5f);
        Assert.Equal(-178, player.transform.position.x, 0.01);
        Assert.True(ctrl.isEvent);
    }

    [Fact]
    public void EventsHidingAndThrowsHoldThePlayer()
    {
        Game(0);
        Animator anime = player.GetComponent<Animator>();
        Engine.horizontal = 1;
        // isEvent, the throw bool and isHide each keep the player still though the axis pushes
        // right. Hiding also snaps the player to a fixed spot, sets hide and faces left.
        ctrl.isEvent = true;
        Engine.Run(0.2f);
        Assert.Equal(0, player.transform.position.x);
        ctrl.isEvent = false;
        anime.SetBool("throw", true);
        Engine.Run(0.2f);
        Assert.Equal(0, player.transform.position.x);
        anime.SetBool("throw", false);
        ctrl.isHide = true;
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(5659.8f, -26.4f), player.transform.position);
        Assert.True(anime.GetBool("hide"));
        Assert.False(ctrl.facingRight);
    }

    [Fact]
    public void CameraFollowsShakesAndFitsTheBackgroundWhichScrollsAndWraps()
    {
        Game(0);
        CinemachineVirtualCamera vcam = Add<CinemachineVirtualCamera>("vcam");
        CMManager cm = vcam.gameObject.AddComponent<CMManager>();
        cm.power = 1;
        Camera main = Add<Camera>("Main Camera");
        main.gameObject.tag = "MainCamera";
        SpriteRenderer bg = Add<SpriteRenderer>("bg", "bounds", new Bounds { size = new Vector3(40, 20) });
        Add<CameraScript>("camera", "bg", bg);
        GameObject back = new GameObject("background");
        backgroundScrolling scroll = Add<backgroundScrolling>("scroll", "rebornX", 40f, "endX", 5f, "speed", 60f, "background", back);
        Engine.Frame();
        Assert.Same(player.transform, vcam.Follow);
        // The expected size is 10 * 2 / (1920 / 1080), about 11.25.
        Assert.Equal(10 * 2 / (1920 / 1080f), main.orthographicSize, 0.01);

        // bigshake drops the follow target and jitters the camera within ±7 in x and ±1 in y. The
        // small shake moves it at most 1 in x from there.
        cm.bigshake = true;
        Engine.Frame();
        Assert.Null(vcam.Follow);
        Vector3 at = vcam.transform.position;
        Assert.InRange(at.x, -7, 7);
        Assert.InRange(at.y, -1, 1);
        cm.bigshake = false;
        cm.shake = true;
        Engine.Frame();
        Assert.InRange(vcam.transform.position.x - at.x, -1, 1);

        // The scroll sits at 3; 3 + 60 × 0.05 = 6 passes endX 5, and it reappears at -40, the
        // negative of rebornX.
        Assert.Equal(3, scroll.transform.position.x, 0.01);
        Engine.Run(0.05f);
        Assert.Equal(-40, scroll.transform.position.x);
    }

    [Fact]
    public void FlashlightTogglesOnFInStagesOneToThreeAndShowsHiddenItems()
    {
        Game(1);
        GameObject playerLight = GameObject.FindGameObjectWithTag("playerLight");
        SpriteRenderer render = Add<SpriteRenderer>("itemSprite");
        itemScript item = Trigger<itemScript>(0, 10, "render", render, "Player", player);
        item.transform.position = flash.transform.position;
        Light2D scene = Add<Light2D>("sceneLight"), beam = flash.GetComponent<Light2D>();
        scene.gameObject.AddComponent<LightController>();
        // First frame of stage 1: train sound, beam at 0, scene light at 0.02 and the player's own
        // light on.
        Engine.Frame();
        Assert.True(Playing("train"));
        Assert.Equal(0, beam.intensity);
        Assert.Equal(0.02f, scene.intensity);
        Assert.True(playerLight.activeSelf);

        // F turns the beam on at intensity 1 with its collider and sound. Shortly after, isFlash
        // is true and the item under the beam reaches alpha 255.
        Press(KeyCode.F);
        Assert.True(flash.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, beam.intensity);
        Assert.True(flash.GetComponent<CircleCollider2D>().enabled);
        Assert.True(player.GetComponent<Animator>().GetBool("getFlash"));
        Engine.Run(0.05f);
        Assert.True(ctrl.isFlash);
        Assert.Equal(255, render.color.a);

        Press(KeyCode.F);
        Engine.Run(0.05f);
        Assert.Equal(0, beam.intensity);
        Assert.False(ctrl.isFlash);
        Assert.Equal(0, render.color.a);
        // While an event runs, F leaves the flashlight off.
        ctrl.isEvent = true;
        Press(KeyCode.F);
        Assert.False(flashLight.flashOn);

        // eventStage 0 sets the scene light to 1 and hides the player light; stage 4 sets it to 0.
        gm.eventStage = 0;
        Engine.Frame();
        Assert.Equal(1, scene.intensity);
        Assert.False(playerLight.activeSelf);
        gm.eventStage = 4;
        Engine.Frame();
        Assert.Equal(0, scene.intensity);
    }

    matchScript Matches(float throwX)
    {
        Game(4);
        ctrl.hasMatch = true;
        GameObject match = Hidden("match");
        match.tag = "match";
        match.AddComponent<Rigidbody2D>();
        match.AddComponent<BoxCollider2D>();
        match.AddComponent<matchFly>();
        Transform throwPoint = new GameObject("throwPoint").transform;
        throwPoint.position = new Vector3(throwX, 0);
        return Add<matchScript>("matches", "match", match, "throwPoint", throwPoint, "Player", player);
    }

    [Fact]
    public void FLightsAMatchOnceAndRThrowsIt()
    {
        // The throw point is at 50, with a tall wall at 90 to its right.
        Matches(50);
        GameObject wall = new GameObject("wall");
        wall.transform.position = new Vector3(90, 0);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(10, 1000);
        Animator anime = player.GetComponent<Animator>();
        Engine.Frame();
        Press(KeyCode.F);
        Assert.True(Playing("match"));
        Assert.True(anime.GetBool("getMatch"));
        Engine.Frame();
        Assert.True(matchLight.activeSelf);
        audio.Stop("match");
        // A second F does not light again, so the match sound stopped by hand stays off.
        Press(KeyCode.F);
        Assert.False(Playing("match"));

        // R plays throw, sets the throw bool and clears isMatch at once. At 0.4 s the copy flies
        // at (125, 90); by 0.8 s it and the match light are gone and both bools are reset.
        Press(KeyCode.R);
        Assert.True(Playing("throw"));
        Assert.True(anime.GetBool("throw"));
        Assert.False(ctrl.isMatch);
        Engine.Run(0.4f);
        GameObject thrown = GameObject.FindGameObjectWithTag("match");
        Assert.Equal(new Vector2(125, 90), thrown.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.4f);
        Assert.False(thrown);
        Assert.False(anime.GetBool("throw") || anime.GetBool("getMatch"));
        Assert.False(matchLight.activeSelf);
    }

    [Fact]
    public void AMatchThrownLeftGoesLeftAndIsGoneAFifthOfASecondAfterEnteringTheBoss()
    {
        // Facing left mirrors the x velocity to -125. The copy reaching the boss-tagged object at
        // -70 is removed between 0.6 and 0.7 s after the throw.
        Matches(-50);
        ctrl.isMatch = true;
        ctrl.facingRight = false;
        GameObject boss = Trigger<SpriteRenderer>(-70, 20).gameObject;
        boss.tag = "boss";
        Press(KeyCode.R);
        Engine.Run(0.4f);
        GameObject thrown = GameObject.FindGameObjectWithTag("match");
        Assert.Equal(new Vector2(-125, 90), thrown.GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.2f);
        Assert.True(thrown);
        Engine.Run(0.1f);
        Assert.False(thrown);
    }
}
