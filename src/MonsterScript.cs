/*
 * Drives two monster kinds chosen by monsterN, reset through two saveScript dead flags. An isFlash
 * monster moves toward the player only while it overlaps the flash and Player.isFlash is on, and
 * it kills the player through save.dead if they are also touching. An isConductor monster chases
 * the player until the player passes x 3437, then wanders between random x targets. Touching a
 * live isConductor kills the player. A match trigger sets dead and runs getFire, which enables
 * controllerKey two seconds later. A boss trigger plays the dead animation and disables this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;

public class MonsterScript : MonoBehaviour
{
    AudioSource sound;
    [SerializeField]
    GameObject player;
    [SerializeField]
    GameObject fireLight;
    [SerializeField]
    GameObject controllerKey;
    [SerializeField]
    GameObject savePoint;
    saveScript save;
    [SerializeField]
    GameObject savePoint0;
    saveScript save0;
    Transform playerpos;
    CharacterController2D Player;
    public SpriteRenderer sprite;
    bool arrival = false;
    bool playerIn = false;
    bool firstContect = true;
    bool flashIn = false;
    public bool dead = false;
    public enum Monster
    {
        isFlash,
        isConductor
    }
    public Monster monsterN;
    public float speed;
    float wanderX;
    Animator anime;
    Vector2 point;

    void Start()
    {
        sound = gameObject.GetComponent<AudioSource>();
        save = savePoint.GetComponent<saveScript>();
        save0 = savePoint0.GetComponent<saveScript>();
        // point keeps the spawn position that every reset below returns to.
        point = transform.position;
        playerpos = player.GetComponent<Transform>();
        sprite = GetComponent<SpriteRenderer>();
        Player = player.GetComponent<CharacterController2D>();
        wanderX = this.transform.position.x;
        anime = GetComponent<Animator>();
    }

    void Update()
    {
        // Unity's object truth test makes these blocks skip when the save point field is
        // unassigned or destroyed.
        if (savePoint)
        {
            if (save.dead)
            {
                if(monsterN == Monster.isFlash)
                {
                    transform.position = point;
                    
                }
                if (monsterN == Monster.isConductor)
                {
                    transform.position = point;
                    anime.SetBool("dead", false);
                    anime.SetBool("fire", false);
                    dead = false;
                }
            }
        }
        // A set save0.dead returns the monster to its spawn, deactivates it and ends the frame
        // early; nothing in this script reactivates it.
        if (savePoint0)
        {
            if (save0.dead)
            {
                transform.position = point;
                gameObject.SetActive(false);
                return;
            }

        }
        // Chasing and killing here need the flash overlap and the player's isFlash flag together,
        // and movement pauses while the player is in an event.
        if (flashIn && Player.isFlash && monsterN == Monster.isFlash)
        {
            if (playerIn)
            {
                save.dead = true;
            }
            if (Player.isEvent == false)
            {
                transform.position = Vector2.MoveTowards(transform.position, playerpos.position, speed * Time.deltaTime);
            }
        }
        if (playerpos.position.x - this.transform.position.x > 0 && !dead)
        {
            sprite.flipX = true;
        }
        else if (playerpos.position.x - this.transform.position.x < 0 && !dead)
        {
            sprite.flipX = false;
        }
        if (monsterN == Monster.isConductor && !dead)
        {
            // While firstContect is true, savePoint0 is re-enabled every frame; it turns false
            // once the player passes x 3437.
            if (firstContect)
            {
                savePoint0.SetActive(true);

            }
            // The chase uses a fixed 100 units per second instead of speed, and at exactly x 3437
            // neither branch runs.
            if (playerpos.position.x < 3437f)
            {
                transform.position = Vector2.MoveTowards(transform.position, playerpos.position, 100f * Time.deltaTime);
            }
            if (playerpos.position.x > 3437f)
            {
                firstContect = false;
                
                
                if (wanderX - this.transform.position.x > 0)
                {
                    sprite.flipX = true;
                }
                else if (wanderX - this.transform.position.x < 0)
                {
                    sprite.flipX = false;
                }

                // Wander loop: reaching the target sets arrival, and the next frame picks a new x
                // between 2144 and 2724, so the monster pauses for one frame at each point.
                if (arrival)
                {
                    wanderX = Random.Range(2144f, 2724f);
                    arrival = false;
                }
                else
                {
                    Vector3 go = new Vector3(wanderX, this.transform.position.y, this.transform.position.z);
                    transform.position = Vector2.MoveTowards(transform.position, go, speed * Time.deltaTime);
                    // MoveTowards returns the target itself once it is within one step, so this
                    // equality holds on arrival.
                    if (transform.position == go)
                    {
                        arrival = true;
                    }
                }
                
            }
        }

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {
            if (monsterN == Monster.isFlash && flashIn)
            {
               FindObjectOfType<AudioManager>().Play("monsterEatB");
                FindObjectOfType<AudioManager>().Stop("train");
            }
            playerIn = true;
        }

        if (collision.CompareTag("flash"))
        {
            flashIn = true;
            if (sound != null && monsterN == Monster.isFlash)
                sound.Play();
        }
        if (collision.CompareTag("boss"))
        {
            anime.SetBool("dead", true);
            enabled = false;
        }
        if (collision.CompareTag("match") && monsterN == Monster.isConductor && !dead)
        {
            dead = true;
            StartCoroutine(getFire());
           FindObjectOfType<AudioManager>().Play("monsterDead");
        }
        // When savePoint0 is set, contact sets save0.dead even if the monster is dead. Otherwise
        // only a live monster sets save.dead and stops the bossCome and train sounds.
        if (collision.CompareTag("Player") && monsterN == Monster.isConductor)
        {
            if (!dead)
            {
              FindObjectOfType<AudioManager>().Play("monsterEatA");

            }
            if (savePoint0)
            {
                save0.dead = true;
                FindObjectOfType<AudioManager>().Stop("train");
                
            }
            else if (!dead)
            {
                save.dead = true;
                FindObjectOfType<AudioManager>().Stop("bossCome");
                FindObjectOfType<AudioManager>().Stop("train");

            }

        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerIn = false;
        }
        if (collision.CompareTag("flash"))
        {
            flashIn = false;
        }
        if (collision.CompareTag("flash") && monsterN == Monster.isFlash)
        {
            if (sound != null)
                sound.Stop();
        }
    }
    /// <summary>
    /// fireLight shows during the two-second wait, and controllerKey appears only when the dead
    /// animation starts.
    /// </summary>
    IEnumerator getFire()
    {
        anime.SetBool("fire", true);
        fireLight.SetActive(true);
        yield return new WaitForSeconds(2);
        anime.SetBool("dead", true);
        controllerKey.SetActive(true);
        fireLight.SetActive(false);
    }

}
