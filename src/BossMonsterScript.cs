/*
 * Drives the boss that chases the player after the encounter. Each frame it resets to its spawn
 * point on a recorded death, and otherwise chases the player unless the player hides or the boss
 * is burning. When the player hides, it walks to a target and goNextDoor removes it. When a match
 * hits it, a burn sequence sets go, the player is walked left to a fixed x, and the boss is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BossMonsterScript : MonoBehaviour
{

    public float speed;
    public enum Style { BoosA , BoosB}
    [SerializeField] Style style; 
    [SerializeField] GameObject player,nextTarget,hideBtn,Firelight,door,door6,savePointD,savePoint;
    private saveScript save;
    private Transform nextTargeyPos;
    private Transform playerPos;
    private CharacterController2D Player;
    public SpriteRenderer sprite;

    bool onFire,go,bossIsOut;

    Animator anime;

    public TextMeshProUGUI Text;
    public float talkingSpeed;

    string text;
    Vector2 point;
    void Start()
    {
        // Keeps the spawn position for resetting after the player is caught.
        point= transform.position;
        save = savePoint.GetComponent<saveScript>(); 
        Player=player.GetComponent<CharacterController2D>();
        playerPos= player.GetComponent<Transform>();
        sprite=GetComponent<SpriteRenderer>();
        nextTargeyPos= nextTarget.GetComponent<Transform>();
        anime = GetComponent<Animator>();
        text = "いまのうちだ！";
    }

    void Update()
    {
        if(save.dead&&savePoint != null)
        {
            transform.position=point;
           // After a reset, the BoosB variant removes itself, while the other variant resumes
           // chasing from its spawn point.
           if(style == Style.BoosB)
            {
                gameObject.SetActive(false);
                return;
            }
        }
        if (!Player.isHide && !onFire)
        {
            
            if ((playerPos.position.x - transform.position.x) > 0)
            {
                sprite.flipX = true;
            }
            else if ((playerPos.position.x - transform.position.x) < 0)
            {
                sprite.flipX = false;
            }

            // During scripted events the boss still turns to face the player but stays in place.
            if(!Player.isEvent)
            {
                transform.position = Vector2.MoveTowards(transform.position, playerPos.position, speed * Time.deltaTime);
            }
            

        }
        else if(Player.isHide)
        {
            Vector3 nextTargetPos = new Vector3(nextTargeyPos.position.x, transform.position.y);
            sprite.flipX = false;
            transform.position = Vector2.MoveTowards(transform.position, nextTargetPos, speed * Time.deltaTime);
            // MoveTowards lands exactly on the target, so this test becomes true on arrival.
            // goNextDoor is then started every frame, and bossIsOut lets only the first run
            // continue.
            if(transform.position == nextTargetPos)
            {
                StartCoroutine(goNextDoor());
            }
        }

        if(go)
        {
            // While the player is right of x 6362, the player is walked left at -2 times
            // walkSpeed, which is -240 units per second with the default 120. Once past that
            // point, control returns and the boss is removed.
            if(playerPos.position.x>6362)
            {
                Player.playerMovie(-2f);
                Text.text = text;
            }
            else
            {
                Player.isEvent = false;
                Player.movie = false;
                Text.text = "";
                door6.GetComponent<GoToDoor>().isRocked = true;

                savePointD.SetActive(true);

                FindObjectOfType<AudioManager>().Play("train");
                FindObjectOfType<AudioManager>().Stop("bossCome");



                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {


        // Contact kills only when the player is neither hidden nor in a scripted walk.
        if (collision.CompareTag("Player")&&!Player.isHide&&!Player.movie)
        {
            save.dead = true;

            FindObjectOfType<AudioManager>().Stop("bossCome");
            FindObjectOfType<AudioManager>().Play("bossEat");
        }

        // This is ignored once go is set, so a second match cannot restart the burn.
        if(collision.CompareTag("match") && !go)
        {
            Player.isEvent = true;
            // onFire stops the chasing, and with the player not hiding the boss then stands still.
            onFire = true;
            door.GetComponent<GoToDoor>().isRocked = false;

            StartCoroutine(fire());

            FindObjectOfType<AudioManager>().Play("bossScreen");
            FindObjectOfType<AudioManager>().Play("fire");
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
    }

    /// <summary>
    /// Plays the fire animation for 1.1 s and holds fireStay for 1.2 s. It then sets go, so Update
    /// starts walking the player away 2.3 s after the match.
    /// </summary>
    IEnumerator fire()
    {
        Firelight.SetActive(true);

        anime.SetBool("fire", true);
        yield return new WaitForSeconds(1.1f);
        anime.SetBool("fireStay", true);

        yield return new WaitForSeconds(1.2f);

        go = true;
    }

    IEnumerator goNextDoor()
    {
        if(bossIsOut)
        {
            yield break;
        }
        bossIsOut = true;

        FindObjectOfType<AudioManager>().Play("door");
        yield return new WaitForSeconds(3);

        FindObjectOfType<AudioManager>().Stop("bossCome");
        Player.isHide = false;
        Player.anime.SetBool("hide", false);
        FindObjectOfType<AudioManager>().Play("train");

        Destroy(hideBtn);
        Destroy(this.gameObject);
    }
}
