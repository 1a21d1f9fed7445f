/*
 * Throws a match on R when the player holds one and is not in a cutscene. The match flag is spent
 * at once and the throw animation starts. 0.4 s in, the prefab spawns at throwPoint and gets an
 * impulse toward the facing side, and 0.4 s after that the animator flags reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class matchScript : MonoBehaviour
{
    [SerializeField]
    private GameObject match;
    [SerializeField]
    private Transform throwPoint;
    [SerializeField]
    private GameObject Player;
    private CharacterController2D player;

    private Vector2 force;

    // Start is called before the first frame update
    void Start()
    {
        player = Player.GetComponent<CharacterController2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R) && player.isMatch && !player.movie)
        {
            // Cleared before the coroutine starts, so more R presses during the 0.8 s animation do
            // not throw again.
            player.isMatch = false;
            StartCoroutine(throwMatch());
            FindObjectOfType<AudioManager>().Play("throw");
        }
    }

    IEnumerator throwMatch()
    {
        player.anime.SetBool("throw", true);
        yield return new WaitForSeconds(0.4f);
        spawnMatch();
        yield return new WaitForSeconds(0.4f);
        player.anime.SetBool("getMatch", false);
        player.anime.SetBool("throw", false);
    }

    void spawnMatch()
    {

        // The clone takes this object's rotation, not throwPoint's, and the prefab must carry a
        // Rigidbody2D.
        Rigidbody2D newMatch = Instantiate(match, throwPoint.position, transform.rotation).GetComponent<Rigidbody2D>();
        // Facing right gives (125, 90) and facing left gives (-125, 90): the same upward arc,
        // mirrored.
        if (player.facingRight)
        {
            force = new Vector2(125, 90);
        }
        else
        {
            force = new Vector2(-125, 90);
        }
        newMatch.AddForce(force, ForceMode2D.Impulse);

    }
}
