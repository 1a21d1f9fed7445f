/*
 * A monster that turns its sprite to face the player and closes in at speed while its x is at most
 * 550 more than the player's, which always holds when it is left of the player. Entering a flash
 * trigger stops the chase and swaps its sound; half a second later it moves away from the player
 * at 250 units per second. Leaving the flash after being hit destroys it. Touching the player sets
 * the save point's dead flag and destroys it, and any set dead flag destroys it in Update.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;

public class MonsterBScript : MonoBehaviour
{
    public enum Style
    {
        A,
        B
    }
    public Style style;
    private GameObject player;
    private saveScript save;
    public float speed;
    Transform playerpos;
    CharacterController2D Player;
    public SpriteRenderer sprite;
    bool flash = false;
    float time = 0;
    // Start is called before the first frame update
    void Start()
    {
        save = GameObject.FindGameObjectWithTag("savePoint").GetComponent<saveScript>();
        player = GameObject.FindGameObjectWithTag("Player");
        Player = player.GetComponent<CharacterController2D>();
        playerpos = player.GetComponent<Transform>();
        sprite = GetComponent<SpriteRenderer>();

        FindObjectOfType<AudioManager>().Play("monsterC");

    }
    // Update is called once per frame
    void Update()
    {
        if (save.dead)
        {
            Destroy(gameObject);
        }
        if (playerpos.position.x - this.transform.position.x > 0)
        {
            sprite.flipX = true;
        }
        else if (playerpos.position.x - this.transform.position.x < 0)
        {
            sprite.flipX = false;
        }



        if (flash == false && (this.transform.position.x - playerpos.position.x) <= 550)
        {
            transform.position = Vector2.MoveTowards(transform.position, playerpos.position, speed * Time.deltaTime);
        }
        if (flash)
        {
            // time only advances after a flash hit and is never reset, so the retreat below keeps
            // running every frame once 0.5 s have passed.
            time += Time.deltaTime;

        }
        if (time >= 0.5f)
        {
            // The target mirrors the player's x across the monster. With the monster at 100 and
            // the player at 60, go.x is 140, so it moves away along x at its current y.
            Vector2 go = new Vector2(this.transform.position.x - (playerpos.position.x - this.transform.position.x), this.transform.position.y);
            transform.position = Vector2.MoveTowards(transform.position, go, 250 * Time.deltaTime);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("flash"))
        {
            flash = true;
            FindObjectOfType<AudioManager>().Stop("monsterC");
            FindObjectOfType<AudioManager>().Play("monsterC2");
        }
        if (collision.CompareTag("Player"))
        {
          FindObjectOfType<AudioManager>().Stop("train");
           FindObjectOfType<AudioManager>().Play("monsterEatC");
            save.dead = true;
            Destroy(gameObject);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("flash"))
        {
            if (flash)
            {
                Destroy(gameObject);
            }
        }
    }

}
