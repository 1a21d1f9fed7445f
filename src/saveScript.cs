using System.Collections;
using UnityEngine;

/// <summary>
/// Save point. A killer sets dead; the watchers see it and put themselves back, then the player is
/// brought back here and can move again.
/// </summary>
public class saveScript : MonoBehaviour
{
    public bool dead;

    CharacterController2D player;

    bool reviving;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
    }

    void Update()
    {
        // This starts every frame while dead holds; the reviving flag lets only one run continue.
        if (dead)
        {
            StartCoroutine(revive());
        }
    }

    IEnumerator revive()
    {
        if (reviving)
        {
            yield break;
        }
        reviving = true;

        player.isEvent = true;
        // dead stays set for 2 seconds, so every watcher sees it on the following frames.
        yield return new WaitForSeconds(2f);

        player.transform.position = transform.position;
        dead = false;
        player.isEvent = false;
        reviving = false;
    }
}
