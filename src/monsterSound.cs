/*
 * Starts the "monster" sound when the player enters this trigger while the linked monster is
 * alive, and stops it when the player leaves.
 */
using UnityEngine;

public class monsterSound : MonoBehaviour
{

    [SerializeField]
    private MonsterScript monster;


    // Update is called once per frame
    void Update()
    {
        // Stop runs again every frame after the monster dies, keeping the sound off even while the
        // player stays inside.
        if (monster.dead)
        {
            FindObjectOfType<AudioManager>().Stop("monster");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !monster.dead)
        {
            FindObjectOfType<AudioManager>().Play("monster");
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            FindObjectOfType<AudioManager>().Stop("monster");
        }
    }
}
