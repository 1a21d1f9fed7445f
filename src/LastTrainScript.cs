/*
 * The final door, which runs a typed dialogue once GameManager.lastKey is set. Entering without
 * the key shows a locked message that Space dismisses. With the key, Talk types sentences[index]
 * one character per talkingSpeed, Update shows the next button once the whole sentence is shown,
 * and Space advances through NextSentence. After the last sentence, watched is set, bossAction and
 * savePointB are enabled and the train sound stops; later entries move the player through
 * LoadScence. The box collider is destroyed once the GoToDoor on lastDoor reports isPass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LastTrainScript : MonoBehaviour
{
    [SerializeField] GameObject gameManager;
    [SerializeField] GameObject Player;
    [SerializeField] GameObject BossMonaster;
    [SerializeField] GameObject lastDoor;
    [SerializeField] BoxCollider2D box;
    [SerializeField] GameObject bossAction;
    [SerializeField] GameObject nextBtn;
    [SerializeField] GameObject savePointB;
    private CharacterController2D player;
    private GameManager gm;
    public TextMeshProUGUI Text;

    public string[] sentences;
    private int index;
    public float talkingSpeed;

    public GameObject exitFrom;
    public GameObject goTo;
    public bool isIn;
    public Animator transitionAnime;
    public bool watched;
    void Awake()
    {
        this.player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
        gm = gameManager.GetComponent<GameManager>();
    }

    void Update()
    {

        // The button appears only when the typed text equals the full sentence, so Space cannot
        // skip ahead while a line is still being typed.
        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }

        if (nextBtn.activeInHierarchy && isIn && gm.lastKey && Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);
            NextSentence();
        }

        // Without the key, Space clears the message and releases the player, but isIn stays true
        // until OnTriggerExit2D.
        if (Input.GetKeyDown(KeyCode.Space) && isIn && gm.lastKey == false)
        {
            Text.text = "";
            player.isEvent = false;
            nextBtn.SetActive(false);
        }
        if (lastDoor.GetComponent<GoToDoor>().isPass)
        {
            Destroy(box);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // isIn is set in both cases so either Space branch in Update can respond.
        if (other.CompareTag("Player") && !watched)
        {
            isIn = true;
            if (gm.lastKey == false)
            {
                FindObjectOfType<AudioManager>().Play("locked");
                player.isEvent = true;
                Text.text = "鍵がかかっている。";
                nextBtn.SetActive(true);
            }
            else if (gm.lastKey == true)
            {
                FindObjectOfType<AudioManager>().Play("open");
                player.isEvent = true;
                StartCoroutine(Talk());
            }

        }
        if (other.CompareTag("Player") && watched)
        {
            StartCoroutine(LoadScence());
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            isIn = false;
        }
    }
    IEnumerator Talk()
    {
        foreach (char letter in sentences[index].ToCharArray())
        {
            Text.text += letter;
            yield return new WaitForSeconds(talkingSpeed);

        }
    }
    public void NextSentence()
    {
        // Example: with three sentences, Space at index 0 or 1 types the next line, and Space at
        // index 2 ends the dialogue.
        if (index < sentences.Length - 1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            Text.text = "";
            player.isEvent = false;
            watched = true;
            bossAction.SetActive(true);
            savePointB.SetActive(true);
            nextBtn.SetActive(false);


            FindObjectOfType<AudioManager>().Stop("train");
        }

    }
    IEnumerator LoadScence()
    {

        //Play Anime
        transitionAnime.SetTrigger("idle");
        player.isEvent = true;
        //Wait
        yield return new WaitForSeconds(0.2f);
        exitFrom.SetActive(false);
         FindObjectOfType<AudioManager>().Play("door");
        player.transform.position = new Vector3(8799, -22.90768f, 0f);
        goTo.SetActive(true);
        transitionAnime.SetTrigger("star");

        yield return new WaitForSeconds(1f);
        player.isEvent = false;

    }
}
