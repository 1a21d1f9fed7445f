/*
 * When monsterN is isConductor, moves the monster object toward the player by at most speed ×
 * deltaTime each frame. Once the player's x reaches 3205, it destroys this component's own
 * GameObject.
 */
using UnityEngine;

public class FistFollow : MonoBehaviour
{
    [SerializeField]
    GameObject player;
    [SerializeField]
    GameObject monster;
    Transform monsterT;
    Transform playerpos;
    CharacterController2D Player;
    public Monster monsterN;
    public enum Monster
    {
        isFlash,
        isConductor
    }

    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        playerpos = player.GetComponent<Transform>();
        Player = player.GetComponent<CharacterController2D>();
        monsterT = monster.GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (monsterN == Monster.isConductor)
        {
            monsterT.position = Vector2.MoveTowards(monsterT.position, playerpos.position, speed * Time.deltaTime);
        }
        // This check runs for both enum values, so an isFlash setup also removes itself past that
        // x.
        if (playerpos.position.x >= 3205f)
        {
            Destroy(gameObject);
        }
    }
}
