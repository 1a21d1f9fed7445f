/*
 * Gates a door on GameManager.firstKey. Without the key, the player is frozen through isEvent and
 * a message with a next button is shown until Space clears it. With the key, a door sound plays
 * and LoadScence swaps the active area and moves the player to a fixed position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class FirstTrainScript : MonoBehaviour
{
    [SerializeField] GameObject gameManager;
    [SerializeField] GameObject Player;
    [SerializeField] GameObject nextBtn;
    private CharacterController2D player;
    public Animator transitionAnime;
    public TextMeshProUGUI Text;
    public GameObject exitFrom;
    public GameObject goTo;
    private bool isIn;


    void Start()
    {
        player = Player.GetComponent<CharacterController2D>();
    }
    // Update is called once per frame
    void Update()
    {
        // isIn limits Space to clearing a message that this door raised, so Space elsewhere does
        // nothing here.
        if (Input.GetKeyDown(KeyCode.Space) && isIn)
        {
            Text.text = "";
            player.isEvent = false;
            isIn = false;
            nextBtn.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (!gameManager.GetComponent<GameManager>().firstKey)
            {
                FindObjectOfType<AudioManager>().Play("locked");
                player.isEvent = true;
                Text.text = "鍵がかかっている。";
                isIn = true;
                nextBtn.SetActive(true);
            }
            else
            {
                FindObjectOfType<AudioManager>().Play("door");
                StartCoroutine(LoadScence());
            }
        }
    }
    /// <summary>
    /// isEvent stays true from the idle trigger through the one-second wait after the star trigger,
    /// so the player cannot move during the area swap.
    /// </summary>
    IEnumerator LoadScence()
    {

        //Play Anime
        transitionAnime.SetTrigger("idle");
        player.isEvent = true;
        //Wait
        yield return new WaitForSeconds(0.2f);
        exitFrom.SetActive(false);
        player.transform.position = new Vector3(-1906f, -22.90768f, 0f);
        goTo.SetActive(true);
        transitionAnime.SetTrigger("star");
        yield return new WaitForSeconds(1f);
        player.isEvent = false;
    }
}
