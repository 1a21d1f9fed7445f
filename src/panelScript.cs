/*
 * Runs a control panel with two dialogues from panelTextScript. Set A plays while the GameManager
 * has no controllerKey; set B, opened with a "keyIn" sound, plays when it has one. Entering the
 * trigger locks the player and types the first line. Update shows the next button once a line is
 * fully typed and sends Space to NextSentence or NextSentence2. Finishing A sets watched, which
 * phoneScript reads, and finishing B activates the lastMovie object.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class panelScript : MonoBehaviour
{

    public TextMeshProUGUI Text;

    public string[] sentences;

    /// <summary>
    /// index walks set A and index2 walks set B; the two advance separately.
    /// </summary>
    int index;
    int index2;
    public float talkingSpeed;

    private CharacterController2D player;
    private GameManager gameManager;

    [SerializeField]
    private panelTextScript panelText;
    [SerializeField]
    private GameObject lastMovie;

    [SerializeField]
    private GameObject nextBtn;

    /// <summary>
    /// Set on entry and cleared when a dialogue ends; Space is ignored while it is false.
    /// </summary>
    bool isIn;

    public bool watched;

    private void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<GameManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !gameManager.controllerKey)
        {
            isIn = true;
            player.isEvent = true;
            // index goes back to 0 when A ends, so re-entering after it replays A whole.
            StartCoroutine(Talk());
        }

        if(other.CompareTag("Player") && gameManager.controllerKey)
        {
            isIn = true;
            player.isEvent = true;
            FindObjectOfType<AudioManager>().Play("keyIn");
            StartCoroutine(Talk2());
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Which set's current line to compare against is chosen from controllerKey as it stands
        // this frame.
        if (!gameManager.controllerKey)
        {
            if (Text.text == panelText.A[index])
            {
                nextBtn.SetActive(true);
            }
        }
        else
        {
            if (Text.text == panelText.B[index2])
            {
                nextBtn.SetActive(true);
            }
        }

        if (nextBtn.activeInHierarchy && isIn)
        {

            if (gameManager.controllerKey)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // Dismissing the first B line takes the match away: both match flags go false
                    // and the animator switches from getMatch to ctrl.
                    if (index2 == 0)
                    {
                        player.hasMatch = false;
                        player.isMatch = false;
                        player.anime.SetBool("getMatch", false);
                        player.anime.SetBool("ctrl", true);
                    }
                
                    nextBtn.SetActive(false);
                    NextSentence2();
                }

            }
            else if(Input.GetKeyDown(KeyCode.Space))
            {
                nextBtn.SetActive(false);
                NextSentence();
            }
        }
    }

    IEnumerator Talk()
    {

        foreach (char letter in panelText.A[index].ToCharArray())
        {
            Text.text += letter.ToString();
            yield return new WaitForSeconds(talkingSpeed);
        }

    }

    IEnumerator Talk2()
    {

        foreach (char letter in panelText.B[index2].ToCharArray())
        {
            Text.text += letter.ToString();
            yield return new WaitForSeconds(talkingSpeed);
        }

    }
    public void NextSentence()
    {
        if (index < panelText.A.Length - 1)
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
            isIn = false;
            nextBtn.SetActive(false);
            index = 0;
        }

        if(index == 2)
        {
            FindObjectOfType<AudioManager>().Play("radio");
        }

        if(index == 4)
        {
            FindObjectOfType<AudioManager>().Stop("radio");
        }

    }

    public void NextSentence2()
    {
        if (index2 < panelText.B.Length - 1)
        {
            index2++;
            Text.text = "";

            StartCoroutine(Talk2());
        }
        else
        {
            // index2 stays on B's last line, and player.isEvent is left set as lastMovie is
            // activated.
            Text.text = "";
            isIn = false;
            lastMovie.SetActive(true);
            nextBtn.SetActive(false);

        }




    }
}
