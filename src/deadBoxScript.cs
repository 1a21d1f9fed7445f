/*
 * Acts as a trap trigger. When the player enters it plays the roop sound. While the player stays
 * inside it makes deadMan visible and slides it toward y = 24 at 200 units per second, and it
 * destroys this trigger once deadMan arrives.
 */
using UnityEngine;

public class deadBoxScript : MonoBehaviour
{
    [SerializeField] GameObject gameManager;

    [SerializeField] GameObject deadMan;

    [SerializeField] AudioManager sound;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            sound.Play("roop");
        }

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            deadMan.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 255);

            Vector2 destination = new Vector2(deadMan.transform.position.x, 24);

            deadMan.transform.position = Vector2.MoveTowards(deadMan.transform.position, destination, 200 * Time.deltaTime);


            // MoveTowards returns the destination exactly once it is within one step, so this
            // exact float comparison does become true.
            if (deadMan.transform.position.y == 24)
            {
                Destroy(gameObject);
            }
        }
    }
}
