/*
 * Handles a hiding spot. While the player is inside the trigger, the hide prompt object is shown.
 * Pressing H sets the player's isHide, hides the prompt and plays the sit sound, and leaving
 * clears isIn and hides the prompt.
 */
using UnityEngine;

public class hideScript : MonoBehaviour
{
    bool isIn;

    [SerializeField] GameObject Player;

    CharacterController2D player;

    [SerializeField] GameObject hide;

    // Start is called before the first frame update
    void Start()
    {
        player = Player.GetComponent<CharacterController2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // This script only ever sets isHide to true. Each H press while inside plays the sound
        // again.
        if(Input.GetKeyDown(KeyCode.H)&&isIn)
        {
            player.isHide = true;
            hide.SetActive(false);
            FindObjectOfType<AudioManager>().Play("sit");
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            isIn = true;
            hide.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isIn = false;
            hide.SetActive(false);
        }
    }
}
