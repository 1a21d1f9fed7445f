/*
 * Freezes the player's input movement when the player enters this trigger, by setting the
 * controller's isEvent flag.
 */
using UnityEngine;

public class FirstEvent : MonoBehaviour
{
    CharacterController2D player;
    void Awake()
    {
        player =GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            player.isEvent = true;
        }
    }

    void Update()
    {
        
    }
}
