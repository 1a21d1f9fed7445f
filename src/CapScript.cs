/*
 * On the player's first entry this plays a sound, reveals the cap object and destroys its own
 * trigger, so it fires only once.
 */
using UnityEngine;

public class CapScript : MonoBehaviour
{
    [SerializeField] GameObject cap;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            FindObjectOfType<AudioManager>().Play("falldown");

            cap.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
