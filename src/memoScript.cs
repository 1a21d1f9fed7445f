/*
 * Runs a readable note. On first contact with the player it turns the flashlight on and types its
 * sentences. After that it can be reread with Space only while the player and a "flash" trigger
 * overlap it and the player's flashlight is on. Trigger callbacks keep isIn and flashIn current,
 * and Update decides whether the Space prompt shows and whether Space advances or reopens.
 * NextSentence ends a read by marking the note watched and revealing optional objects, and
 * GameManager.eventStage reaching 4 switches Update off.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class memoScript : MonoBehaviour
{

    public TextMeshProUGUI Text;

    public string[] sentences;

    int index;
    public float talkingSpeed;

    /// <summary>
    /// True from opening until the last sentence is dismissed; it selects which Space branch in
    /// Update applies.
    /// </summary>
    bool reading;
    /// <summary>
    /// isIn tracks the player inside the trigger, and flashIn tracks a "flash"-tagged collider
    /// inside it.
    /// </summary>
    bool isIn;
    bool flashIn;
    /// <summary>
    /// Set only at the end of a full read; it blocks the automatic first read and allows the Space
    /// reread.
    /// </summary>
    public bool watched;

    [SerializeField]
    private GameObject Player;
    [SerializeField]
    private GameObject GameManager;

    private CharacterController2D player;
    private GameManager gameManager;

    public Animator transitionAnime;
    [SerializeField]
    private GameObject monster;
    [SerializeField]
    private GameObject space;
    [SerializeField]
    private GameObject item;
    [SerializeField]
    private GameObject nextBtn;
    [SerializeField]
    private FlashLightController flashLigh;

    public Style style;
    public enum Style
    {
        A,
        B,
    }
    // Start is called before the first frame update
    void Start()
    {
        player = Player.GetComponent<CharacterController2D>();
        gameManager = GameManager.GetComponent<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {
        // Disabling stops Update only. Unity still delivers trigger callbacks to a disabled
        // component, so the first-touch read in OnTriggerEnter2D checks enabled itself.
        if (gameManager.eventStage == 4)
        {
            enabled = false;
        }

        // The prompt may be shown here and hidden again by the later checks in the same frame, so
        // it stays visible only when the player is in, the beam is on the note, the flashlight is
        // on and no read is running.
        if (flashIn && watched)
        {
            if (isIn && !reading)
            {
                space.SetActive(true);
            }

            if (reading)
            {
                space.SetActive(false);
            }
        }

        if (isIn && !flashIn)
        {
            space.SetActive(false);
        }

        


        if (!player.isFlash)
        {
            space.SetActive(false);
        }

        // Equal only once Talk has typed the whole line; after a read ends, index is 0 and Text is
        // empty, so no button shows.
        if (Text.text == sentences[index])
        {
            nextBtn.SetActive(true);
        }

        if (nextBtn.activeInHierarchy && reading && Input.GetKeyDown(KeyCode.Space))
        {
            nextBtn.SetActive(false);
            NextSentence();
        }

        // Reopening needs the prompt visible and no read running. It repeats the first-read setup
        // except for switching the flashlight on.
        if (space.activeInHierarchy && Input.GetKeyDown(KeyCode.Space) && !reading && isIn && watched)
        {
            FindObjectOfType<AudioManager>().Play("memo");
            reading = true;
            space.SetActive(false);

            player.isEvent = true;
            StartCoroutine(Talk());
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The first read needs no flashlight and switches the flashlight on itself. A disabled
        // note could not be closed, so it does not open.
        if (other.CompareTag("Player") && !watched && enabled)
        {
            flashLigh.flashOn = true;

            FindObjectOfType<AudioManager>().Play("memo");
            reading = true;
            space.SetActive(false);

            player.isEvent = true;
            StartCoroutine(Talk());
        }

        if (other.CompareTag("Player"))
        {
            isIn = true;
        }

        if(other.CompareTag("flash"))
        {
            flashIn = true;
        }


    }

    /// <summary>
    /// Sets both flags again on every physics step, so they recover if one collider's exit cleared
    /// them while another with the same tag is still inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isIn = true;
        }

        if (other.CompareTag("flash"))
        {
            flashIn = true;
        }

    }

    /// <summary>
    /// Leaving hides the prompt at once instead of waiting for Update.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            isIn = false;
            space.SetActive(false);
        }

        if (other.CompareTag("flash"))
        {
            flashIn = false;
            space.SetActive(false);
        }

    }

    /// <summary>
    /// Appends one character every talkingSpeed seconds; NextSentence clears Text before each later
    /// line.
    /// </summary>
    IEnumerator Talk()
    {

        {
            foreach (char letter in sentences[index].ToCharArray())
            {
                Text.text += letter.ToString();
                yield return new WaitForSeconds(talkingSpeed);
            }
        }
    }
    public void NextSentence()
    {
        if (index < sentences.Length - 1)
        {
            index++;
            Text.text = "";
            StartCoroutine(Talk());
        }
        else
        {
            // Finishing marks the note watched, then reveals the monster and item if they are
            // assigned. index goes back to 0, so a reread starts at the first sentence.
            Text.text = "";
            player.isEvent = false;
            reading = false;
            watched = true;
            nextBtn.SetActive(false);
            index = 0;

            if(monster)
            {
                monster.SetActive(true);
            }

            if(item)
            {
                item.SetActive(true);
            }
        }

    }

    IEnumerator LoadScence()
    {
        transitionAnime.SetTrigger("end");
        yield return new WaitForSeconds(1.5f);
        GameObject.FindGameObjectWithTag("Player").SetActive(false);
    }


}
