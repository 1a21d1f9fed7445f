/*
 * Reveals a hidden item with light: it is opaque only while a flash-tagged collider overlaps it
 * and the player's isFlash is on, and transparent otherwise.
 */
using UnityEngine;

public class itemScript : MonoBehaviour
{
    [SerializeField] SpriteRenderer render;

    [SerializeField] GameObject Player;

    GameObject flash;

    bool isIn;

    CharacterController2D player;

    // Start is called before the first frame update
    void Start()
    {
        player = Player.GetComponent<CharacterController2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(isIn&&player.isFlash)
        {
            render.color = new Color(255, 255, 255, 255);
        }

        // && binds tighter than ||, so this condition is the exact complement of the one above,
        // and exactly one colour is applied each frame.
        if(isIn&&!player.isFlash||!isIn)
        {
            render.color = new Color(255, 255, 255, 0);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("flash"))
        {
            isIn = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("flash"))
        {
            isIn = false;
        }
    }
}
