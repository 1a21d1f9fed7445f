using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Once the player's x passes -902, the boss chases them. It keeps firstDoor locked and records a
/// death at savePoint on contact.
/// </summary>
public class lastBossScript : MonoBehaviour
{
    [SerializeField] GameObject player;

    [SerializeField] GameObject firstDoor;

    [SerializeField] GameObject savePoint;
    saveScript save;

    Vector2 point;

    CharacterController2D Player;

    Transform playerpos;

    public SpriteRenderer sprite;

    // Start is called before the first frame update
    void Start()
    {
        point = transform.position;
        save = savePoint.GetComponent<saveScript>();
        playerpos = player.GetComponent<Transform>();
        sprite = GetComponent<SpriteRenderer>();
        Player = player.GetComponent<CharacterController2D>();

    }

    // Update is called once per frame
    void Update()
    {


        // On death, the boss returns to its start point and deactivates itself, which stops the
        // next Updates; the return keeps it at that point in this one.
        if(save.dead&&savePoint!=null)
        {
            transform.position = point;
            gameObject.SetActive(false);
            return;
        }

        // Chases at 126 units per second, about 2.1 units per frame at 60 fps.
        if (playerpos.position.x > -902)
        {
            transform.position = Vector2.MoveTowards(transform.position, playerpos.position, 126 * Time.deltaTime);
        }

        


        // Relocks firstDoor every frame while the boss is active.
        firstDoor.GetComponent<GoToDoor>().isRocked = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            FindObjectOfType<AudioManager>().Stop("bossCome");
            FindObjectOfType<AudioManager>().Play("bossEat");
            // save.dead is the flag this script and conductorMScript poll to reset themselves.
            save.dead = true;
        }
    }
}
