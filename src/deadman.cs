/*
 * Plays the roop2 sound while the player is inside this trigger, starting it on entry and stopping
 * it on exit through the scene's AudioManager.
 */
using UnityEngine;

public class deadman : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            FindObjectOfType<AudioManager>().Play("roop2");
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            FindObjectOfType<AudioManager>().Stop("roop2");
        }
    }
}
